/*
 * Runs one round of an endless motorcycle game. Start builds fixed-size object pools and places
 * the first roadside objects, then Update advances difficulty, score, camera and every pooled
 * object each frame while the round is neither paused nor lost. Spawning is driven by distance:
 * each object kind stores the motorcycle's covered distance at its last spawn and fires again once
 * the motorcycle has gone a set interval past it. Most pools work as rotating queues whose head is
 * activated and moved to the end. The isPaused and lose setters change UI layers and audio and
 * save progress, so state changes go through them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLogic : MonoBehaviour
{
	public static bool _iOS = false;
	public static bool _startSetupDone = false;
	public static bool _checkedForDailyRewardThisSession = false;
	public static bool _internetEnabled = false;
	/// <summary>
	/// Frame time scaled to a 30 fps baseline: at 30 fps Time.deltaTime is 1/30, so this becomes 1,
	/// and at 60 fps it becomes 0.5. Update sets it every frame before any customUpdate call
	/// receives it.
	/// </summary>
	public static float _deltaTime = 0;
	/// <summary>
	/// Converts _coveredDistance into miles: 800 distance units times 0.00125 gives 1 mile.
	/// </summary>
	public const float DISTANCE_MILE_MULTIPLIER = 0.00125f;
	public const float TARGET_FRAMERATE = 30f;
	public const float SCALE_MULTIPLIER = 0.01f;
	public GameplayUI _gameplayUI;
	public Motorcycle _motorcycle;
	public CustomTerrain _customTerrain;
	public Light _sunLight;
	public Color[] _sunlightColors;
	public Transform _terrainLensDirt;
	
	private int _difficultyLevel = 0;
	/// <summary>
	/// Jagged table indexed as [Motorcycle._type][_difficultyLevel]. Start fills it from the
	/// per-bike arrays below.
	/// </summary>
	private float[][] _enemyAppearIntervals = null;
	/// <summary>
	/// Each per-bike array has 20 entries, one per difficulty checkpoint. Each entry is the covered
	/// distance between enemy spawn attempts, so a lower value means denser traffic.
	/// </summary>
	private float[] _enemyAppearIntervalsForScooter = {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _enemyAppearIntervalsForHarley = {40, 40, 40, 35, 35, 35, 30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10};
	private float[] _enemyAppearIntervalsForHonda = {45, 45, 45, 40, 40, 40, 35, 35, 35, 30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15};
	private float[] _enemyAppearIntervalsForMoped = {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _enemyAppearIntervalsForWood1 = {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _enemyAppearIntervalsForWood2 = {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _enemyAppearIntervalsForQuadro = {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _enemyAppearIntervalsForSnow1 = {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	private float[] _enemyAppearIntervalsForSnow2 = {30, 30, 30, 25, 25, 25, 20, 20, 20, 15, 15, 15, 10, 10, 10, 10, 10, 10, 10, 10};
	/// <summary>
	/// Twenty ascending distance thresholds. Reaching index i raises _difficultyLevel to i, which
	/// selects the enemy interval at the same index.
	/// </summary>
	private float[] _changeDifficultyDistanceCheckpoints = {0, 50, 150, 300, 500, 750, 1000, 1300, 1800, 2400, 3000, 3700, 4500, 5400, 6400, 7500, 8700, 10000, 11500, 14000};

	public int _coinsCollected = 0;
	public float _score = 0;
	public float _milesDriven = 0;
	public bool _hitTheCop = false; //для ачивки
	public float _milesWithoutHit = 0; //для ачивки
	/// <summary>
	/// Held in covered-distance units rather than miles, because Update subtracts it from
	/// _coveredDistance before applying DISTANCE_MILE_MULTIPLIER.
	/// </summary>
	public float _lastHitMile = 0; //для ачивки
	
	//ENEMIES
	private const int ENEMIES_POOL_LENGTH = 15;
	public Enemy _enemy1Prefab, _enemy2Prefab, _enemy3Prefab, _enemy4Prefab, _enemyCopPrefab;
	private List<Enemy> _enemiesPool = null;
	/// <summary>
	/// Covered distance at the last enemy spawn attempt. It advances even when no enemy is placed.
	/// </summary>
	float _lastEnemyMotorcycleDistance = 0;
	int _lastEnemyLane = 0;
	int _enemySortCounter = 0;
	Enemy _tempEnemy = null;
	
	//OTHER ENVIRONMENT OBJECTS
	private const int OEO_POOL_LENGTH = 11;
	public OtherEnvironmentObject _bridgePrefab, _house1Prefab, _house2Prefab, _house3Prefab, _brokenCarPrefab, _pitPrefab;
	/// <summary>
	/// Kept in a fixed order from Start and never sorted or rotated, because the BRIDGE, HOUSE, PIT
	/// and BROKEN_CAR index ranges in OtherEnvironmentObject address it by position.
	/// </summary>
	private List<OtherEnvironmentObject> _otherEnvironmentObjectsPool = null;
	private int _oeoIndex = 0;
	private bool _createCurrentOEO = false;
	private float _lastOEOBridgeMotorcycleDistance = 0;
	private float _lastOEOHouseMotorcycleDistance = 0;
	private float _lastOEOPitMotorcycleDistance = 0;
	private float _lastOEOBrokenCarMotorcycleDistance = 0;
	/// <summary>
	/// Most recently placed environment object. It stays set across frames, so it is checked for
	/// overlap again on later frames.
	/// </summary>
	private OtherEnvironmentObject _tempOEO = null;
	
	//PALMS
	private const int PALMS_POOL_LENGTH = 16;
	public Palm _palm1Prefab, _palm2Prefab, _cactus1Prefab, _cactus2Prefab, _cactus3Prefab, _cactus4Prefab, _elka1Prefab, _elka2Prefab, _elka3Prefab, _elka4Prefab;
	private List<Palm> _palmsPool = null;
	int _lastPalmLane = 0;
	float _lastPalmMotorcycleDistance = 0;
	
	//COINS
	private const int COINS_POOL_LENGTH = 20;
	public PowerUp _coinPrefab;
	private List<PowerUp> _coinsPool = null;
	float _lastCoinMotorcycleDistance = 0; //to create coin array
	float _lastCoinArrayMotorcycleDistance = 0; //to create coin array
	int _lastCoinLane = 0; //to create coin array
	/// <summary>
	/// Coin row state: 0 means idle, 1 up to PowerUp.COIN_MAX_IN_A_ROW - 1 means coins are still
	/// being laid in the same lane, and reaching the maximum ends the row.
	/// </summary>
	int _creatingCoinCounter = 0; //to create coin array
	
	//HEALTH PACKS
	private const int HEALTH_PACKS_POOL_LENGTH = 3;
	public PowerUp _healthPackPrefab;
	private List<PowerUp> _healthPacksPool = null;
	float _lastHealthPackMotorcycleDistance = 0;

	private bool _isPaused = false;
	public bool isPaused
	{
		get { return _isPaused; }
		// Pausing shows the pause layer and mutes audio only once the help has been viewed.
		// Resuming unmutes only when sound is enabled, so muted sound settings survive a resume.
		set
		{
			_isPaused = value;
			if(_isPaused)
			{
				_gameplayUI.setActiveLayer(GameplayUI.LAYER_PAUSE);
				_motorcycle.pauseParticles();
				
				if(ProgressManager._helpViewed)
				{
					AudioMusic.instance.GetComponent<AudioSource>().mute = true;
					GetComponent<AudioSource>().mute = true;
					_motorcycle.GetComponent<AudioSource>().mute = true;
				}
			}
			else
			{
				_gameplayUI.setActiveLayer(GameplayUI.LAYER_INGAME);
				_motorcycle.resumeParticles();
				
				if(ProgressManager.soundEnabled)
				{
					AudioMusic.instance.GetComponent<AudioSource>().mute = false;
					GetComponent<AudioSource>().mute = false;
					_motorcycle.GetComponent<AudioSource>().mute = false;
				}
			}
		}
	}
	
	private bool _lose = false;
	public bool lose
	{
		get { return _lose; }
		// Setting true ends the round once: it saves progress, logs the result through
		// StoreManager, fills and shows the lose menu, and may show an ad. Setting false just
		// returns to the in-game layer.
		set
		{
			_lose = value;
			if(_lose)
			{
				ProgressManager.endOfRoundUpdate((int)_score, _coinsCollected, _milesDriven);
				ProgressManager.save();
			
				StoreManager.instance.flurryLogEventWithParams(StoreManager.F_EVENT_GAME_FINISHED, "moto_" + Motorcycle._type, "score_" + (int)_score, "coins_" + _coinsCollected);
				StoreManager.instance.unlockScreen();
				_gameplayUI._loseMenu.setParameters((int)_score, _coinsCollected, ProgressManager.newBikeAvailable());
				_gameplayUI.setActiveLayer(GameplayUI.LAYER_LOSE);
				
				// After more than 600 all-time coins with ads not removed, two separate random
				// draws decide the ad. The first draw gives a 40% chance of the FGLEnhance
				// interstitial. The second gives a 0.6 × 0.5 = 30% chance of the StoreManager ad.
				// The remaining 30% of rounds show nothing.
				if(!ProgressManager._adsRemoved && ProgressManager._allTimeCoins > 600)
				{
					if(Random.value > 0.6f) FGLEnhance.ShowInterstitialAd();
					else if(Random.value > 0.5f) StoreManager.instance.showChartBoostAd();
				}
			}
			else _gameplayUI.setActiveLayer(GameplayUI.LAYER_INGAME);
		}
	}
	
	/// <summary>
	/// Sets up the round. The pools must all exist before Update runs, since the update methods
	/// index their first elements without checks.
	/// </summary>
	void Start()
	{
		GameObject.Find("UI").GetComponent<UI>().Init(StoreManager.instance.screenW, StoreManager.instance.screenH);
		
		ProgressManager.save(); //чтобы кнопочка Gift on start game менялась при любом варианте запуска игры
		StoreManager.instance.flurryLogEvent(StoreManager.F_EVENT_GAME_STARTED);
		StoreManager.instance.lockScreen();
				
		AudioMusic.instance.play();

		_motorcycle.init();
		_gameplayUI.init();
		
		// Assigning through the setters runs their side effects, setting the UI to the in-game layer.
		lose = false;
		isPaused = false;
		// Sets the in-game layer directly once more, after both setters have run.
		_gameplayUI.setActiveLayer(GameplayUI.LAYER_INGAME);

		// One row per bike type, indexed by Motorcycle._type.
		_enemyAppearIntervals = new float[Motorcycle.TOTAL_TYPES][];
		_enemyAppearIntervals[Motorcycle.TYPE_SCOOTER] = _enemyAppearIntervalsForScooter;
		_enemyAppearIntervals[Motorcycle.TYPE_HARLEY] = _enemyAppearIntervalsForHarley;
		_enemyAppearIntervals[Motorcycle.TYPE_HONDA] = _enemyAppearIntervalsForHonda;
		_enemyAppearIntervals[Motorcycle.TYPE_WOOD1] = _enemyAppearIntervalsForWood1;
		_enemyAppearIntervals[Motorcycle.TYPE_MOPED] = _enemyAppearIntervalsForMoped;
		_enemyAppearIntervals[Motorcycle.TYPE_QUADRO] = _enemyAppearIntervalsForQuadro;
		_enemyAppearIntervals[Motorcycle.TYPE_WOOD2] = _enemyAppearIntervalsForWood2;
		_enemyAppearIntervals[Motorcycle.TYPE_SNOW1] = _enemyAppearIntervalsForSnow1;
		_enemyAppearIntervals[Motorcycle.TYPE_SNOW2] = _enemyAppearIntervalsForSnow2;
		
		// CustomEnvironment._type indexes _sunlightColors, so the array needs one color per
		// environment type.
		_sunLight.color = _sunlightColors[CustomEnvironment._type];
		_customTerrain.setEnvironment();
		
		// Quality 1 hides the lens-dirt object and qualities 2 and 3 show it. Any other value
		// leaves it as it is in the scene.
		if(ProgressManager._quality == 1) _terrainLensDirt.gameObject.SetActiveRecursively(false);
		if(ProgressManager._quality == 2) _terrainLensDirt.gameObject.SetActiveRecursively(true);
		if(ProgressManager._quality == 3) _terrainLensDirt.gameObject.SetActiveRecursively(true);
		
		// Builds the enemy pool: i % 5 cycles through the five prefabs, so the 15 slots hold three
		// of each, including three cops. The list is then shuffled so spawn order is mixed.
		_enemiesPool = new List<Enemy>();
		for(int i = 0; i < ENEMIES_POOL_LENGTH; i++)
		{
			Enemy enemy = null;
			if(i % 5 == 0) enemy = Instantiate(_enemy1Prefab);
			else if(i % 5 == 1) enemy = Instantiate(_enemy2Prefab);
			else if(i % 5 == 2) enemy = Instantiate(_enemy3Prefab);
			else if(i % 5 == 3) enemy = Instantiate(_enemy4Prefab);
			else if(i % 5 == 4) enemy = Instantiate(_enemyCopPrefab);
			enemy.gameObject.SetActiveRecursively(false);
			_enemiesPool.Add(enemy);
		}
		_enemiesPool.Sort(randomSort);
		
		// Builds the environment pool in this order: slot 0 is the bridge, 1–2 are house1, 3–4
		// house2, 5–6 house3, 7–8 pits, and 9–10 broken cars.
		_otherEnvironmentObjectsPool = new List<OtherEnvironmentObject>();
		for(int i = 0; i < OEO_POOL_LENGTH; i++)
		{
			OtherEnvironmentObject oeo = null;
			if(i == 0) oeo = Instantiate(_bridgePrefab);
			else if(i >= 1 && i <= 2) oeo = Instantiate(_house1Prefab);
			else if(i >= 3 && i <= 4) oeo = Instantiate(_house2Prefab);
			else if(i >= 5 && i <= 6) oeo = Instantiate(_house3Prefab);
			else if(i >= 7 && i <= 8) oeo = Instantiate(_pitPrefab);
			else oeo = Instantiate(_brokenCarPrefab);
			oeo.gameObject.SetActiveRecursively(false);
			_otherEnvironmentObjectsPool.Add(oeo);
		}
		
		_palmsPool = new List<Palm>();
		// Builds 16 roadside objects for the current environment: 8 of each palm for the field, 4
		// of each cactus for the desert, and for snow one elka4 at slot 0 with five each of elka1,
		// elka2 and elka3 in slots 1–15.
		for(int i = 0; i < PALMS_POOL_LENGTH; i++)
		{
			Palm palm = null;
			// The switch only covers the three environment types; any other type leaves palm null.
			switch(CustomEnvironment._type)
			{
				case CustomEnvironment.ENV_TYPE_FIELD:
				{
					if(i < 8) palm = Instantiate(_palm1Prefab);
					else palm = Instantiate(_palm2Prefab);
					break;
				}
				case CustomEnvironment.ENV_TYPE_DESERT:
				{
					if(i % 4 == 0) palm = Instantiate(_cactus1Prefab);
					else if(i % 4 == 1) palm = Instantiate(_cactus2Prefab);
					else if(i % 4 == 2) palm = Instantiate(_cactus3Prefab);
					else if(i % 4 == 3) palm = Instantiate(_cactus4Prefab);
					break;
				}
				case CustomEnvironment.ENV_TYPE_SNOW:
				{
					if(i == 0) palm = Instantiate(_elka4Prefab);
					else if(i % 3 == 0) palm = Instantiate(_elka1Prefab);
					else if(i % 3 == 1) palm = Instantiate(_elka2Prefab);
					else if(i % 3 == 2) palm = Instantiate(_elka3Prefab);
					break;
				}
			}
			palm.gameObject.SetActiveRecursively(false);
			_palmsPool.Add(palm);
		}
		_palmsPool.Sort(randomSort);
		// Pre-places the shuffled palms along the road at z = 0, APPEAR_INTERVAL,
		// 2×APPEAR_INTERVAL and so on. Each placement still passes enablePalm's random chance, so
		// some gaps remain.
		for(int i = 0; i < PALMS_POOL_LENGTH; i++) enablePalm(i * Palm.APPEAR_INTERVAL);
		
		_coinsPool = new List<PowerUp>();
		for(int i = 0; i < COINS_POOL_LENGTH; i++)
		{
			PowerUp coin = Instantiate(_coinPrefab);
			coin.gameObject.SetActiveRecursively(false);
			_coinsPool.Add(coin);
		}
		
		_healthPacksPool = new List<PowerUp>();
		for(int i = 0; i < HEALTH_PACKS_POOL_LENGTH; i++)
		{
			PowerUp healthPack = Instantiate(_healthPackPrefab);
			healthPack.gameObject.SetActiveRecursively(false);
			_healthPacksPool.Add(healthPack);
		}

		// Both the current and target camera values start at the low, close pose, so the smoothing
		// in cameraUpdate has a defined starting point.
		_cameraPosition = CAMERA_MIN_POSITION;
		_cameraNewPosition = CAMERA_MIN_POSITION;
		_cameraRotation = CAMERA_MIN_ANGLE;
		_cameraNewRotation = CAMERA_MIN_ANGLE;

		if(!ProgressManager.soundEnabled)
		{
			AudioMusic.instance.GetComponent<AudioSource>().mute = true;
			GetComponent<AudioSource>().mute = true;
			_motorcycle.GetComponent<AudioSource>().mute = true;
		}
	}
	
	/// <summary>
	/// Unity calls this when the app is backgrounded. The game is paused only while the round is
	/// still running, so the lose screen stays in place.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus && !lose) isPaused = true; //this value re-assign of isPaused pause/resume music and sfx
	}
	
	static Vector3 CAMERA_INIT_POSITION = new Vector3(0, 15, -6);
	static Vector3 CAMERA_MIN_POSITION = new Vector3(0, 7.1f, -5.2f);
	static Vector3 CAMERA_INIT_ANGLE = new Vector3(45, 0, 0);
	static Vector3 CAMERA_MIN_ANGLE = new Vector3(38, 0, 0);
	const float CAMERA_X_LIMIT = 3;
	Vector3 _cameraPosition, _cameraRotation, _cameraNewPosition, _cameraNewRotation;
	
	void Update()
	{
		// Escape toggles the pause through the setter. This is checked before the pause test
		// below, so it can still unpause.
		if(Input.GetKeyDown(KeyCode.Escape) && !lose)
		{
			if(isPaused) isPaused = false;
			else isPaused = true;
		}
		
		_deltaTime = Time.deltaTime * TARGET_FRAMERATE;

		if(!lose)
		{
			// A loss needs all three conditions at once: no health, the dead flag set, and the
			// bike stopped. A dead bike that is still rolling keeps the round going until it
			// halts.
			if(_motorcycle.health <= 0 && _motorcycle.isDead && _motorcycle._speed <= 0) lose = true;
		}
		
		if(!lose && !isPaused)
		{
			// Scans from the highest checkpoint downwards and takes the first one that is both
			// reached and above the current level, so the level only rises. Example: at distance
			// 520 and level 3, indices 19 to 5 fail on distance, and index 4 (500) sets the level
			// to 4.
			for(int i = _changeDifficultyDistanceCheckpoints.Length - 1; i >= 0; i--)
			{
				if(_difficultyLevel < i && _motorcycle._coveredDistance >= _changeDifficultyDistanceCheckpoints[i])
				{
					_difficultyLevel = i;
					break;
				}
			}

			// Score grows with speed, the bike's own multiplier, frame time and the fourth power
			// of the bike's environment coefficient. A coefficient of 1.1 gives a factor of
			// 1.4641. Driving without nitro, or while braking, also applies
			// NO_NITRO_SCORE_MULTIPLIER.
			if(!_motorcycle.nitroEnabled || _motorcycle.brake) _score += _motorcycle._speed * _motorcycle._scoreMultiplier * Motorcycle.NO_NITRO_SCORE_MULTIPLIER * _deltaTime * 100 * Mathf.Pow(CustomEnvironment.getMotoCoefficient(Motorcycle._type), 4);
			else _score += _motorcycle._speed * _motorcycle._scoreMultiplier * _deltaTime * 100 * Mathf.Pow(CustomEnvironment.getMotoCoefficient(Motorcycle._type), 4);
			
			_milesDriven = _motorcycle._coveredDistance * DISTANCE_MILE_MULTIPLIER;
			_milesWithoutHit = (_motorcycle._coveredDistance - _lastHitMile) * DISTANCE_MILE_MULTIPLIER;

			ProgressManager.updateAchievements(_hitTheCop, _coinsCollected, _motorcycle.isDead, _milesDriven, _milesWithoutHit, this); //Facebook share inside (just in method). Обязательно должно быть выше условия if(ingame gui...)
		
			// The camera, motorcycle and terrain update first, then each pool spawns and moves its
			// objects. Alpha fading runs last so it sees this frame's positions.
			cameraUpdate();
			_motorcycle.customUpdate(_deltaTime);
			_customTerrain.customUpdate(_deltaTime, _motorcycle._speed);
			updateEnemies();
			updateOtherEnvironmentObjects();
			updatePalms();
			updateCoins();
			updateHealthPacks();
			updateObjectsAlpha();

			_gameplayUI.ingameCustomUpdate(Mathf.CeilToInt(_motorcycle.health), _coinsCollected, Mathf.FloorToInt(_score), _motorcycle._speed, _motorcycle.brakeEnabled);
			
			//ПОКАЗЫВАЕМ HELP!!! Комоментарии смотри в GameplayUI, в методе Help
			if(!isPaused && !lose && !ProgressManager._helpViewed)
			{
				isPaused = true;
				_gameplayUI.setActiveLayer(GameplayUI.LAYER_TUTORIAL);
			}
		}
	}
	
	/// <summary>
	/// Positions this object as the camera. X follows the bike directly, while Y, Z and pitch each
	/// move 10% of the way toward their target every frame, which lags them smoothly behind speed
	/// changes.
	/// </summary>
	void cameraUpdate()
	{
		// For X, the bike's range from -X_LIMIT to +X_LIMIT is shifted to 0..2·X_LIMIT and eased
		// onto -3..3. A centred bike gives 0. For Y at speed 1, the ease returns 7.1 + 7.9/2 =
		// 11.05. At speed 2 it returns the full 15.
		_cameraNewPosition = new Vector3(ease(_motorcycle._container.transform.position.x + Motorcycle.X_LIMIT, -CAMERA_X_LIMIT, CAMERA_X_LIMIT * 2, Motorcycle.X_LIMIT * 2), ease(_motorcycle._speed, CAMERA_MIN_POSITION.y, CAMERA_INIT_POSITION.y - CAMERA_MIN_POSITION.y, 2), ease(_motorcycle._speed, CAMERA_MIN_POSITION.z, CAMERA_INIT_POSITION.z - CAMERA_MIN_POSITION.z, 2));
		transform.position = new Vector3(_cameraNewPosition.x, _cameraNewPosition.y * 0.1f + _cameraPosition.y * 0.9f, _cameraNewPosition.z * 0.1f + _cameraPosition.z * 0.9f);
		_cameraPosition = transform.position;

		_cameraNewRotation.x = ease(_motorcycle._speed, CAMERA_MIN_ANGLE.x, CAMERA_INIT_ANGLE.x - CAMERA_MIN_ANGLE.x, 2);
		transform.eulerAngles = new Vector3(_cameraNewRotation.x * 0.1f + _cameraRotation.x * 0.9f, 0, 0);
		_cameraRotation = transform.eulerAngles;
	}
	
	void updateHealthPacks()
	{
		// The spawn timer resets whenever the interval passes, even if no pack is placed. A pack
		// appears only when the bike is below full health and the head slot is free.
		if(_lastHealthPackMotorcycleDistance + _motorcycle._healthPackAppearInterval < _motorcycle._coveredDistance)
		{
			_lastHealthPackMotorcycleDistance = _motorcycle._coveredDistance;
			if(_motorcycle.health < Motorcycle.INITIAL_HEALTH && !_healthPacksPool[0].gameObject.active)
			{
				PowerUp healthPack = _healthPacksPool[0];
				_healthPacksPool.RemoveAt(0);
				_healthPacksPool.Add(healthPack);
				healthPack.gameObject.SetActiveRecursively(true);
				healthPack.showWithAlpha();
				healthPack.lane = CustomTerrain.getRandomLane();
				healthPack._container.transform.position = new Vector3(healthPack._container.transform.position.x, healthPack._container.transform.position.y, PowerUp.HEALTH_PACK_CREATION_DISTANCE);
				// If an active coin already sits in the chosen lane, the pack moves to another
				// lane. Only the first matching coin is considered.
				for(int i = 0; i < _coinsPool.Count; i++)
				{
					if(_coinsPool[i].gameObject.active && _coinsPool[i].lane == healthPack.lane)
					{
						healthPack.lane = CustomTerrain.getOtherLane(_coinsPool[i].lane);
						break;
					}
				}
			}
		}
		
		for(int i = 0; i < _healthPacksPool.Count; i++) if(_healthPacksPool[i].gameObject.active)
		{
			// Packs behind the camera beyond the destroying distance return to the pool. The
			// others scroll according to the bike's speed.
			if(_healthPacksPool[i]._container.transform.position.z < -PowerUp.HEALTH_PACK_DESTROYING_DISTANCE) _healthPacksPool[i].gameObject.SetActiveRecursively(false);
			else _healthPacksPool[i].customUpdate(_motorcycle._speed);
		}
	}
	
	/// <summary>
	/// Each active coin and health pack is tested against every active enemy, then against every
	/// active environment object. An overlap with either starts a fade-out, and
	/// startShowingWithAlpha is still called for every active item after both checks.
	/// </summary>
	void updateObjectsAlpha()
	{
		for(int i = 0; i < _coinsPool.Count; i++) if(_coinsPool[i].gameObject.active)
		{
			for(int j = 0; j < _enemiesPool.Count; j++) if(_enemiesPool[j].gameObject.active)
			{
				if(IntersectionTest.testTwoObjects(_coinsPool[i]._colliders, _enemiesPool[j]._colliders))
				{
					_coinsPool[i].startHidingWithAlpha();
					break;
				}
			}
			for(int j = 0; j < _otherEnvironmentObjectsPool.Count; j++) if(_otherEnvironmentObjectsPool[j].gameObject.active)
			{
				if(IntersectionTest.testTwoObjects(_coinsPool[i]._colliders, _otherEnvironmentObjectsPool[j]._colliders))
				{
					_coinsPool[i].startHidingWithAlpha();
					break;
				}
			}
			_coinsPool[i].startShowingWithAlpha();
		}
		
		for(int i = 0; i < _healthPacksPool.Count; i++) if(_healthPacksPool[i].gameObject.active)
		{
			for(int j = 0; j < _enemiesPool.Count; j++) if(_enemiesPool[j].gameObject.active)
			{
				if(IntersectionTest.testTwoObjects(_healthPacksPool[i]._colliders, _enemiesPool[j]._colliders))
				{
					_healthPacksPool[i].startHidingWithAlpha();
					break;
				}
			}
			for(int j = 0; j < _otherEnvironmentObjectsPool.Count; j++) if(_otherEnvironmentObjectsPool[j].gameObject.active)
			{
				if(IntersectionTest.testTwoObjects(_healthPacksPool[i]._colliders, _otherEnvironmentObjectsPool[j]._colliders))
				{
					_healthPacksPool[i].startHidingWithAlpha();
					break;
				}
			}
			_healthPacksPool[i].startShowingWithAlpha();
		}
	}
	
	void updatePalms()
	{
		// A new palm is attempted only when the head of the queue is free. The distance marker
		// moves forward even if enablePalm's random chance fails.
		if(!_palmsPool[0].gameObject.active && _lastPalmMotorcycleDistance + Palm.APPEAR_INTERVAL < _motorcycle._coveredDistance)
		{
			_lastPalmMotorcycleDistance = _motorcycle._coveredDistance;
			enablePalm();
		}
		
		for(int i = 0; i < _palmsPool.Count; i++) if(_palmsPool[i].gameObject.active)
		{
			if(_palmsPool[i]._container.transform.position.z < -Palm.DESTROYING_DISTANCE) _palmsPool[i].gameObject.SetActiveRecursively(false);
			else _palmsPool[i].customUpdate(_deltaTime, _motorcycle._speed);
		}
	}
	
	/// <summary>
	/// certainZ = -1 means spawn at Palm.CREATION_DISTANCE. Any other value, including 0, is used
	/// directly as the z position.
	/// </summary>
	void enablePalm(float certainZ = -1)
	{
		if(Random.value < Palm.CREATION_CHANCE)
		{
			Palm palm = _palmsPool[0];
			_palmsPool.RemoveAt(0);
			_palmsPool.Add(palm);
			palm.gameObject.SetActiveRecursively(true);
			palm._container.transform.rotation = Quaternion.Euler(0, Random.value * 360, 0);
			if(certainZ == -1) palm._container.transform.position = new Vector3(palm._container.transform.position.x, palm._container.transform.position.y, Palm.CREATION_DISTANCE);
			else palm._container.transform.position = new Vector3(palm._container.transform.position.x, palm._container.transform.position.y, certainZ);
			// Palms alternate sides of the road, starting from the opposite of the last lane used.
			if(_lastPalmLane == Palm.LEFT_LANE) palm.lane = Palm.RIGHT_LANE;
			else palm.lane = Palm.LEFT_LANE;

			// A palm that overlaps any active environment object is hidden straight away. It has
			// already been rotated to the back of the queue, and its lane still counts as the last
			// one used.
			foreach(OtherEnvironmentObject oeo in _otherEnvironmentObjectsPool) if(oeo.gameObject.active)
			{
				if(IntersectionTest.testTwoObjects(palm.colliders, oeo.colliders))
				{
					palm.gameObject.SetActiveRecursively(false);
					break;
				}
			}
			
			_lastPalmLane = palm.lane;
		}
	}
	
	void updateCoins()
	{
		// The first branch starts a row once the row interval has passed and no row is in
		// progress. The coin is taken from the queue head whether or not it is still active, so
		// the oldest coin is reused.
		if(_lastCoinArrayMotorcycleDistance + PowerUp.COIN_ARRAY_APPEAR_INTERVAL < _motorcycle._coveredDistance && _creatingCoinCounter <= 0)
		{
			_lastCoinArrayMotorcycleDistance = _motorcycle._coveredDistance;
			if(Random.value < PowerUp.COIN_ARRAY_CREATION_CHANCE)
			{
				int lane = CustomTerrain.getRandomLane();
				PowerUp coin = _coinsPool[0];
				_coinsPool.RemoveAt(0);
				_coinsPool.Add(coin);
				coin.gameObject.SetActiveRecursively(true);
				coin.showWithAlpha();
				// The spawn z adds one frame of movement, speed × _deltaTime, to the creation
				// distance.
				coin._container.transform.position = new Vector3(0, 0, PowerUp.COIN_CREATION_DISTANCE + _motorcycle._speed * _deltaTime);
				coin.lane = lane;
				_lastCoinMotorcycleDistance = _motorcycle._coveredDistance;
				_lastCoinLane = lane;
				_creatingCoinCounter = 1;
			}
		}
		else if(_creatingCoinCounter > 0 && _creatingCoinCounter < PowerUp.COIN_MAX_IN_A_ROW)
		{
			if(_lastCoinMotorcycleDistance + PowerUp.COIN_APPEAR_INTERVAL < _motorcycle._coveredDistance)
			{
				PowerUp coin = _coinsPool[0];
				_coinsPool.RemoveAt(0);
				_coinsPool.Add(coin);
				coin.gameObject.SetActiveRecursively(true);
				coin.showWithAlpha();
				coin._container.transform.position = new Vector3(0, 0, PowerUp.COIN_CREATION_DISTANCE + _motorcycle._speed * _deltaTime);
				coin.lane = _lastCoinLane;
				_lastCoinMotorcycleDistance = _motorcycle._coveredDistance;
				_creatingCoinCounter++;
			}
		}
		else if(_creatingCoinCounter >= PowerUp.COIN_MAX_IN_A_ROW)
		{
			// Ending a row also restarts the row timer, so the next row waits a full
			// COIN_ARRAY_APPEAR_INTERVAL after the last coin.
			_creatingCoinCounter = 0;
			_lastCoinArrayMotorcycleDistance = _motorcycle._coveredDistance;
		}
		
		for(int i = 0; i < _coinsPool.Count; i++) if(_coinsPool[i].gameObject.active)
		{
			if(_coinsPool[i]._container.transform.position.z < -PowerUp.COIN_DESTROYING_DISTANCE) _coinsPool[i].gameObject.SetActiveRecursively(false);
			else _coinsPool[i].customUpdate(_motorcycle._speed);
		}
	}
	
	void updateOtherEnvironmentObjects()
	{
		// The else-if chain places at most one object kind per frame, in priority order bridge,
		// house, pit, broken car. A kind whose interval has passed but lost on priority stays
		// pending until a later frame.
		_createCurrentOEO = false;
		if(_lastOEOBridgeMotorcycleDistance + OtherEnvironmentObject.BRIDGE_APPEAR_INTERVAL < _motorcycle._coveredDistance)
		{
			_createCurrentOEO = true;
			// Random.Range with int arguments excludes the upper bound, so the +1 makes the index
			// range inclusive of both ends.
			_oeoIndex = Random.Range((int)OtherEnvironmentObject.BRIDGE_INDEXES.x, (int)OtherEnvironmentObject.BRIDGE_INDEXES.y + 1);
			_lastOEOBridgeMotorcycleDistance = _motorcycle._coveredDistance;
		}
		else if(_lastOEOHouseMotorcycleDistance + OtherEnvironmentObject.HOUSE_APPEAR_INTERVAL < _motorcycle._coveredDistance)
		{
			_createCurrentOEO = true;
			_oeoIndex = Random.Range((int)OtherEnvironmentObject.HOUSE_INDEXES.x, (int)OtherEnvironmentObject.HOUSE_INDEXES.y + 1);
			_lastOEOHouseMotorcycleDistance = _motorcycle._coveredDistance;
		}
		else if(_lastOEOPitMotorcycleDistance + OtherEnvironmentObject.PIT_APPEAR_INTERVAL < _motorcycle._coveredDistance)
		{
			_createCurrentOEO = true;
			_oeoIndex = Random.Range((int)OtherEnvironmentObject.PIT_INDEXES.x, (int)OtherEnvironmentObject.PIT_INDEXES.y + 1);
			_lastOEOPitMotorcycleDistance = _motorcycle._coveredDistance;
		}
		else if(_lastOEOBrokenCarMotorcycleDistance + OtherEnvironmentObject.BROKEN_CAR_APPEAR_INTERVAL < _motorcycle._coveredDistance)
		{
			_createCurrentOEO = true;
			_oeoIndex = Random.Range((int)OtherEnvironmentObject.BROKEN_CAR_INDEXES.x, (int)OtherEnvironmentObject.BROKEN_CAR_INDEXES.y + 1);
			_lastOEOBrokenCarMotorcycleDistance = _motorcycle._coveredDistance;
		}
		
		if(_createCurrentOEO)
		{
			float value = Random.value;
			if(!_otherEnvironmentObjectsPool[_oeoIndex].gameObject.active)
			{
				// The slot is used only if it is free and one shared random value falls below that
				// kind's chance. Snow houses use a fixed chance of 0.6.
				if((_otherEnvironmentObjectsPool[_oeoIndex]._isBridge && value < OtherEnvironmentObject.BRIDGE_CREATION_CHANCE)
			   || (CustomEnvironment._type == CustomEnvironment.ENV_TYPE_FIELD && _otherEnvironmentObjectsPool[_oeoIndex]._isHouse && value < OtherEnvironmentObject.HOUSE_CREATION_CHANCE_ENV_1)
			   || (CustomEnvironment._type == CustomEnvironment.ENV_TYPE_DESERT && _otherEnvironmentObjectsPool[_oeoIndex]._isHouse && value < OtherEnvironmentObject.HOUSE_CREATION_CHANCE_ENV_2)
			   || (CustomEnvironment._type == CustomEnvironment.ENV_TYPE_SNOW && _otherEnvironmentObjectsPool[_oeoIndex]._isHouse && value < 0.6f)
			   || (_otherEnvironmentObjectsPool[_oeoIndex]._isPit && value < OtherEnvironmentObject.PIT_CREATION_CHANCE)
			   || (_otherEnvironmentObjectsPool[_oeoIndex]._isBrokenCar && value < OtherEnvironmentObject.BROKEN_CAR_CREATION_CHANCE))
				{
					_tempOEO = _otherEnvironmentObjectsPool[_oeoIndex];
					if(Random.value < 0.5) _tempOEO.lane = OtherEnvironmentObject.LEFT_LANE;
					else _tempOEO.lane = OtherEnvironmentObject.RIGHT_LANE;
					
					if(_tempOEO._isPit) _tempOEO._container.transform.position = new Vector3(_tempOEO._container.transform.position.x, _tempOEO._container.transform.position.y, OtherEnvironmentObject.PIT_CREATION_DISTANCE);
					else _tempOEO._container.transform.position = new Vector3(_tempOEO._container.transform.position.x, _tempOEO._container.transform.position.y, OtherEnvironmentObject.CREATION_DISTANCE);
					if(_tempOEO._isBrokenCar) _tempOEO._container.transform.rotation = Quaternion.Euler(0, Random.Range(0f, 359f), 0);
					_tempOEO.gameObject.SetActiveRecursively(true);
				}
			}
		}

		for(int i = 0; i < _otherEnvironmentObjectsPool.Count; i++) if(_otherEnvironmentObjectsPool[i].gameObject.active)
		{
			// This compares z directly with DESTROYING_DISTANCE, without negating it as the other
			// pools do.
			if(_otherEnvironmentObjectsPool[i]._container.transform.position.z < OtherEnvironmentObject.DESTROYING_DISTANCE) _otherEnvironmentObjectsPool[i].gameObject.SetActiveRecursively(false);
			else _otherEnvironmentObjectsPool[i].customUpdate(_deltaTime, _motorcycle._speed);
			
			// The last placed object is hidden if it overlaps any other active one. Unity's
			// implicit bool conversion of _tempOEO is false while it is unset.
			if(_tempOEO && _otherEnvironmentObjectsPool[i] != _tempOEO && IntersectionTest.testTwoObjects(_tempOEO.colliders, _otherEnvironmentObjectsPool[i].colliders)) _tempOEO.gameObject.SetActiveRecursively(false);
		}
	}
	
	void updateEnemies()
	{
		// The row is picked by bike type and the column by difficulty. Example: a Honda at level 4
		// attempts a spawn every 40 units of covered distance.
		if(_lastEnemyMotorcycleDistance + _enemyAppearIntervals[Motorcycle._type][_difficultyLevel] < _motorcycle._coveredDistance)
		{
			_lastEnemyMotorcycleDistance = _motorcycle._coveredDistance;

			// A spawn needs a free head slot and passes 80% of the time. If it fails while the
			// head is free, nothing changes until the next interval.
			if(!_enemiesPool[0].gameObject.active && Random.value < 0.8f)
			{
				_tempEnemy = _enemiesPool[0];
				_enemiesPool.RemoveAt(0);
				_enemiesPool.Add(_tempEnemy);
				_tempEnemy.gameObject.SetActiveRecursively(true);
				
				_tempEnemy._container.transform.rotation = Quaternion.Euler(_tempEnemy._container.transform.eulerAngles.x, 0, _tempEnemy._container.transform.eulerAngles.z);
				
				_tempEnemy._container.transform.position = new Vector3(_tempEnemy._container.transform.position.x, _tempEnemy._container.transform.position.y, 65);
				// Each enemy uses a different lane from the previous enemy, and is placed at z =
				// 65 with its yaw reset.
				_tempEnemy.lane = CustomTerrain.getOtherLane(_lastEnemyLane);
				
				if(_tempEnemy._isCop) _tempEnemy.resetCopValues();
				
				// The two ends of PIT_INDEXES are the pool's pit slots. An enemy whose lane
				// matches an active pit is hidden right after spawning.
				if((_otherEnvironmentObjectsPool[(int)OtherEnvironmentObject.PIT_INDEXES.x].gameObject.active && _otherEnvironmentObjectsPool[(int)OtherEnvironmentObject.PIT_INDEXES.x].lane == _tempEnemy.lane) ||
					(_otherEnvironmentObjectsPool[(int)OtherEnvironmentObject.PIT_INDEXES.y].gameObject.active && _otherEnvironmentObjectsPool[(int)OtherEnvironmentObject.PIT_INDEXES.y].lane == _tempEnemy.lane))
				_tempEnemy.gameObject.SetActiveRecursively(false);
				else _tempEnemy.gameObject.SetActiveRecursively(true);

				_lastEnemyLane = _tempEnemy.lane;
				
				// After every 15 spawns, one per pool slot, the pool is shuffled again so the
				// order of enemy types varies.
				_enemySortCounter++;
				if(_enemySortCounter >= ENEMIES_POOL_LENGTH)
				{
					_enemySortCounter = 0;
					_enemiesPool.Sort(randomSort);
				}
			}
			else if(_enemiesPool[0].gameObject.active)
			{
				Enemy enemy = _enemiesPool[0];
				_enemiesPool.RemoveAt(0);
				_enemiesPool.Add(enemy);
			}
		}
		
		for(int i = 0; i < _enemiesPool.Count; i++) if(_enemiesPool[i].gameObject.active)
		{
			// An enemy is removed once it falls more than 10 units behind. A cop is also removed
			// once it gets more than 65 units ahead of the bike.
			if(_enemiesPool[i]._container.transform.position.z < -10 || (_enemiesPool[i]._isCop && _enemiesPool[i]._container.transform.position.z > _motorcycle._container.transform.position.z + 65)) _enemiesPool[i].gameObject.SetActiveRecursively(false);
			else _enemiesPool[i].customUpdate(_deltaTime, _motorcycle._speed, _enemiesPool, _otherEnvironmentObjectsPool);
			
			if(_tempEnemy && _enemiesPool[i] != _tempEnemy && IntersectionTest.testTwoObjects(_tempEnemy.colliders, _enemiesPool[i].colliders)) _tempEnemy.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Shows the achievement in the HUD and plays its clip at a volume scale of 1.5.
	/// </summary>
	public void activateAchievement(int achievement)
	{
		_gameplayUI._inGameHUD.activateAchievement(achievement);
		GetComponent<AudioSource>().PlayOneShot(_au_achievement, 1.5f);
	}
	
    public AudioClip _au_achievement;

	/// <summary>
	/// Quadratic ease-in-out from initialCameraCoordinatePosition up to that value plus
	/// cameraCoordinateToMaxDifference as speed goes from 0 to maxMotorcycleSpeed. Halfway it
	/// returns the start plus half the difference. Past the maximum speed the second branch turns
	/// back down: with a maximum of 2, speed 3 gives half the difference again.
	/// </summary>
	float ease(float currentMotorcycleSpeed, float initialCameraCoordinatePosition, float cameraCoordinateToMaxDifference, float maxMotorcycleSpeed)
	{
		if((currentMotorcycleSpeed /= (maxMotorcycleSpeed * 0.5f)) < 1) return cameraCoordinateToMaxDifference * 0.5f * currentMotorcycleSpeed * currentMotorcycleSpeed + initialCameraCoordinatePosition;
		return -cameraCoordinateToMaxDifference * 0.5f * ((--currentMotorcycleSpeed) * (currentMotorcycleSpeed - 2) - 1) + initialCameraCoordinatePosition;
	}

	/// <summary>
	/// Returns -1, 0 or 1 at random. List.Sort uses it to shuffle the enemy and palm pools.
	/// </summary>
	int randomSort(object a, object b)
	{
		return Random.Range(0, 3) - 1;
	}
}
