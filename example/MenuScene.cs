// Builds the Menu scene (build index 0) from code: the objects, names and links the menu scripts read.
using UnityEngine;

public static class MenuScene
{
	public const int BIKES = 9;

	public static void build() {
		// Services that keep the first copy across loads (their Awake destroys later copies).
		GameObject store = Make.obj("StoreManager");
		store.AddComponent<StoreManager>();

		GameObject music = Make.obj("AudioMusic");
		Make.audio(music, "music_theme");
		AudioMusic audioMusic = music.AddComponent<AudioMusic>();

		GameObject ads = Make.obj("AdsManager");
		ads.AddComponent<AdsManager>();

		// Screen-space UI: the "UI" object and the two toolkits under it.
		GameObject ui = Make.obj("UI");
		ui.AddComponent<UI>();
		UIToolkit mainToolkit = Make.obj("MainToolkit", ui.transform).AddComponent<UIToolkit>();
		UIToolkit environmentToolkit = Make.obj("EnvironmentToolkit", ui.transform).AddComponent<UIToolkit>();

		// The camera looks from behind the bike row (yaw 133.5, as MenuLogic keeps it).
		GameObject cam = Make.obj("Main Camera", null, -11f, 1.5f, 10.5f);
		cam.transform.eulerAngles = new Vector3(0f, 133.5f, 0f);
		AudioSource camAudio = Make.audio(cam, null);
		MenuLogic menuLogic = cam.AddComponent<MenuLogic>();
		MenuUI menuUI = cam.AddComponent<MenuUI>();

		MainMenuHUD mainMenuHUD = cam.AddComponent<MainMenuHUD>();
		mainMenuHUD._menuLogic = menuLogic;
		mainMenuHUD._au_dailyRewardSound = Make.clip("daily_reward");
		MotorcycleSelectHUD motorcycleSelectHUD = cam.AddComponent<MotorcycleSelectHUD>();
		motorcycleSelectHUD._menuLogic = menuLogic;
		CreditsHUD creditsHUD = cam.AddComponent<CreditsHUD>();
		creditsHUD._menuLogic = menuLogic;
		AchievementsHUD achievementsHUD = cam.AddComponent<AchievementsHUD>();
		achievementsHUD._menuLogic = menuLogic;
		EnvironmentSelectHUD environmentSelectHUD = cam.AddComponent<EnvironmentSelectHUD>();
		environmentSelectHUD._menuLogic = menuLogic;
		DailyRewardHUD dailyRewardHUD = cam.AddComponent<DailyRewardHUD>();
		dailyRewardHUD._menuLogic = menuLogic;
		ShopHUD shopHUD = cam.AddComponent<ShopHUD>();
		shopHUD._menuLogic = menuLogic;
		MessageHUD messageHUD = cam.AddComponent<MessageHUD>();
		messageHUD._menuLogic = menuLogic;
		SettingsHUD settingsHUD = cam.AddComponent<SettingsHUD>();
		settingsHUD._menuLogic = menuLogic;

		// The splash: a child of the camera with a Renderer whose colour the splash fades.
		GameObject splash = Make.obj("SplashScreen", cam.transform, 0f, 0f, 1f);
		Make.renderer(splash, Make.material("splash", Color.white));
		SplashScreen splashScreen = splash.AddComponent<SplashScreen>();
		splashScreen.menuLogic = menuLogic;
		splashScreen.audioMusic = audioMusic;

		menuUI._menuLogic = menuLogic;
		menuUI._mainToolkit = mainToolkit;
		menuUI._additionalEnvironmentToolkit = environmentToolkit;
		menuUI._mainMenuHUD = mainMenuHUD;
		menuUI._motorcycleSelectHUD = motorcycleSelectHUD;
		menuUI._creditsHUD = creditsHUD;
		menuUI._achievementsHUD = achievementsHUD;
		menuUI._environmentSelectHUD = environmentSelectHUD;
		menuUI._dailyRewardHUD = dailyRewardHUD;
		menuUI._shopHUD = shopHUD;
		menuUI._messageHUD = messageHUD;
		menuUI._settingsHUD = settingsHUD;
		menuUI._splashScreen = splash;
		menuUI._fullBackground = Make.guiTexture("BackgroundFull", new Color(0.5f, 0.5f, 0.5f, 0.5f));
		menuUI._topBackground = Make.guiTexture("BackgroundTop", new Color(0.5f, 0.5f, 0.5f, 0.5f));
		menuUI._bottomBackground = Make.guiTexture("BackgroundBottom", new Color(0.5f, 0.5f, 0.5f, 0.5f));
		// The fade starts see-through: MenuUI takes its starting alpha from here.
		menuUI._fullFadeBackground = Make.guiTexture("FadeBackground", new Color(0f, 0f, 0f, 0f));

		menuLogic._menuUI = menuUI;
		buildBikes(menuLogic);
		menuLogic._bypassCars = buildBypassCars();
		menuLogic._envSetups = buildEnvironmentSetups();

		menuLogic._sunLight = Make.light("Sun", 0f, 20f, 0f);
		menuLogic._sunlightColors = new Color[] {
			new Color(1f, 0.96f, 0.84f),
			new Color(1f, 0.8f, 0.6f),
			new Color(0.8f, 0.88f, 1f)
		};
		menuLogic.SunFlare = Make.obj("SunFlare", menuLogic._sunLight.transform, 0f, 0f, 0f);
	}

