using UnityEngine;
using static Kit;

/// <summary>
/// The game scene (build index 1) as the Unity scene holds it.
/// </summary>
static class GameScene
{
	public static void Build()
	{
		Obj("Game");
	}
}
