/// <summary>
/// Quest values from None at 0 to CraftRoof at 20, covering crafting, gathering, hunting and
/// building goals.
/// </summary>
public enum Quest{
    None,
    DestroyStone,
    CollectBox,
    CraftKnife,
    CraftAxe,
    DestroyTreeWithAxe,
    CraftPickaxe,
    CollectStoneWithPickaxe,
    KillAnimal,
    CraftCampfire,
    CraftMeat,
    CraftFishingrod,
    CollectFish,
    FryFish,
    CraftBed,
    CraftGlovers,
    KillBigAnimal,
    CraftBoat,
    CraftFoundation,
    CraftWall,
    CraftRoof,
}
