/*
 * Drives the menu scene. Start sets up screen size (the first run stores it in StoreManager, later
 * runs reload it), platform flags, the saved environment and the opening menu layer. Each frame it
 * slides the row of bikes, recycles passing cars and eases the camera toward a tilt-driven yaw.
 * Bikes sit in a row along z, and the selected one is slid to MOTORCYCLE_POSITION; the isMainMenu
 * setter scrolls the whole row away or back in. Choosing an environment writes
 * CustomEnvironment._type and may replace Motorcycle._type, and updateBikesVisibility recolors
 * bikes unusable there.
 */
using UnityEngine;
using System;

public class MenuLogic : MonoBehaviour
{
		public int ScreenW;
		public int ScreenH;
		public float screen_size;
		
	private const string DIRECTION_RIGHT = "right";
	private const string DIRECTION_LEFT = "left";
	private const string DIRECTION_IDLE = "idle";
	
	/// <summary>
	/// Its z of 5 is both where the selected bike is shown and the spacing between bikes in
	/// alignMotos.
	/// </summary>
	private static Vector3 MOTORCYCLE_POSITION = new Vector3(-5.25f, 0, 5);
	/// <summary>
	/// Scroll step per scaled frame; the stop tests leave one step of slack, after which alignMotos
	/// snaps each bike to its exact spot.
	/// </summary>
	private static float SWITCH_MOTORCYCLE_SPEED = 0.59999996f;
	/// <summary>
	/// Bypass cars that pass z 30 respawn between z -30 and -60.
	/// </summary>
	private static float RANDOM_Z_BASE_BYPASS_CAR = 30;
	private static Vector3 CAMERA_DEFAULT_ROTATION = new Vector3(0, 133.5f, 0);
	private static Color TRANSPARENT_COLOR = new Color(0.1f, 0.1f, 0.1f, 0.4f);
	private static Color NORMAL_COLOR = new Color(0.1f, 0.1f, 0.1f, 1f);
	
	public static bool isMainMenuSync = true;
	public static bool immediateMotoSet = false;
	
	public MenuUI _menuUI;
	public GameObject[] _motorcycles;
	public GameObject[] _bypassCars;
	public GameObject[] _motoBodies;
	public GameObject[] _motoChuvaks;
	public Material[] _motoMaterials;
	public Material _chuvakMaterial;
	
	public GameObject[] _envSetups;
	public Light _sunLight;
	public Color[] _sunlightColors;
	
	private bool _isMainMenu = true;
	private int _currentSelectedMotorcycleIndex = 0;
	private int _currentSelectedEnvironmentIndex = 0;
	
	private string _movingDirection;
	private bool _scrollAway = false;
	private bool _scrollIn = false;
	private float _deltaTime;
	
	private static bool _splashScreenShown = false;
	private static bool _chartBoostShown = false;
	
	public GameObject SunFlare;
	private float padding = -80;
	
	public int currentSelectedMotorcycleIndex {
		get {
			return _currentSelectedMotorcycleIndex;
		}
		// Values outside 0 to TOTAL_TYPES - 1 are ignored. The direction compares the target
		// bike's z with the display z: a bike below it needs the row moved forward (RIGHT), one
		// above it backward (LEFT). Both scroll flags are cleared so the directional move takes
		// over.
		set {
			if (value >= 0 && value < Motorcycle.TOTAL_TYPES) {
				if (MOTORCYCLE_POSITION.z > _motorcycles[value].transform.position.z) {
					_movingDirection = DIRECTION_RIGHT;
				} else if (MOTORCYCLE_POSITION.z < _motorcycles[value].transform.position.z) {
					_movingDirection = DIRECTION_LEFT;
				} else {
					_movingDirection = DIRECTION_IDLE;
				}
				
				_scrollAway = false;
				_scrollIn = false;
				_currentSelectedMotorcycleIndex = value;
				Motorcycle._type = _currentSelectedMotorcycleIndex;
				_menuUI._motorcycleSelectHUD.setNewIndex(_currentSelectedMotorcycleIndex);
			}
		}
	}
	
