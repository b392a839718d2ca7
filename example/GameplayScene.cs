// Builds the Gameplay scene (build index 1) from code: camera and HUDs, the bike, the terrain and the prefabs GameLogic pools.
using UnityEngine;

public static class GameplayScene
{
	public static void build() {
		// The UI root holds two toolkits, and GameplayUI is given the tutorial toolkit separately
		// from the main one in the wiring below.
		GameObject ui = Make.obj("UI");
		ui.AddComponent<UI>();
		UIToolkit mainToolkit = Make.obj("MainToolkit", ui.transform).AddComponent<UIToolkit>();
		UIToolkit tutorialToolkit = Make.obj("TutorialToolkit", ui.transform).AddComponent<UIToolkit>();

		// The camera behind and above the bike; GameLogic moves it with the bike's speed.
		GameObject cam = Make.obj("Main Camera", null, 0f, 7.1f, -5.2f);
		// The camera is pitched 38 degrees down from a height of 7.1. The centre of its view meets
		// the road about 7.1 / tan 38° ≈ 9.1 ahead of the camera, near z 3.9, which is in front of
		// the bike at the origin.
		cam.transform.eulerAngles = new Vector3(38f, 0f, 0f);
		// The camera's source has no clip; sounds such as the achievement clip are kept on
		// GameLogic fields instead.
		Make.audio(cam, null);
		// Every HUD lives on the camera and gets the same GameLogic, and GameLogic and GameplayUI
		// point at each other. Moving any of them to another object means rewiring these fields.
		GameLogic gameLogic = cam.AddComponent<GameLogic>();
		gameLogic._au_achievement = Make.clip("achievement");
		GameplayUI gameplayUI = cam.AddComponent<GameplayUI>();
		InGameHUD inGameHUD = cam.AddComponent<InGameHUD>();
		inGameHUD._gameLogic = gameLogic;
		PauseHUD pauseHUD = cam.AddComponent<PauseHUD>();
		pauseHUD._gameLogic = gameLogic;
		LoseHUD loseHUD = cam.AddComponent<LoseHUD>();
		loseHUD._gameLogic = gameLogic;
		TutorialHUD tutorialHUD = cam.AddComponent<TutorialHUD>();
		tutorialHUD._gameLogic = gameLogic;

		gameplayUI._mainToolkit = mainToolkit;
		gameplayUI._additionalTutorialToolkit = tutorialToolkit;
		gameplayUI._inGameHUD = inGameHUD;
		gameplayUI._pauseMenu = pauseHUD;
		gameplayUI._loseMenu = loseHUD;
		gameplayUI._tutorialHUD = tutorialHUD;
		// Half-transparent black, made as its own object at the origin rather than under the
		// camera or the UI.
		gameplayUI._backgroundFull = Make.guiTexture("BackgroundFull", new Color(0f, 0f, 0f, 0.5f));

		gameLogic._gameplayUI = gameplayUI;
		gameLogic._sunLight = Make.light("Sun", 0f, 20f, 0f);
		// There are three colours, as many as the terrain textures built below, with the same
		// values MenuScene gives the menu's sun.
		gameLogic._sunlightColors = new Color[] {
			new Color(1f, 0.96f, 0.84f),
			new Color(1f, 0.8f, 0.6f),
			new Color(0.8f, 0.88f, 1f)
		};
		// A child of the camera one unit in front of it, so it follows the camera; GameLogic keeps
		// only its transform.
		gameLogic._terrainLensDirt = Make.mesh("TerrainLensDirt", cam.transform, 0f, 0f, 1f).transform;
		gameLogic._motorcycle = buildMotorcycle();
		gameLogic._customTerrain = buildTerrain();

		// The arguments are mass, speed and cop flag. The truck's name must stay Truck, because
		// Prefabs.enemy gives only that name a collider 7 long, and 4.5 to every other name. The
		// cop's 0.6 is replaced by resetCopValues with a value from 0.8 to 1.8 whenever that runs.
		gameLogic._enemy1Prefab = Prefabs.enemy("Car1", 400f, 0.45f, false);
		gameLogic._enemy2Prefab = Prefabs.enemy("Car2", 450f, 0.5f, false);
		gameLogic._enemy3Prefab = Prefabs.enemy("Car3", 500f, 0.4f, false);
		gameLogic._enemy4Prefab = Prefabs.enemy("Truck", 625f, 0.35f, false);
		gameLogic._enemyCopPrefab = Prefabs.enemy("Cop", 450f, 0.6f, true);

		gameLogic._bridgePrefab = Prefabs.bridge();
		// The type sets the collider's width to 5 plus the type: 6 for house 1 and 8 for house 3.
		gameLogic._house1Prefab = Prefabs.house(1);
		gameLogic._house2Prefab = Prefabs.house(2);
		gameLogic._house3Prefab = Prefabs.house(3);
		gameLogic._brokenCarPrefab = Prefabs.brokenCar();
		gameLogic._pitPrefab = Prefabs.pit();

		// The number is the trunk width, used for both the collider's x and z; every such collider
		// is 4 high.
		gameLogic._palm1Prefab = Prefabs.palm("Palm1", 0.8f);
		gameLogic._palm2Prefab = Prefabs.palm("Palm2", 0.8f);
		gameLogic._cactus1Prefab = Prefabs.palm("Cactus1", 0.7f);
		gameLogic._cactus2Prefab = Prefabs.palm("Cactus2", 0.7f);
		gameLogic._cactus3Prefab = Prefabs.palm("Cactus3", 1f);
		gameLogic._cactus4Prefab = Prefabs.palm("Cactus4", 1f);
		gameLogic._elka1Prefab = Prefabs.palm("Elka1", 1.5f);
		gameLogic._elka2Prefab = Prefabs.palm("Elka2", 1.5f);
		gameLogic._elka3Prefab = Prefabs.palm("Elka3", 2f);
		gameLogic._elka4Prefab = Prefabs.palm("Elka4", 2f);

		gameLogic._coinPrefab = Prefabs.powerUp("Coin", true);
		gameLogic._healthPackPrefab = Prefabs.powerUp("HealthPack", false);

		// The burst MotorcycleCollider loads and spawns on a hit.
		GameObject sparks = Make.obj("SparksBurst");
		ParticleSystem sparksSystem = sparks.AddComponent<ParticleSystem>();
		Host.markPrefab(sparks);
		Host.registerResource("SparksBurst", sparksSystem);
	}