	// Nine bike models 5 apart along z (bike 0 at the slot, z 5), unrotated since MenuLogic moves them
	// along their own z. Each has first the parts updateBikesVisibility toggles (bike 0 two, bikes 3
	// and 6 none, the others one), then its body and rider with Renderers.
	static void buildBikes(MenuLogic menuLogic) {
		menuLogic._motorcycles = new GameObject[BIKES];
		menuLogic._motoBodies = new GameObject[BIKES];
		menuLogic._motoChuvaks = new GameObject[BIKES];
		menuLogic._motoMaterials = new Material[BIKES + 1];
		for (int i = 0; i < BIKES; i++) {
			int n = i + 1;
			GameObject bike = Make.obj("Bike" + n, null, -5.25f, 0f, 5f - 5f * i);
			if (i == 0) {
				Make.mesh("wheels" + n, bike.transform, 0f, 0.3f, 0f);
				Make.mesh("lights" + n, bike.transform, 0f, 0.8f, 0.9f);
			} else if (i != 3 && i != 6) {
				Make.mesh("wheels" + n, bike.transform, 0f, 0.3f, 0f);
			}
			menuLogic._motoBodies[i] = Make.mesh("moto" + n, bike.transform, 0f, 0.5f, 0f);
			menuLogic._motoChuvaks[i] = Make.mesh("chuvak_" + n, bike.transform, 0f, 1f, -0.2f);
			menuLogic._motorcycles[i] = bike;
			menuLogic._motoMaterials[i] = Make.material("moto" + n, new Color(0.2f + 0.08f * i, 0.3f, 0.9f - 0.08f * i));
		}
		// The last material greys out bikes not available in the environment.
		menuLogic._motoMaterials[BIKES] = Make.material("moto_unavailable", new Color(0.3f, 0.3f, 0.3f, 0.6f));
		menuLogic._chuvakMaterial = Make.material("chuvak", new Color(0.9f, 0.7f, 0.5f));
	}

	// Cars driving by behind the bikes, in the three lanes; MenuLogic respawns them past z 30.
	static GameObject[] buildBypassCars() {
		float[] lanes = { -3f, 0f, 3f, -3f };
		float[] zs = { -50f, -25f, 0f, 25f };
		GameObject[] cars = new GameObject[lanes.Length];
		for (int i = 0; i < cars.Length; i++) {
			cars[i] = Make.obj("BypassCar" + (i + 1), null, lanes[i], 0f, zs[i]);
			Make.mesh("car_body", cars[i].transform, 0f, 0.7f, 0f);
		}
		return cars;
	}

	// One scenery set per environment: grass with palms, desert with cactuses, snow with firs.
	static GameObject[] buildEnvironmentSetups() {
		string[][] kinds = {
			new string[] { "palm1", "palm2", "house1" },
			new string[] { "cactus1", "cactus2", "cactus3" },
			new string[] { "elka1", "elka2", "elka3" }
		};
		GameObject[] setups = new GameObject[kinds.Length];
		for (int i = 0; i < setups.Length; i++) {
			setups[i] = Make.obj("EnvSetup" + (i + 1));
			Make.mesh("ground", setups[i].transform, 0f, -0.05f, 0f);
			for (int j = 0; j < kinds[i].Length; j++) {
				Make.mesh(kinds[i][j], setups[i].transform, -9f - 2f * j, 0f, 12f - 8f * j);
			}
		}
		return setups;
	}
}