	public int currentSelectedEnvironmentIndex {
		get {
			return _currentSelectedEnvironmentIndex;
		}
		set {
			// Out-of-range or unchanged values are ignored, so reselecting the current environment
			// starts no fade; in Start a saved type of 0 equals the initial index and updates
			// nothing.
			if (value >= 0 && value < CustomEnvironment.TOTAL_TYPES && value != _currentSelectedEnvironmentIndex) {
				_currentSelectedEnvironmentIndex = value;
				CustomEnvironment._type = _currentSelectedEnvironmentIndex;
				
				_menuUI._environmentSelectHUD.setNewIndex(_currentSelectedEnvironmentIndex);
				
				_menuUI.startFadingBlack();
				
				// deciding what the currently selected bike can be
				if (!CustomEnvironment.getMotoAvailableInEnvironment(Motorcycle._type)) {
					// When the selected bike's coefficient in the new environment is below 1, a
					// fixed default bike for that environment replaces it.
					switch (_currentSelectedEnvironmentIndex) {
					case CustomEnvironment.ENV_TYPE_FIELD:
						Motorcycle._type = Motorcycle.TYPE_SCOOTER;
						break;
					case CustomEnvironment.ENV_TYPE_DESERT:
						Motorcycle._type = Motorcycle.TYPE_MOPED;
						break;
					case CustomEnvironment.ENV_TYPE_SNOW:
						Motorcycle._type = Motorcycle.TYPE_SNOW1;
						break;
					}
				}
			}
		}
	}
	
	public bool isMainMenu {
		get {
			return _isMainMenu;
		}
		set {
			// true starts scrolling the row away; false first reselects Motorcycle._type, whose
			// setter clears both scroll flags, so _scrollIn must be set after it.
			if (value) {
				_scrollAway = true;
				_scrollIn = false;
			} else {
				currentSelectedMotorcycleIndex = Motorcycle._type;
				
				_scrollAway = false;
				_scrollIn = true;
			}
			
			_isMainMenu = value;
		}
	}

	// Use this for initialization
	void Start ()
	{
			// A screenW below 1 means no size is stored yet. The shorter side becomes the width
			// and the longer the height, so 1920x1080 gives 1080x1920.
			if(StoreManager.instance.screenW<1){
				Debug.Log("Init Screen");
				ScreenW = Screen.width > Screen.height ? Screen.height : Screen.width;
				ScreenH = Screen.width > Screen.height ? Screen.width : Screen.height;
				        
				Debug.Log("Original Screen H: "+ScreenH);
				Debug.Log("ScreenH: "+ScreenH);
				        
				// Scale against an 800-pixel-tall reference, cut by 10%; e.g. height 1600 gives 2
				// * 0.9 = 1.8.
				screen_size =  ScreenH/800f;
				screen_size = screen_size*0.9f;
				        
				Debug.Log("screen_size: "+screen_size);
				        
				StoreManager.instance.screenW = ScreenW;
				StoreManager.instance.screenH = ScreenH;
				StoreManager.instance.screen_size =  screen_size;
				StoreManager.instance.padding =  padding;
				        
				Screen.SetResolution( ScreenW, ScreenH ,true ); 
		
				UI ui = GameObject.Find("UI").GetComponent<UI>();
		    	ui.Init(ScreenW,ScreenH);
			}else{
				Debug.Log("Load Screen");
				ScreenW = StoreManager.instance.screenW;
				ScreenH = StoreManager.instance.screenH;
			    screen_size =  StoreManager.instance.screen_size; 

				UI ui = GameObject.Find("UI").GetComponent<UI>();
				ui.Init(ScreenW,ScreenH);
			}
				
		// The static flag lets this one-time setup run only on the first menu load; Android and
		// iPhone both set GameLogic._iOS.
		if (!GameLogic._startSetupDone) {
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				GameLogic._iOS = true;
				GameLogic._startSetupDone = true;
			} else {
				GameLogic._iOS = false;
				GameLogic._startSetupDone = true;
			}
			
			Application.targetFrameRate = 30;
			ProgressManager.initialize();
		}
		
