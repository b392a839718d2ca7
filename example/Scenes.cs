// The host's start: registers the two scenes with the engine stand-in and loads the first, as Unity does on launch.
using UnityEngine;

public static class Scenes
{
	public const int MENU = 0;
	public const int GAMEPLAY = 1;

	public static void register() {
		Host.registerScene(MENU, "Menu", MenuScene.build);
		Host.registerScene(GAMEPLAY, "Gameplay", GameplayScene.build);
	}

	// Registers the scenes and loads Menu (build index 0).
	public static void boot() {
		register();
		Host.loadLevel(MENU);
	}
}
