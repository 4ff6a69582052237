using UnityEngine;
using static Kit;

/// <summary>
/// The menu scene (build index 0) as the Unity scene holds it.
/// </summary>
static class MenuScene
{
	public static void Build()
	{
		GameObject canvas = Obj("Canvas");
		GameObject menu = Obj("Menu", canvas);
		MenuManager manager = Add<MenuManager>(menu);
		Button(menu, "Start", manager, "LoadLevel", "game");
	}
}