		_menuUI.init();
		
		// The environment is set before changeEnvironment, which activates the setup for
		// _currentSelectedEnvironmentIndex.
		currentSelectedEnvironmentIndex = CustomEnvironment._type;
		changeEnvironment();
		
		isMainMenu = true;		
				
		_splashScreenShown = true;
		if (_splashScreenShown) {
			transform.Find("SplashScreen").gameObject.SetActive(false);
			
			if (isMainMenuSync) {
				_menuUI.setActiveLayer(MenuUI.LAYER_MAIN_MENU);
			} else {
				_menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
			}
		} else {
			_menuUI.setActiveLayer(MenuUI.LAYER_SPLASH);
			_splashScreenShown = true;
			
			if (!ProgressManager._adsRemoved && !_chartBoostShown) {
				StoreManager.instance.showChartBoostAnyway();
				_chartBoostShown = true;
			}
		}
		
		// Quality 1 hides the sun flare, 2 and 3 show it; other values leave it unchanged.
		if (ProgressManager._quality == 1) {
			SunFlare.SetActiveRecursively(false);
		}
		if (ProgressManager._quality == 2) {
			SunFlare.SetActiveRecursively(true);
		}		
		if (ProgressManager._quality == 3) {
			SunFlare.SetActiveRecursively(true);
		}		
		
		updateBikesVisibility();
		// One-shot flag: the row is placed directly instead of scrolled, then the flag is cleared
		// so later loads scroll normally.
		if (immediateMotoSet) {
			immediateMotoSet = false;
			
			for (int i = 0; i < _motorcycles.Length; i++) {
				// Puts each bike at -7 + 5*(type - i), in alignMotos' order; for type 2, bike 0 is
				// at z 3 and bike 1 at -2.
				_motorcycles[i].transform.position = new Vector3(_motorcycles[i].transform.position.x, _motorcycles[i].transform.position.y, -7 - 5 * (i - Motorcycle._type));
			}
		}

		ProgressManager.save();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Converts frame time into frames at GameLogic.TARGET_FRAMERATE; a frame lasting exactly 1
		// / TARGET_FRAMERATE seconds gives 1, so per-frame steps keep their speed at any frame
		// rate.
		_deltaTime = Time.deltaTime * GameLogic.TARGET_FRAMERATE;
		
		updateMotorcycleScroll();
		bypassCarsUpdate();
		
			inputAndCameraUpdate();
		
