/// <summary>
/// Animation kinds grouped by hundreds: Fist, Knife and Axe take 0–2, Bow and FishingPole take
/// 100–101, and Gun takes 200.
/// </summary>
public enum AnimationType{
  Fist = 0,
  Knife = 1,
  Axe = 2,
  Bow = 100,
  FishingPole = 101,
  Gun = 200
}