	// The bike at the origin: an unrotated gizmo, and a container holding the nine bodies (each with its
	// mesh, rider and nitro), the shadow and the collider MotorcycleCollider watches.
	static Motorcycle buildMotorcycle() {
		GameObject root = Make.obj("Motorcycle");
		Make.audio(root, "engine");
		Motorcycle moto = root.AddComponent<Motorcycle>();
		moto._au_hitSound = Make.clip("hit");
		moto._au_zanosSound = Make.clip("skid");
		moto._au_revSound = Make.clip("rev");
		moto._au_rev2Sound = Make.clip("rev2");
		moto._au_coinSound = Make.clip("coin");
		moto._au_healthSound = Make.clip("health");

		moto._gizmo = Make.obj("Gizmo", root.transform).transform;
		GameObject container = Make.obj("Container", root.transform);
		moto._container = container;

		// The array length comes from Motorcycle.TOTAL_TYPES, and index i holds the body named i +
		// 1, so MotoBody1 sits at index 0.
		moto._motoBodies = new GameObject[Motorcycle.TOTAL_TYPES];
		for (int i = 0; i < Motorcycle.TOTAL_TYPES; i++) {
			int n = i + 1;
			GameObject body = Make.obj("MotoBody" + n, container.transform);
			Make.mesh("moto" + n, body.transform, 0f, 0.5f, 0f);
			Make.mesh("chuvak_" + n, body.transform, 0f, 1f, -0.2f);
			// The nitro sits 1.1 behind the body; its nitro_2 is 0.5 further back (1.6 in all),
			// and its flare sits at the nitro itself.
			GameObject nitroObject = Make.mesh("nitro", body.transform, 0f, 0.5f, -1.1f);
			Nitro nitro = nitroObject.AddComponent<Nitro>();
			nitro._nitro_2 = Make.mesh("nitro_2", nitroObject.transform, 0f, 0f, -0.5f).transform;
			nitro._flare = Make.mesh("flare", nitroObject.transform, 0f, 0f, 0f).transform;
			moto._motoBodies[i] = body;
		}

		// The shadow is 0.01 above the road planes, which lie at y 0, so it does not sit in their
		// plane.
		GameObject shadow = Make.mesh("Shadow", container.transform, 0f, 0.01f, 0f);
		shadow.transform.localScale = new Vector3(0.12f, 1f, 0.25f);
		moto._shadow = shadow;

		// The box is 1 wide, 1 high and 2 long. colliderChild centres it at half its height, so it
		// spans y 0 to 1.
		Collider bikeCollider = Make.colliderChild("MotorcycleCollider", container.transform, 0f, 0f, 0f, 1f, 1f, 2f);
		MotorcycleCollider motorcycleCollider = bikeCollider.gameObject.AddComponent<MotorcycleCollider>();
		motorcycleCollider._motorcycle = moto;

		// Dust behind the rear wheel; init clones it and parents the clones to the container.
		GameObject dust = Make.obj("Dust", null, 0f, 0.1f, -0.9f);
		moto._dustParticlePrefab = dust.AddComponent<ParticleSystem>();
		Host.markPrefab(dust);
		return moto;
	}

	// Road and ground planes, 30 long each, back to back from z 0; one texture per environment.
	static CustomTerrain buildTerrain() {
		const int PLANES = 4;
		GameObject root = Make.obj("Terrain");
		CustomTerrain terrain = root.AddComponent<CustomTerrain>();
		terrain._topPlanes = new GameObject[PLANES];
		terrain._bottomPlanes = new GameObject[PLANES];
		for (int i = 0; i < PLANES; i++) {
			// Each plane gets its own material from Make.material, so changing one plane's
			// material leaves the others unchanged. The ground sits 0.05 below the road.
			terrain._topPlanes[i] = Make.obj("RoadTop" + (i + 1), root.transform, 0f, 0f, 30f * i);
			Make.renderer(terrain._topPlanes[i], Make.material("road", Color.white));
			terrain._bottomPlanes[i] = Make.obj("GroundBottom" + (i + 1), root.transform, 0f, -0.05f, 30f * i);
			Make.renderer(terrain._bottomPlanes[i], Make.material("ground", Color.white));
		}
		terrain._terrainTextures = new Texture[] {
			Make.texture("terrain_grass"),
			Make.texture("terrain_desert"),
			Make.texture("terrain_snow")
		};
		terrain._simpleRoadMaterial = Make.material("simple_road", Color.white);
		return terrain;
	}
}