		// Back returns from motorcycle select to environment select, and from any other layer to
		// the main menu.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			if (MenuUI._activeLayer == MenuUI.LAYER_MOTORCYCLE_SELECT) 
			{
				_menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
			} 
			else 
			{
				_menuUI.setActiveLayer(MenuUI.LAYER_MAIN_MENU);
			}
		}
	}
	
	private void inputAndCameraUpdate() {
		Vector3 inputRotation = new Vector3(0, 0, 0);
		// Tilt is read only in portrait: acceleration x clamped to ±0.4 and multiplied by 15 gives
		// up to ±6 degrees, with the sign flipped upside down.
		if (Screen.orientation == ScreenOrientation.Portrait) {
			inputRotation.y = Mathf.Clamp(Input.acceleration.x, -0.4f, 0.4f) * 15;
		} else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
			inputRotation.y = -Mathf.Clamp(Input.acceleration.x, -0.4f, 0.4f) * 15;
		}
		
		// Moves 20% of the way toward the default yaw plus tilt each frame; e.g. from 120 toward
		// 133.5 gives 122.7.
		Vector3 targetCameraRotation = new Vector3(0, transform.eulerAngles.y * 0.8f + (CAMERA_DEFAULT_ROTATION.y + inputRotation.y) * 0.2f, 0);
		
		transform.eulerAngles = targetCameraRotation;
	}
	
	private void updateMotorcycleScroll() {
		if (_scrollAway) {
			// MOTORCYCLE_POSITION.z - 2 * z is -5, so the row slides back until bike 0 drops to
			// -4.4 or below; scrolling away leaves the row where it stops.
			if (_motorcycles[0].transform.position.z > (MOTORCYCLE_POSITION.z - MOTORCYCLE_POSITION.z * 2) + SWITCH_MOTORCYCLE_SPEED) {
				// Loops run over every bike type, so _motorcycles must hold at least that many entries.
				for (int i = 0; i < Motorcycle.TOTAL_TYPES; i++) {
					_motorcycles[i].transform.Translate(0, 0, -SWITCH_MOTORCYCLE_SPEED * _deltaTime);
				}
			} else {
				_scrollAway = false;
			}
		} else if (_scrollIn) {
			// Scrolling in stops once the selected bike is within one step of the display z, then
			// alignMotos snaps the row.
			if (_motorcycles[currentSelectedMotorcycleIndex].transform.position.z < MOTORCYCLE_POSITION.z - SWITCH_MOTORCYCLE_SPEED) {
				for (int i = 0; i < Motorcycle.TOTAL_TYPES; i++) {
					_motorcycles[i].transform.Translate(0, 0, SWITCH_MOTORCYCLE_SPEED * _deltaTime);
				}
			} else {
				alignMotos();
				
				_scrollIn = false;
			}
		} else {
			// LEFT moves the row toward lower z until the selected bike is within one step above
			// the display z; RIGHT does the reverse below it. Each ends idle with alignMotos.
			if (_movingDirection == DIRECTION_LEFT && _motorcycles[_currentSelectedMotorcycleIndex].transform.position.z > MOTORCYCLE_POSITION.z + SWITCH_MOTORCYCLE_SPEED) {
				foreach (GameObject motorcycle in _motorcycles) {
					motorcycle.transform.Translate(0, 0, -SWITCH_MOTORCYCLE_SPEED * _deltaTime);
				}
			} else if (_movingDirection == DIRECTION_LEFT && _motorcycles[_currentSelectedMotorcycleIndex].transform.position.z <= MOTORCYCLE_POSITION.z + SWITCH_MOTORCYCLE_SPEED) {
				_movingDirection = DIRECTION_IDLE;
				alignMotos();
			}
			
			if (_movingDirection == DIRECTION_RIGHT && _motorcycles[_currentSelectedMotorcycleIndex].transform.position.z < MOTORCYCLE_POSITION.z - SWITCH_MOTORCYCLE_SPEED) {
				foreach (GameObject motorcycle in _motorcycles) {
					motorcycle.transform.Translate(0, 0, SWITCH_MOTORCYCLE_SPEED * _deltaTime);
				}
			} else if (_movingDirection == DIRECTION_RIGHT && _motorcycles[_currentSelectedMotorcycleIndex].transform.position.z >= MOTORCYCLE_POSITION.z - SWITCH_MOTORCYCLE_SPEED) {
				_movingDirection = DIRECTION_IDLE;
				alignMotos();
			}
		}
	}
	
	/// <summary>
	/// Places bike i at z = 5 + (selected - i) * 5 on the display x and y; e.g. with bike 2
	/// selected, bike 0 sits at 15 and bike 3 at 0.
	/// </summary>
	private void alignMotos() {
		for (int i = 0; i < _motorcycles.Length; i++) {
			_motorcycles[i].transform.position = new Vector3(
					MOTORCYCLE_POSITION.x,
					MOTORCYCLE_POSITION.y,
					MOTORCYCLE_POSITION.z + (_currentSelectedMotorcycleIndex - i) * MOTORCYCLE_POSITION.z);
		}
	}
	
	private void bypassCarsUpdate() {
		foreach (GameObject bypassCar in _bypassCars) {
			// Cars move 0.8 per scaled frame; once past z 30 each is reactivated and respawned in
			// a random lane.
			if (bypassCar.transform.position.z > RANDOM_Z_BASE_BYPASS_CAR) {
				bypassCar.SetActiveRecursively(true);
				
				bypassCar.transform.position = new Vector3(
					CustomTerrain.getXPositionByLane(CustomTerrain.getRandomLane()),
					0,
					-RANDOM_Z_BASE_BYPASS_CAR - UnityEngine.Random.value * RANDOM_Z_BASE_BYPASS_CAR);
				
				// check if any other bypass car is already present in that space
				for (int i = 0; i < _bypassCars.Length; i++) {
					if (_bypassCars[i] != bypassCar 
						&& bypassCar.transform.position.x == _bypassCars[i].transform.position.x 
						&& Mathf.Abs(bypassCar.transform.position.z - _bypassCars[i].transform.position.z) < 12) {
						
						// A car landing within 12 units of another in its lane is hidden but still
						// moves, so it is reactivated at its next respawn.
						bypassCar.SetActiveRecursively(false);
						break;
					}
				}
			} else {
				bypassCar.transform.Translate(0, 0, 0.8f * _deltaTime);
			}
		}
	}
	
	public void updateBikesVisibility() {
		for (int i = 0; i < _motorcycles.Length; i++) {
			if (!CustomEnvironment.getMotoAvailableInEnvironment(i)) {
				// Unusable bikes get the last entry of _motoMaterials on body and rider; usable
				// ones get their own index.
				_motoBodies[i].GetComponent<Renderer>().material = _motoMaterials[_motoMaterials.Length - 1];
				_motoChuvaks[i].GetComponent<Renderer>().material = _motoMaterials[_motoMaterials.Length - 1];
				
				// The two wood bikes have no child parts toggled; the scooter toggles two children
				// and others toggle one.
				switch (i) {
				case Motorcycle.TYPE_WOOD1:
					break;
				case Motorcycle.TYPE_WOOD2:
					break;
				case Motorcycle.TYPE_SCOOTER:
					_motorcycles[i].transform.GetChild(0).gameObject.SetActiveRecursively(false);
					_motorcycles[i].transform.GetChild(1).gameObject.SetActiveRecursively(false);
					break;
				default:
					_motorcycles[i].transform.GetChild(0).gameObject.SetActiveRecursively(false);
					break;
				}
			} else {
				_motoBodies[i].GetComponent<Renderer>().material = _motoMaterials[i];
				_motoChuvaks[i].GetComponent<Renderer>().material = _chuvakMaterial;
				
				switch (i) {
				case Motorcycle.TYPE_WOOD1:
					break;
				case Motorcycle.TYPE_WOOD2:
					break;
				case Motorcycle.TYPE_SCOOTER:
					_motorcycles[i].transform.GetChild(0).gameObject.SetActiveRecursively(true);
					_motorcycles[i].transform.GetChild(1).gameObject.SetActiveRecursively(true);
					break;
				default:
					_motorcycles[i].transform.GetChild(0).gameObject.SetActiveRecursively(true);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Shows only the setup for the selected index; the sun color uses CustomEnvironment._type,
	/// which the environment setter keeps equal to that index.
	/// </summary>
	public void changeEnvironment() {
		foreach (GameObject envSetup in _envSetups) {
			envSetup.SetActiveRecursively(false);
		}
		
		_envSetups[_currentSelectedEnvironmentIndex].SetActiveRecursively(true);
		_sunLight.color = _sunlightColors[CustomEnvironment._type];
	}
}
