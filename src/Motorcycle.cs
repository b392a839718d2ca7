/*
 * Simulates the player's vehicle as one of nine kinds picked by the static _type, each with its
 * own speed, nitro, steering, roll and damage tuning. init must run first: it shows the matching
 * body, copies per-kind values into public fields and creates the dust emitters that offRoad,
 * isDead and the particle methods use. A caller then runs customUpdate each frame with a time
 * step. That call adds distance, turns zero health into death, filters tilt and runs the kind's
 * update, then the brake timer and otherUpdate. Once dead, frames instead wind speed down and
 * tumble the meshes.
 */
using System;
using UnityEngine;

public class Motorcycle : MonoBehaviour {
	/// <summary>
	/// Kind indices 0–8. customUpdate and init switch on them. init also uses the index for
	/// _motoBodies and, plus one, to build the mesh names, so index 0 looks for MotoBody1.
	/// </summary>
	public const int TOTAL_TYPES = 9;
	public const int TYPE_SCOOTER = 0;
	public const int TYPE_HARLEY = 1;
	public const int TYPE_HONDA = 2;
	public const int TYPE_WOOD1 = 3;
	public const int TYPE_MOPED = 4;
	public const int TYPE_QUADRO = 5;
	public const int TYPE_WOOD2 = 6;
	public const int TYPE_SNOW1 = 7;
	public const int TYPE_SNOW2 = 8;
	/// <summary>
	/// Speed the vehicle must exceed for a brake press to be accepted. It is also the lowest speed
	/// a brake can bring it down to in the update methods.
	/// </summary>
	private const float MIN_SPEED_TO_BREAK = 0.6f;
	/// <summary>
	/// Seconds of Time.time that must pass after a brake ends before braking is allowed again;
	/// updateBrakeTimer compares against it.
	/// </summary>
	private const int BRAKE_DELAY = 5;
	/// <summary>
	/// Health lost per unit of speed per unit of deltaTime while draining. At speed 1.0 and
	/// deltaTime 1, health drops by 0.1.
	/// </summary>
	private const float OFFROAD_HEALTH_VANISHER = 0.1f;
	public const float NO_NITRO_SCORE_MULTIPLIER = 0.2f;
	/// <summary>
	/// Halves both roll figures in the update methods. Its plus/minus value is also the range of
	/// the random off-road jitter, before the per-kind multiplier is applied.
	/// </summary>
	private const float Z_ROTATION_MULTIPLIER = 0.5f;
	/// <summary>
	/// Off the road, speed is trimmed by OFFROAD_SPEED_STEP × deltaTime only while it stays above
	/// this value. OFFROAD_SPEED_STEP also sets how fast speed falls after death.
	/// </summary>
	private const float MAX_SPEED_OFFROAD = 0.9f;
	private const float OFFROAD_SPEED_STEP = 0.02f;
	/// <summary>
	/// Each kind has the same sixteen tuning values. MAX_SPEED is the cruise target and MAX_NITRO
	/// the extra allowed on top. SPEED_STEP scales acceleration below cruise and, times 7, braking.
	/// NITRO_STEP is the rate nitro adds and its absence takes away. The ROTATION, TURN and
	/// STRAIGHTENING values bound and step yaw (Y) and roll (Z), and the rest feed init or the
	/// sideways slide.
	/// </summary>
	private const float WOOD1_MAX_SPEED = 0.85f;
	private const float WOOD1_SPEED_STEP = 0.004f;
	private const float WOOD1_MAX_NITRO = 0.2f;
	private const float WOOD1_NITRO_STEP	= 0.01f;
	private const float WOOD1_MAX_ROTATION_Y = 14.0f;
	private const float WOOD1_TURN_Y_STEP = 1.5f;
	private const float WOOD1_TURN_IDLE_Y_STRAIGHTENING = 1.5f;
	private const float WOOD1_MAX_ROTATION_Z = 35.0f;
	private const float WOOD1_TURN_Z_STEP = 2.5f;
	private const float WOOD1_TURN_IDLE_Z_STRAIGHTENING = 2.0f;
	private const float WOOD1_OFFROAD_TURN_MULTIPLIER	= 9.5f;
	private const float WOOD1_MASS = 250.0f;
	private const float WOOD1_HIT_RATIO	= 2.0f;
	private const float WOOD1_SCORE_MULTIPLIER	= 0.001f;
	private const float WOOD1_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	private const float WOOD1_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.019f;
	private const float WOOD2_MAX_SPEED = 0.70f;
	private const float WOOD2_SPEED_STEP = 0.003f;
	private const float WOOD2_MAX_NITRO = 0.2f;
	private const float WOOD2_NITRO_STEP	= 0.007f;
	private const float WOOD2_MAX_ROTATION_Y = 12.0f;
	private const float WOOD2_TURN_Y_STEP = 1.75f;
	private const float WOOD2_TURN_IDLE_Y_STRAIGHTENING = 1.75f;
	private const float WOOD2_MAX_ROTATION_Z = 40.0f;
	private const float WOOD2_TURN_Z_STEP = 3.0f;
	private const float WOOD2_TURN_IDLE_Z_STRAIGHTENING = 2.5f;
	private const float WOOD2_OFFROAD_TURN_MULTIPLIER	= 9.5f;
	private const float WOOD2_MASS = 225.0f;
	private const float WOOD2_HIT_RATIO	= 2.5f;
	private const float WOOD2_SCORE_MULTIPLIER	= 0.001f;
	private const float WOOD2_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	private const float WOOD2_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.019f;
	private const float MOPED_MAX_SPEED = 1.3f;
	private const float MOPED_SPEED_STEP = 0.0045f;
	private const float MOPED_MAX_NITRO = 0.3f;
	private const float MOPED_NITRO_STEP = 0.01f;
	private const float MOPED_MAX_ROTATION_Y = 16.5f;
	private const float MOPED_TURN_Y_STEP = 2.0f;
	private const float MOPED_TURN_IDLE_Y_STRAIGHTENING = 2.0f;
	private const float MOPED_MAX_ROTATION_Z = 40.0f;
	private const float MOPED_TURN_Z_STEP = 3.0f;
	private const float MOPED_TURN_IDLE_Z_STRAIGHTENING = 2.5f;
	private const float MOPED_OFFROAD_TURN_MULTIPLIER	= 9.0f;
	private const float MOPED_MASS = 300.0f;
	private const float MOPED_HIT_RATIO	= 1.5f;
	private const float MOPED_SCORE_MULTIPLIER	= 0.001f;
	private const float MOPED_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	private const float MOPED_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.019f;
	private const float QUADRO_MAX_SPEED = 1.1f;
	private const float QUADRO_SPEED_STEP = 0.0035f;
	private const float QUADRO_MAX_NITRO = 0.4f;
	private const float QUADRO_NITRO_STEP = 0.008f;
	private const float QUADRO_MAX_ROTATION_Y = 16.0f;
	private const float QUADRO_TURN_Y_STEP = 1.38f;
	private const float QUADRO_TURN_IDLE_Y_STRAIGHTENING = 1.0f;
	/// <summary>
	/// The quadro and both snow kinds cap roll at 1 degree, so after the clamp in their update
	/// methods they stay almost level whatever the tilt.
	/// </summary>
	private const float QUADRO_MAX_ROTATION_Z = 1.0f;
	private const float QUADRO_TURN_Z_STEP = 0.05f;
	private const float QUADRO_TURN_IDLE_Z_STRAIGHTENING = 2.0f;
	private const float QUADRO_OFFROAD_TURN_MULTIPLIER	= 7.0f;
	private const float QUADRO_MASS = 600.0f;
	private const float QUADRO_HIT_RATIO	= 0.4f;
	private const float QUADRO_SCORE_MULTIPLIER	= 0.001f;
	private const float QUADRO_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	private const float QUADRO_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.017f;
	private const float SNOW1_MAX_SPEED = 1.0f;
	private const float SNOW1_SPEED_STEP = 0.003f;
	private const float SNOW1_MAX_NITRO = 0.35f;
	private const float SNOW1_NITRO_STEP = 0.01f;
	private const float SNOW1_MAX_ROTATION_Y = 15.0f;
	private const float SNOW1_TURN_Y_STEP = 1.2f;
	private const float SNOW1_TURN_IDLE_Y_STRAIGHTENING = 0.8f;
	private const float SNOW1_MAX_ROTATION_Z = 1.0f;
	private const float SNOW1_TURN_Z_STEP = 0.05f;
	private const float SNOW1_TURN_IDLE_Z_STRAIGHTENING = 2.0f;
	private const float SNOW1_OFFROAD_TURN_MULTIPLIER	= 7.0f;
	private const float SNOW1_MASS = 625.0f;
	private const float SNOW1_HIT_RATIO	= 0.37f;
	private const float SNOW1_SCORE_MULTIPLIER	= 0.001f;
	private const float SNOW1_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	private const float SNOW1_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.017f;
	private const float SNOW2_MAX_SPEED = 1.25f;
	private const float SNOW2_SPEED_STEP = 0.004f;
	private const float SNOW2_MAX_NITRO = 0.35f;
	private const float SNOW2_NITRO_STEP = 0.012f;
	private const float SNOW2_MAX_ROTATION_Y = 20.0f;
	private const float SNOW2_TURN_Y_STEP = 1.45f;
	private const float SNOW2_TURN_IDLE_Y_STRAIGHTENING = 1.25f;
	private const float SNOW2_MAX_ROTATION_Z = 1.0f;
	private const float SNOW2_TURN_Z_STEP = 0.05f;
	private const float SNOW2_TURN_IDLE_Z_STRAIGHTENING = 2.0f;
	private const float SNOW2_OFFROAD_TURN_MULTIPLIER	= 7.0f;
	private const float SNOW2_MASS = 575.0f;
	private const float SNOW2_HIT_RATIO	= 0.5f;
	private const float SNOW2_SCORE_MULTIPLIER	= 0.001f;
	private const float SNOW2_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	private const float SNOW2_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.018f;
	private const float HONDA_MAX_SPEED = 1.5f;
	private const float HONDA_SPEED_STEP = 0.005f;
	private const float HONDA_MAX_NITRO = 0.5f;
	private const float HONDA_NITRO_STEP = 0.02f;
	private const float HONDA_MAX_ROTATION_Y = 20.0f;
	private const float HONDA_TURN_Y_STEP = 1.75f;
	private const float HONDA_TURN_IDLE_Y_STRAIGHTENING = 1.75f;
	private const float HONDA_MAX_ROTATION_Z = 40.0f;
	private const float HONDA_TURN_Z_STEP = 2.5f;
	private const float HONDA_TURN_IDLE_Z_STRAIGHTENING = 2.5f;
	private const float HONDA_OFFROAD_TURN_MULTIPLIER	= 8.0f;
	private const float HONDA_MASS = 450.0f;
	private const float HONDA_HIT_RATIO	= 0.9f;
	private const float HONDA_SCORE_MULTIPLIER	= 0.01f;
	private const float HONDA_HEALTH_PACK_APPEAR_INTERVAL = 400.0f;
	private const float HONDA_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.018f;
	private const float HARLEY_MAX_SPEED = 1.2f;
	private const float HARLEY_SPEED_STEP = 0.0025f;
	private const float HARLEY_MAX_NITRO = 0.4f;
	private const float HARLEY_NITRO_STEP = 0.015f;
	private const float HARLEY_MAX_ROTATION_Y = 20.0f;
	private const float HARLEY_TURN_Y_STEP = 0.87f;
	private const float HARLEY_TURN_IDLE_Y_STRAIGHTENING = 0.75f;
	private const float HARLEY_MAX_ROTATION_Z = 25.0f;
	private const float HARLEY_TURN_Z_STEP = 1.3f;
	private const float HARLEY_TURN_IDLE_Z_STRAIGHTENING = 1.3f;
	private const float HARLEY_OFFROAD_TURN_MULTIPLIER	= 7.0f;
	private const float HARLEY_MASS = 550.0f;
	private const float HARLEY_HIT_RATIO	= 0.5f;
	private const float HARLEY_SCORE_MULTIPLIER	= 0.005f;
	private const float HARLEY_HEALTH_PACK_APPEAR_INTERVAL = 600.0f;
	private const float HARLEY_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.015f;
	private const float SCOOTER_MAX_SPEED = 0.9f;
	private const float SCOOTER_SPEED_STEP = 0.004f;
	private const float SCOOTER_MAX_NITRO = 0.2f;
	private const float SCOOTER_NITRO_STEP = 0.01f;
	private const float SCOOTER_MAX_ROTATION_Y = 18.0f;
	private const float SCOOTER_TURN_Y_STEP = 1.25f;
	private const float SCOOTER_TURN_IDLE_Y_STRAIGHTENING = 1.25f;
	private const float SCOOTER_MAX_ROTATION_Z = 20.0f;
	private const float SCOOTER_TURN_Z_STEP = 1.0f;
	private const float SCOOTER_TURN_IDLE_Z_STRAIGHTENING = 1.5f;
	private const float SCOOTER_OFFROAD_TURN_MULTIPLIER	= 9.0f;
	private const float SCOOTER_MASS = 250.0f;
	private const float SCOOTER_HIT_RATIO	= 2.0f;
	private const float SCOOTER_SCORE_MULTIPLIER	= 0.001f;
	private const float SCOOTER_HEALTH_PACK_APPEAR_INTERVAL = 200.0f;
	private const float SCOOTER_TO_TRANSLATE_ROTAION_COEFFICIENT = 0.016f;
	/// <summary>
	/// _type is static, so every instance shares it, and it must be set before init. Changing it
	/// later without calling init again leaves the body, dust emitters and mesh references of the
	/// earlier kind in place, while customUpdate already runs the new kind's update.
	/// </summary>
	public static int _type = 0;
	/// <summary>
	/// Reference frame for the sideways slide and for the death-pose offsets passed to Translate.
	/// </summary>
	public Transform _gizmo;
	public GameObject _container;
	/// <summary>
	/// Indexed by _type, so it needs at least nine entries in TYPE order. nitroShow also expects
	/// each entry to have a child named "nitro" carrying a Nitro component.
	/// </summary>
	public GameObject[] _motoBodies;
	public GameObject _shadow;
	public ParticleSystem _dustParticlePrefab;
	/// <summary>
	/// One emitter for the scooter, Harley, Honda, moped and wood kinds, and two (left and right)
	/// for the quadro and snow kinds. Only init creates it.
	/// </summary>
	private ParticleSystem[] _dustParticles;
	/// <summary>
	/// Found by name in init; isDead and the dead branch of customUpdate pose and move them.
	/// </summary>
	private Transform _motoBodyMesh;
	private Transform _driverMesh;
	/// <summary>
	/// The single speed value the class shares. The update methods change it, distanceUpdate
	/// integrates it, the brake setter tests it, and the roll limits grow with it.
	/// </summary>
	public float _speed = 0.0f;
	/// <summary>
	/// Speed over the kind's unscaled MAX_SPEED. It exceeds 1 under nitro and scales the yaw steps.
	/// </summary>
	public float _speedToMaxSpeed = 0.0f;
	/// <summary>
	/// Yaw and roll in degrees, rebuilt into _container's rotation every live frame; otherUpdate
	/// zeroes both when x is clamped.
	/// </summary>
	public float _rotationY = 0.0f;
	public float _rotationZ = 0.0f;
	/// <summary>
	/// Per-frame roll step and roll limit, both proportional to speed and recomputed in every
	/// update method.
	/// </summary>
	public float _rotationZBasedOnSpeed = 0.0f;
	public float _maxRotationZBasedOnSpeed = 0.0f;
	/// <summary>
	/// Set from raw tilt each frame by inputUpdate. On non-iOS they pick which steering branch
	/// runs.
	/// </summary>
	private bool _turnLeft = false;
	private bool _turnRight = false;
	private bool _nitroEnabled = false;
	private bool _brake = false;
	/// <summary>
	/// Gates the brake setter. The update methods clear it as soon as they act on a brake, and
	/// updateBrakeTimer sets it again BRAKE_DELAY seconds after the brake ends. isDead clears it
	/// without a timer.
	/// </summary>
	private bool _brakeEnabled = true;
	private bool _brakeLock = false;
	/// <summary>
	/// Speed at the last accepted press; half of it is the braking floor. It keeps its value after
	/// the brake ends, so the off-road slowdown also compares against half of it.
	/// </summary>
	private float _speedWhenBrakeStarted = 0.0f;
	private float _maxSpeedBraked = 0.0f;
	/// <summary>
	/// Time.time when the braking pause began, and whether that pause is running; startBrakeTimer
	/// and updateBrakeTimer own both.
	/// </summary>
	private float _brakeStartedTime = 0.0f;
	private bool _brakeTimerStarted = false;
	/// <summary>
	/// Sum of _speed × deltaTime over every customUpdate call, dead or alive; init does not reset
	/// it.
	/// </summary>
	public float _coveredDistance = 0.0f;
	private bool _offRoad = false;
	/// <summary>
	/// Set by init from the kind's constants and exposed as public fields.
	/// </summary>
	public float _mass = 0.0f;
	public float _hitRatio = 0.0f;
	public float _scoreMultiplier = 0.0f;
	/// <summary>
	/// Kept within 0 to INITIAL_HEALTH by the health setter; customUpdate kills the vehicle when it
	/// reaches 0.
	/// </summary>
	private float _health = 100.0f;
	/// <summary>
	/// Defaults to 200 and init overwrites it per kind: 400 for the Honda, 600 for the Harley and
	/// 200 for the rest.
	/// </summary>
	public float _healthPackAppearInterval = 200.0f;
	private bool _isDead = false;
	/// <summary>
	/// Filtered tilt and the previous filter output it blends with. Once inputUpdate has run, it
	/// stays within ±0.4, since it only blends clamped samples.
	/// </summary>
	private float _deviceAcceleration = 0.0f;
	private float _oldInputAcceleration = 0.0f;
	/// <summary>
	/// When true, death also plays the hit clip at half volume.
	/// </summary>
	public bool _advancedHitPlay = false;
	public AudioClip _au_hitSound;
	public AudioClip _au_zanosSound;
	public AudioClip _au_revSound;
	public AudioClip _au_rev2Sound;
	public AudioClip _au_coinSound;
	public AudioClip _au_healthSound;
	/// <summary>
	/// Upper bound of health and the value init restores. It is static and writable, so changing it
	/// affects every instance and the clamp.
	/// </summary>
	public static float INITIAL_HEALTH	= 100.0f;
	public static Vector3 INITIAL_POSITION	= new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// Sideways limit on _container's x, enforced by otherUpdate.
	/// </summary>
	public static float X_LIMIT = 8.0f;
	/// <summary>
	/// Only a change of state has side effects. Turning on plays one of the two rev clips with even
	/// odds and shows the nitro effect. Turning off plays _au_zanosSound and hides the effect.
	/// Writing the current value again plays nothing.
	/// </summary>
	public bool nitroEnabled {
		get {
			return _nitroEnabled;
		}
		set {
			if (value == true && _nitroEnabled != true) {
				if (UnityEngine.Random.value < 0.5f) {
					GetComponent<AudioSource>().PlayOneShot(_au_revSound);
				} else {
					GetComponent<AudioSource>().PlayOneShot(_au_rev2Sound);
				}
				
				nitroShow(true);
			} else if (value == false && _nitroEnabled == true) {
				GetComponent<AudioSource>().PlayOneShot(_au_zanosSound);
				nitroShow(false);
			}
			// The field is stored last, because both branches above compare against the old value.
			_nitroEnabled = value;
		}
	}
	public bool brake {
			get {
				return _brake;
			}
			set {
				// While braking is disabled or speed is at or below 0.6, every write is dropped,
				// including writes of false. _brake can then only be cleared by the update methods
				// or isDead writing the field directly.
				if (_brakeEnabled == true && _speed > MIN_SPEED_TO_BREAK) {
					// _speedWhenBrakeStarted is set here when a brake starts, so it holds the speed
					// at which this brake was pressed. The braking floor of half this value
					// follows from it.
					if (value == true && _brake != true) {
						_speedWhenBrakeStarted	= _speed;
					}

					// The clip plays only on the press that starts a brake, not on repeated true
					// writes.
					if (value == true) {
						if (_brake != true) {
							GetComponent<AudioSource>().PlayOneShot(_au_zanosSound);
						}	
					}
					// An accepted false write clears the brake early; otherwise the update methods
					// clear it when the floor is reached.
					_brake = value;
				}
			}
		}

	/// <summary>
	/// Tells callers whether a brake press would be accepted right now, using the same test as the
	/// setter. It has no setter, so only this class changes _brakeEnabled.
	/// </summary>
	public bool brakeEnabled {
			get {
			return _brakeEnabled && _speed > MIN_SPEED_TO_BREAK;
			}
	}
	/// <summary>
	/// otherUpdate writes it every frame from _container's x after the kind's update has run, so
	/// the update methods always see the previous frame's value.
	/// </summary>
	public bool offRoad {
		get {
			return _offRoad;
		}
		set {
			_offRoad	= value;
			// Dust is toggled only in the field environment, and only when the first emitter's state
			// differs; that emitter's state stands in for all of them. This needs init to have run
			// first, because _dustParticles is created there.
			if (CustomEnvironment._type == CustomEnvironment.ENV_TYPE_FIELD && _dustParticles[0].gameObject.active != value) {
				for (int i = 0; i < _dustParticles.Length; i++) {
					_dustParticles[i].gameObject.SetActiveRecursively(value);
				}
			}
		}
	}
	/// <summary>
	/// Clamps every write: with the default INITIAL_HEALTH, -5 stores 0 and 130 stores 100. The
	/// off-road drain therefore never takes health below zero.
	/// </summary>
	public float health {
		get {
			return _health;
		}
		set {
			if (value <= 0.0f) {
				_health	= 0.0f;
			} else if (value >= INITIAL_HEALTH) {
				_health	= INITIAL_HEALTH;
			} else {
				_health	= value;
			}
		}
	}
	/// <summary>
	/// Only a write of true does more than store the flag: it applies the crash pose. A later false
	/// does not undo the pose, the sounds or the hidden shadow. customUpdate checks the flag before
	/// setting it, so the pose is applied once per death.
	/// </summary>
	public bool isDead	{
		get {
			return _isDead;
		}
		set {
			_isDead = value;
			if (value) {
				for (int i = 0; i < _dustParticles.Length; i++) {
					_dustParticles[i].gameObject.SetActiveRecursively(false);
				}
			
				// These fields are written directly, bypassing the nitro and brake setters, so no
				// rev or _au_zanosSound clip and no nitroShow call come from this step. The dead
				// branch of customUpdate hides nitro instead.
				_nitroEnabled = false;
				_brakeEnabled = false;
				_brake = false;

				// The container's yaw and roll are reset first, so the world rotations set below
				// do not carry the last steering angle.
				_container.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
				// Three pose groups. The scooter, Honda, moped and both wood bodies get Euler (0,
				// 180, 90). The quadro and snow bodies get (90, 0, 0) and are raised 0.75 along
				// _gizmo's y. The Harley body is aligned to world axes.
				if (_type == TYPE_SCOOTER || _type == TYPE_HONDA || _type == TYPE_MOPED || _type == TYPE_WOOD1 || _type == TYPE_WOOD2) {
					_motoBodyMesh.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 90.0f);
				} else if (_type == TYPE_QUADRO || _type == TYPE_SNOW1 || _type == TYPE_SNOW2) {
					_motoBodyMesh.transform.rotation = Quaternion.Euler(90.0f, 0.0f, 0.0f);
					_motoBodyMesh.transform.Translate(0.0f, 0.75f, 0.0f, _gizmo);
				} else if (_type == TYPE_HARLEY) {
					_motoBodyMesh.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
				}
				_driverMesh.transform.rotation = Quaternion.Euler(0.0f, 90.0f, 180.0f);

				// Lifts the container 0.25 and pushes the driver 0.5 along _gizmo's axes, then
				// hides the shadow.
				_container.transform.Translate(0.0f, 0.25f, 0.0f, _gizmo);
				_driverMesh.transform.Translate(0.0f, 0.0f, 0.5f, _gizmo);
				_shadow.SetActiveRecursively(false);
				// Stop ends the AudioSource's current clip before the one-shot crash clips are
				// played.
				GetComponent<AudioSource>().Stop();
				if (_advancedHitPlay) {
					GetComponent<AudioSource>().PlayOneShot(_au_hitSound, 0.5f);
				}
				GetComponent<AudioSource>().PlayOneShot(_au_zanosSound);
			}
		}
	}
	/// <summary>
	/// Prepares the vehicle for the current _type and must run before customUpdate, offRoad,
	/// isDead, pauseParticles or resumeParticles, which all use what it creates. It restores full
	/// health and re-enables braking. It does not reset speed, angles, distance or the dead flag.
	/// </summary>
	public void init() {
		if (!GameLogic._iOS) {
			_deviceAcceleration	= 1.0f;
		}
		// Every body is hidden first and only the selected one shown, so a repeated init with a
		// new _type swaps the visible model.
		for (int i = 0; i < _motoBodies.Length; i++) {
			_motoBodies[i].SetActiveRecursively(false);
		}
		_motoBodies[_type].SetActiveRecursively(true);
		// Each case copies the kind's mass, hit ratio, score multiplier and health-pack interval
		// into the public fields, then builds its dust emitters parented to _container.
		switch (_type) {
			case TYPE_SCOOTER:
				_mass = SCOOTER_MASS;
				_hitRatio = SCOOTER_HIT_RATIO;
				_scoreMultiplier	= SCOOTER_SCORE_MULTIPLIER;
				_healthPackAppearInterval = SCOOTER_HEALTH_PACK_APPEAR_INTERVAL;
				_dustParticles	= new ParticleSystem[] {Instantiate(_dustParticlePrefab)};
				_dustParticles[0].transform.parent	= _container.transform;
			break;
			case TYPE_HARLEY:
				_mass = HARLEY_MASS;
				_hitRatio = HARLEY_HIT_RATIO;
				_scoreMultiplier	= HARLEY_SCORE_MULTIPLIER;
				_healthPackAppearInterval = HARLEY_HEALTH_PACK_APPEAR_INTERVAL;
				_dustParticles	= new ParticleSystem[] {Instantiate(_dustParticlePrefab)};
				_dustParticles[0].transform.parent	= _container.transform;
			break;
			case TYPE_HONDA:
				_mass = HONDA_MASS;
				_hitRatio = HONDA_HIT_RATIO;
				_scoreMultiplier	= HONDA_SCORE_MULTIPLIER;
				_healthPackAppearInterval = HONDA_HEALTH_PACK_APPEAR_INTERVAL;
				_dustParticles	= new ParticleSystem[] {Instantiate(_dustParticlePrefab)};
				_dustParticles[0].transform.parent	= _container.transform;
			break;
			case TYPE_MOPED:
				_mass = MOPED_MASS;
				_hitRatio = MOPED_HIT_RATIO;
				_scoreMultiplier	= MOPED_SCORE_MULTIPLIER;
				_healthPackAppearInterval = MOPED_HEALTH_PACK_APPEAR_INTERVAL;
				_dustParticles	= new ParticleSystem[] {Instantiate(_dustParticlePrefab)};
				_dustParticles[0].transform.parent	= _container.transform;
			break;
			case TYPE_WOOD1:
				_mass = WOOD1_MASS;
				_hitRatio = WOOD1_HIT_RATIO;
				_scoreMultiplier	= WOOD1_SCORE_MULTIPLIER;
				_healthPackAppearInterval = WOOD1_HEALTH_PACK_APPEAR_INTERVAL;
				_dustParticles	= new ParticleSystem[] {Instantiate(_dustParticlePrefab)};
				_dustParticles[0].transform.parent	= _container.transform;
				break;
			case TYPE_WOOD2:
				_mass = WOOD2_MASS;
				_hitRatio = WOOD2_HIT_RATIO;
				_scoreMultiplier	= WOOD2_SCORE_MULTIPLIER;
				_healthPackAppearInterval = WOOD2_HEALTH_PACK_APPEAR_INTERVAL;
				_dustParticles	= new ParticleSystem[] {Instantiate(_dustParticlePrefab)};
				_dustParticles[0].transform.parent	= _container.transform;
				break;
			case TYPE_QUADRO:
				_mass = QUADRO_MASS;
				_hitRatio = QUADRO_HIT_RATIO;
				_scoreMultiplier	= QUADRO_SCORE_MULTIPLIER;
				_healthPackAppearInterval = QUADRO_HEALTH_PACK_APPEAR_INTERVAL;
				// The quadro and snow kinds narrow the shadow and get two emitters, placed at
				// local x −0.3 and +0.3 while keeping the prefab's y and z.
				_shadow.transform.localScale	= new Vector3(0.18f, 1.0f, 0.311f);
				_dustParticles	= new ParticleSystem[] {Instantiate(_dustParticlePrefab), Instantiate(_dustParticlePrefab)};
				_dustParticles[0].transform.parent	= _container.transform;
				_dustParticles[0].transform.localPosition	= new Vector3(-0.3f, _dustParticles[0].transform.localPosition.y, _dustParticles[0].transform.localPosition.z);
					_dustParticles[1].transform.parent	= _container.transform;
					_dustParticles[1].transform.localPosition	= new Vector3(0.3f, _dustParticles[1].transform.localPosition.y, _dustParticles[1].transform.localPosition.z);
			break;
			case TYPE_SNOW1:
				_mass = SNOW1_MASS;
				_hitRatio = SNOW1_HIT_RATIO;
				_scoreMultiplier	= SNOW1_SCORE_MULTIPLIER;
				_healthPackAppearInterval = SNOW1_HEALTH_PACK_APPEAR_INTERVAL;
				_shadow.transform.localScale	= new Vector3(0.18f, 1.0f, 0.311f);
				_dustParticles	= new ParticleSystem[] {Instantiate(_dustParticlePrefab), Instantiate(_dustParticlePrefab)};
				_dustParticles[0].transform.parent	= _container.transform;
				_dustParticles[0].transform.localPosition	= new Vector3(-0.3f, _dustParticles[0].transform.localPosition.y, _dustParticles[0].transform.localPosition.z);
					_dustParticles[1].transform.parent	= _container.transform;
					_dustParticles[1].transform.localPosition	= new Vector3(0.3f, _dustParticles[1].transform.localPosition.y, _dustParticles[1].transform.localPosition.z);
			break;
			case TYPE_SNOW2:
				_mass = SNOW2_MASS;
				_hitRatio = SNOW2_HIT_RATIO;
				_scoreMultiplier	= SNOW2_SCORE_MULTIPLIER;
				_healthPackAppearInterval = SNOW2_HEALTH_PACK_APPEAR_INTERVAL;
				_shadow.transform.localScale	= new Vector3(0.18f, 1.0f, 0.311f);
				_dustParticles	= new ParticleSystem[] {Instantiate(_dustParticlePrefab), Instantiate(_dustParticlePrefab)};
				_dustParticles[0].transform.parent	= _container.transform;
				_dustParticles[0].transform.localPosition	= new Vector3(-0.3f, _dustParticles[0].transform.localPosition.y, _dustParticles[0].transform.localPosition.z);
					_dustParticles[1].transform.parent	= _container.transform;
					_dustParticles[1].transform.localPosition	= new Vector3(0.3f, _dustParticles[1].transform.localPosition.y, _dustParticles[1].transform.localPosition.z);
			break;
		default:
			break;
		}
		// Goes through the setter, so the stored value is clamped to INITIAL_HEALTH.
		health = INITIAL_HEALTH;

		_brakeEnabled = true;

		// Dust colour follows the environment; any other environment keeps the prefab's colour.
		for (int i = 0; i < _dustParticles.Length; i++) {
			switch (CustomEnvironment._type) {
			case CustomEnvironment.ENV_TYPE_FIELD:
				_dustParticles[i].startColor	= new Color(0.0f, 0.1f, 0.0f, 1.0f);
				break;
			case CustomEnvironment.ENV_TYPE_DESERT:
				_dustParticles[i].startColor	= new Color(0.9f, 0.75f, 0.7f, 1.0f);
				break;
			case CustomEnvironment.ENV_TYPE_SNOW:
				_dustParticles[i].startColor	= new Color(0.9f, 0.9f, 0.9f, 1.0f);
				break;
			}
		}
		// Meshes are found by name with one added to the kind index, so for the Harley (1) the
		// paths are MotoBody2/moto2 and MotoBody2/chuvak_2. If the MotoBody child is absent,
		// FindChild returns null and the following .transform access throws.
		_motoBodyMesh	= _container.transform.FindChild("MotoBody"+(_type + 1)).transform.FindChild("moto"+(_type + 1));
		_driverMesh = _container.transform.FindChild("MotoBody"+(_type + 1)).transform.FindChild("chuvak_" + (_type + 1));
	}
	/// <summary>
	/// Looks up the "nitro" child of the current kind's body on every call and forwards visibility
	/// to its Nitro component.
	/// </summary>
	private void nitroShow(bool _vis) {			
		_motoBodies[_type].transform.Find("nitro").GetComponent<Nitro>().setVisible(_vis);
	}
	/// <summary>
	/// Per-frame entry point; deltaTime scales every speed, angle and health change. Distance is
	/// added from the previous frame's speed before anything changes it. Death is checked before
	/// steering, so a vehicle drained to zero in the last frame never steers again.
	/// </summary>
	public void customUpdate (float deltaTime) {
		distanceUpdate(deltaTime);
		// Setting isDead through its property applies the crash pose. The extra !isDead test keeps
		// that to once per death.
		if (health <= 0.0f && !isDead) {
			isDead = true;
		}

		if (!_isDead) {
			inputUpdate();
			// Dispatches on the static _type. A value outside 0–8 runs no update method but still
			// runs the timer and otherUpdate.
			switch (_type) {
				case TYPE_SCOOTER:
					scooterUpdate(deltaTime);
				break;
				case TYPE_HARLEY:
					harleyUpdate(deltaTime);
				break;
				case TYPE_HONDA:
					hondaUpdate(deltaTime);
				break;
				case TYPE_MOPED:
					mopedUpdate(deltaTime);
				break;
				case TYPE_QUADRO:
					quadroUpdate(deltaTime);
				break;
				case TYPE_SNOW1:
					snow1Update(deltaTime);
				break;
				case TYPE_SNOW2:
					snow2Update(deltaTime);
				break;
				case TYPE_WOOD1:
					wood1Update(deltaTime);
				break;
				case TYPE_WOOD2:
					wood2Update(deltaTime);
					break;
			}

			updateBrakeTimer();
			otherUpdate();
		} else {
			// Dead branch. Nitro is hidden each frame and speed falls by OFFROAD_SPEED_STEP ×
			// deltaTime. The body spins about one axis per kind group at speed × 20, while the
			// driver slides back 0.15 per unit time in _container's frame and rolls at speed × 40.
			// From speed 0.9 with deltaTime 1, the tumble lasts about 45 frames.
			nitroShow(false);
			if (_speed > 0.0f) {
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
				if (_type == TYPE_SCOOTER || _type == TYPE_HONDA || _type == TYPE_MOPED || _type == TYPE_WOOD1 || _type == TYPE_WOOD2) {
					_motoBodyMesh.transform.Rotate(_speed * 20.0f * deltaTime, 0.0f, 0.0f);
				} else if (_type == TYPE_QUADRO || _type == TYPE_SNOW1 || _type == TYPE_SNOW2) {
					_motoBodyMesh.transform.Rotate(0.0f, 0.0f, -_speed * 20.0f * deltaTime);
				} else if (_type == TYPE_HARLEY) {
					_motoBodyMesh.transform.Rotate(0.0f, _speed * 20.0f * deltaTime, 0.0f);
				}
				_driverMesh.transform.Translate(0.0f, 0.0f, -0.15f * deltaTime, _container.transform);
				_driverMesh.transform.Rotate(0.0f, 0.0f, -_speed * 40.0f * deltaTime);
			} else {
				// Once speed reaches or passes zero it is pinned at zero, which ends the tumble.
				_speed	= 0.0f;
			}
		}
	}
	/// <summary>
	/// Integrates speed over time. It runs before the update methods, so each frame adds the speed
	/// reached in the previous frame.
	/// </summary>
	private void distanceUpdate(float deltaTime) {
		_coveredDistance += _speed * deltaTime;
	}
	private void inputUpdate() {
		// Tilt is low-pass filtered: new = clamp(x, -0.4, 0.4) * 0.2 + previous * 0.8, so a sudden
		// tilt eases in. Holding 0.4 from rest gives 0.08, 0.144, 0.195, … and approaches 0.4.
		_deviceAcceleration	= Mathf.Clamp(Input.acceleration.x, -0.4f, 0.4f) * 0.2f + _oldInputAcceleration * 0.8f;
		_oldInputAcceleration	= _deviceAcceleration;
		// The turn flags use the raw tilt with a ±0.001 dead zone, not the filtered value. They
		// switch at once while the steering amount still eases in, and a tilt inside the dead zone
		// counts as no turn and starts straightening.
		_turnRight	= Input.acceleration.x > 0.001f;
		_turnLeft	= Input.acceleration.x < -0.001f;
	}
	/// <summary>
	/// Advances one wood2 frame; every kind's update method follows these steps with its own
	/// constants. Speed comes first, with k from CustomEnvironment.getMotoCoefficient: above the
	/// nitro cap it is pinned to the cap. Between k × max and the cap, nitro pushes it up and its
	/// absence pulls it down. Below k × max it accelerates in proportion to the gap to max. Yaw and
	/// roll from tilt follow, then the rotation and sideways slide, the off-road penalties and the
	/// shadow's yaw.
	/// </summary>
	private void wood2Update(float deltaTime) {
		if (!brake) {
			// The cap is (0.70 + 0.2) × k, which is 0.9 at k = 1. Without nitro the pinned speed
			// is lowered by one NITRO_STEP, so it drifts back toward 0.70.
			if (_speed > (WOOD2_MAX_SPEED + WOOD2_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed = (WOOD2_MAX_SPEED + WOOD2_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled) {
					_speed -= WOOD2_NITRO_STEP * deltaTime;
				}
			} else if (_speed >= WOOD2_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				if (_nitroEnabled) {
					_speed += WOOD2_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				} else {
					_speed -= WOOD2_NITRO_STEP * deltaTime;
				}
			} else if (_speed < WOOD2_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				// Acceleration shrinks as speed nears the unscaled max. At k = 1 and speed 0.35
				// the gain is 0.003 × 0.5 = 0.0015 per unit of deltaTime, falling to zero at 0.70.
				// Nitro adds NITRO_STEP × k on top, which lets speed climb past the max.
				_speed += WOOD2_SPEED_STEP * ((WOOD2_MAX_SPEED - _speed) / WOOD2_MAX_SPEED) * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				if (_nitroEnabled) {
					_speed += WOOD2_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		} else if (brake) {
			_brakeEnabled = false;
			if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f < _speed && MIN_SPEED_TO_BREAK < _speed) {
				_speed -= WOOD2_SPEED_STEP * 7.0f * deltaTime;
			} else if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f >= _speed) {
				_speed = _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f;
				_brake = false;
				startBrakeTimer();
			} else if (MIN_SPEED_TO_BREAK >= _speed) {
				_speed = MIN_SPEED_TO_BREAK;
				_brake = false;
				startBrakeTimer();
			}
		}
		// The ratio uses the unscaled max, so at wood2's 0.9 cap it is about 1.29 and the yaw
		// steps grow with it.
		_speedToMaxSpeed = _speed / WOOD2_MAX_SPEED;
		
		// On iOS, yaw follows the filtered tilt directly as tilt × ratio × 0.5 × 5 ×
		// MAX_ROTATION_Y. The clamped full tilt of 0.4 at ratio 1 gives exactly 12 degrees, the
		// wood2 limit, and nitro ratios above 1 go past it.
		if (GameLogic._iOS) {
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * Z_ROTATION_MULTIPLIER * 5.0f * WOOD2_MAX_ROTATION_Y ;
		} else {
			// Elsewhere yaw is stepped. While a side is tilted and yaw has not reached that side's
			// limit, it moves by TURN_Y_STEP × ratio × deltaTime × filtered tilt. The limit check
			// comes before the step, so yaw can end one step past it.
			if (_turnLeft && _rotationY > -WOOD2_MAX_ROTATION_Y) {
				_rotationY -= WOOD2_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (_turnRight && _rotationY < WOOD2_MAX_ROTATION_Y) {
				_rotationY += WOOD2_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationY < -WOOD2_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY += WOOD2_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else if (_rotationY > WOOD2_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY -= WOOD2_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else {
					_rotationY = 0.0f;
				}
			}
		}
		// Roll step and roll limit grow with speed: at 0.7 they are 3 × 0.7 × 0.5 = 1.05 and 40 ×
		// 0.7 × 0.5 = 14 degrees.
		_rotationZBasedOnSpeed	= WOOD2_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = WOOD2_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;

		// On iOS, roll is set outright to −tilt × 2.5 × limit, so full tilt 0.4 gives exactly the
		// speed-based limit, opposite in sign to the yaw.
		if (GameLogic._iOS) {
			_rotationZ = -_deviceAcceleration * 2.5f * _maxRotationZBasedOnSpeed;
		} else {
			// Stepped roll moves twice as fast while it is still on the other side of zero, so
			// coming back through level is quicker than leaning further. The limit test again
			// comes before the step.
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed) {
				if (_rotationZ > 0.0f) {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f; 
				}
			} else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed) {
				if (_rotationZ < 0.0f) {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			} else if (!_turnRight && !_turnLeft) {
				// Without tilt, roll returns by TURN_IDLE_Z_STRAIGHTENING per unit of deltaTime,
				// not scaled by speed, and snaps to 0 within ±2.5.
				if (_rotationZ < -WOOD2_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ += WOOD2_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else if (_rotationZ > WOOD2_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ -= WOOD2_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else {
					_rotationZ = 0.0f;
				}
			}
		}
		// This fixed per-kind clamp applies after both input paths.
		if (_rotationZ > WOOD2_MAX_ROTATION_Z) {
			_rotationZ = WOOD2_MAX_ROTATION_Z;
		} else if (_rotationZ < -WOOD2_MAX_ROTATION_Z) {
			_rotationZ = -WOOD2_MAX_ROTATION_Z;
		}
		
		// The container's world rotation is rebuilt from the two angles each frame. It then slides
		// along _gizmo's x by yaw × 0.019 × deltaTime, so yaw 12 moves it 0.228 per unit of
		// deltaTime. This slide is what changes the x that otherUpdate tests.
		_container.transform.rotation = Quaternion.Euler(0.0f, _rotationY, _rotationZ);
		_container.transform.Translate(_rotationY * WOOD2_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);

		// Off the road, health drops by 0.1 × speed × deltaTime and yaw and roll get random nudges
		// of up to ±0.5 × 9.5 = ±4.75 per unit of deltaTime. Speed above 0.9 is trimmed only while
		// it also exceeds half the last brake-press speed. The nudges come after the rotation was
		// applied, so they show in the next frame's rotation.
		if (offRoad) {
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			_rotationY += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * WOOD2_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * WOOD2_OFFROAD_TURN_MULTIPLIER * deltaTime;
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f) {
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}

		// The shadow copies only the yaw, including this frame's off-road nudge, so it never
		// rolls.
		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}

	/// <summary>
	/// Same steps as wood2Update with wood1 constants: cap (0.85 + 0.2) × k, braking 0.028 per unit
	/// of deltaTime, yaw limit 14, roll limit 35, slide 0.019 × yaw and off-road nudges of up to
	/// ±4.75.
	/// </summary>
	private void wood1Update(float deltaTime) {
		if (!brake) {
			if (_speed > (WOOD1_MAX_SPEED + WOOD1_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed = (WOOD1_MAX_SPEED + WOOD1_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled) {
					_speed -= WOOD1_NITRO_STEP * deltaTime;
				}
			} else if (_speed >= WOOD1_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				if (_nitroEnabled) {
					_speed += WOOD1_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				} else {
					_speed -= WOOD1_NITRO_STEP * deltaTime;
				}
			} else if (_speed < WOOD1_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				// At k = 1 and speed 0.425 the gain is 0.004 × 0.5 = 0.002 per unit of deltaTime,
				// falling to zero at 0.85.
				_speed += WOOD1_SPEED_STEP * ((WOOD1_MAX_SPEED - _speed) / WOOD1_MAX_SPEED) * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				if (_nitroEnabled) {
					_speed += WOOD1_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		} else if (brake) {
			_brakeEnabled = false;
			if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f < _speed && MIN_SPEED_TO_BREAK < _speed) {
				_speed -= WOOD1_SPEED_STEP * 7.0f * deltaTime;
			} else if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f >= _speed) {
				_speed = _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f;
				_brake = false;
				startBrakeTimer();
			} else if (MIN_SPEED_TO_BREAK >= _speed) {
				_speed = MIN_SPEED_TO_BREAK;
				_brake = false;
				startBrakeTimer();
			}
		}
		// At the 1.05 cap the ratio is about 1.24, so iOS full tilt gives 0.4 × 1.24 × 2.5 × 14 ≈
		// 17.3 degrees of yaw.
		_speedToMaxSpeed = _speed / WOOD1_MAX_SPEED;
		
		if (GameLogic._iOS) {
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * Z_ROTATION_MULTIPLIER * 5.0f * WOOD1_MAX_ROTATION_Y ;
		} else {
			if (_turnLeft && _rotationY > -WOOD1_MAX_ROTATION_Y) {
				_rotationY -= WOOD1_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (_turnRight && _rotationY < WOOD1_MAX_ROTATION_Y) {
				_rotationY += WOOD1_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationY < -WOOD1_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY += WOOD1_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else if (_rotationY > WOOD1_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY -= WOOD1_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else {
					_rotationY = 0.0f;
				}
			}
		}
		// At speed 0.85 the roll step is 2.5 × 0.85 × 0.5 ≈ 1.06 and the limit 35 × 0.425 ≈ 14.9
		// degrees.
		_rotationZBasedOnSpeed	= WOOD1_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = WOOD1_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;

		if (GameLogic._iOS) {
			_rotationZ = -_deviceAcceleration * 2.5f * _maxRotationZBasedOnSpeed;
		} else {
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed) {
				if (_rotationZ > 0.0f) {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f; 
				}
			} else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed) {
				if (_rotationZ < 0.0f) {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationZ < -WOOD1_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ += WOOD1_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else if (_rotationZ > WOOD1_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ -= WOOD1_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else {
					_rotationZ = 0.0f;
				}
			}
		}
		if (_rotationZ > WOOD1_MAX_ROTATION_Z) {
			_rotationZ = WOOD1_MAX_ROTATION_Z;
		} else if (_rotationZ < -WOOD1_MAX_ROTATION_Z) {
			_rotationZ = -WOOD1_MAX_ROTATION_Z;
		}
		
		_container.transform.rotation = Quaternion.Euler(0.0f, _rotationY, _rotationZ);
		_container.transform.Translate(_rotationY * WOOD1_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);

		if (offRoad) {
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			_rotationY += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * WOOD1_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * WOOD1_OFFROAD_TURN_MULTIPLIER * deltaTime;
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f) {
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}

		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	/// <summary>
	/// Same steps as wood2Update with moped constants: cap (1.3 + 0.3) × k, braking 0.0315 per unit
	/// of deltaTime, yaw limit 16.5, roll limit 40, slide 0.019 × yaw and off-road nudges of up to
	/// ±4.5.
	/// </summary>
	private void mopedUpdate(float deltaTime) {
		if (!brake) {
			if (_speed > (MOPED_MAX_SPEED + MOPED_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed = (MOPED_MAX_SPEED + MOPED_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled) {
					_speed -= MOPED_NITRO_STEP * deltaTime;
				}
			} else if (_speed >= MOPED_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				if (_nitroEnabled) {
					_speed += MOPED_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				} else {
					_speed -= MOPED_NITRO_STEP * deltaTime;
				}
			} else if (_speed < MOPED_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed += MOPED_SPEED_STEP * ((MOPED_MAX_SPEED - _speed) / MOPED_MAX_SPEED) * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				if (_nitroEnabled) {
					_speed += MOPED_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		} else {
			_brakeEnabled = false;
			if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f < _speed && MIN_SPEED_TO_BREAK < _speed) {
				// Pressed at 1.3, the floor is 0.65, reached after about 0.65 / 0.0315 ≈ 21 units
				// of deltaTime.
				_speed -= MOPED_SPEED_STEP * 7.0f * deltaTime;
			} else if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f >= _speed) {
				_speed = _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f;
				_brake = false;
				startBrakeTimer();
			} else if (MIN_SPEED_TO_BREAK >= _speed) {
				_speed = MIN_SPEED_TO_BREAK;
				_brake = false;
				startBrakeTimer();
			}
		}
		// At k = 1 the 1.6 cap gives a ratio of about 1.23; iOS full tilt at ratio 1 reaches the
		// 16.5-degree limit exactly.
		_speedToMaxSpeed = _speed / MOPED_MAX_SPEED;
		
		if (GameLogic._iOS) {
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * Z_ROTATION_MULTIPLIER * 5.0f * MOPED_MAX_ROTATION_Y ;
		} else {
			if (_turnLeft && _rotationY > -MOPED_MAX_ROTATION_Y) {
				_rotationY -= MOPED_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (_turnRight && _rotationY < MOPED_MAX_ROTATION_Y) {
				_rotationY += MOPED_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationY < -MOPED_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY += MOPED_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else if (_rotationY > MOPED_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY -= MOPED_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else {
					_rotationY = 0.0f;
				}
			}
		}
		// At 1.3 the roll step is 1.95 and the speed-based limit 26 degrees, under the fixed 40.
		_rotationZBasedOnSpeed = MOPED_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = MOPED_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;

		if (GameLogic._iOS) {
			_rotationZ = -_deviceAcceleration * 2.5f * _maxRotationZBasedOnSpeed;
		} else {
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed) {
				if (_rotationZ > 0.0f) {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f; 
				}
			} else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed) {
				if (_rotationZ < 0.0f) {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationZ < -MOPED_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ += MOPED_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else if (_rotationZ > MOPED_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ -= MOPED_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else {
					_rotationZ = 0.0f;
				}
			}
		}
		if (_rotationZ > MOPED_MAX_ROTATION_Z) {
			_rotationZ = MOPED_MAX_ROTATION_Z;
		} else if (_rotationZ < -MOPED_MAX_ROTATION_Z) {
			_rotationZ = -MOPED_MAX_ROTATION_Z;
		}
		
		_container.transform.rotation = Quaternion.Euler(0.0f, _rotationY, _rotationZ);
		_container.transform.Translate(_rotationY * MOPED_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);

		if (offRoad) {
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			_rotationY += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * MOPED_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * MOPED_OFFROAD_TURN_MULTIPLIER * deltaTime;
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f) {
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}

		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	/// <summary>
	/// Same steps as wood2Update with snow1 constants, plus one extra rule. On the road in the
	/// field environment, health also drains at 0.1 × speed × deltaTime, so this kind loses health
	/// there on and off the road. Roll is clamped to 1 degree.
	/// </summary>
	private void snow1Update(float deltaTime) {
		if (!brake) {
			if (_speed > (SNOW1_MAX_SPEED + SNOW1_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed = (SNOW1_MAX_SPEED + SNOW1_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled) {
					_speed -= SNOW1_NITRO_STEP * deltaTime;
				}
			} else if (_speed >= SNOW1_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				if (_nitroEnabled) {
					_speed += SNOW1_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				} else {
					_speed -= SNOW1_NITRO_STEP * deltaTime;
				}
			} else if (_speed < SNOW1_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				// At k = 1 and speed 0.5 the gain is 0.003 × 0.5 = 0.0015 per unit of deltaTime;
				// the cap is 1.35 × k.
				_speed += SNOW1_SPEED_STEP * ((SNOW1_MAX_SPEED - _speed) / SNOW1_MAX_SPEED) * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				if (_nitroEnabled) {
					_speed += SNOW1_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		} else if (brake) {
			_brakeEnabled = false;
			if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f < _speed && MIN_SPEED_TO_BREAK < _speed) {
				_speed -= SNOW1_SPEED_STEP * 7.0f * deltaTime;
			} else if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f >= _speed) {
				_speed = _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f;
				_brake = false;
				startBrakeTimer();
			} else if (MIN_SPEED_TO_BREAK >= _speed) {
				_speed = MIN_SPEED_TO_BREAK;
				_brake = false;
				startBrakeTimer();
			}
		}
		// The ratio equals speed here because SNOW1_MAX_SPEED is 1.0.
		_speedToMaxSpeed = _speed / SNOW1_MAX_SPEED;
		
		if (GameLogic._iOS) {
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * Z_ROTATION_MULTIPLIER * 5.0f * SNOW1_MAX_ROTATION_Y ;
		} else {
			if (_turnLeft && _rotationY > -SNOW1_MAX_ROTATION_Y) {
				_rotationY -= SNOW1_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (_turnRight && _rotationY < SNOW1_MAX_ROTATION_Y) {
				_rotationY += SNOW1_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationY < -SNOW1_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY += SNOW1_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else if (_rotationY > SNOW1_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY -= SNOW1_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else {
					_rotationY = 0.0f;
				}
			}
		}
		// The roll step is 0.05 × speed × 0.5, only 0.025 at speed 1, and the limit is 0.5
		// degrees, under the fixed 1-degree clamp.
		_rotationZBasedOnSpeed	= SNOW1_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = SNOW1_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;

		if (GameLogic._iOS) {
			_rotationZ = -_deviceAcceleration * 2.5f * _maxRotationZBasedOnSpeed;
		} else {
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed) {
				if (_rotationZ > 0.0f) {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f; 
				}
			} else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed) {
				if (_rotationZ < 0.0f) {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationZ < -SNOW1_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ += SNOW1_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else if (_rotationZ > SNOW1_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ -= SNOW1_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else {
					_rotationZ = 0.0f;
				}
			}
		}
		if (_rotationZ > SNOW1_MAX_ROTATION_Z) {
			_rotationZ = SNOW1_MAX_ROTATION_Z;
		} else if (_rotationZ < -SNOW1_MAX_ROTATION_Z) {
			_rotationZ = -SNOW1_MAX_ROTATION_Z;
		}
		
		_container.transform.rotation = Quaternion.Euler(0.0f, _rotationY, _rotationZ);
		_container.transform.Translate(_rotationY * SNOW1_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);

		if (offRoad) {
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			_rotationY += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * SNOW1_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * SNOW1_OFFROAD_TURN_MULTIPLIER * deltaTime;
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f) {
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		} else {
			// On-road drain in the field environment, at the same rate as off-road: at speed 1 and
			// deltaTime 1 it costs 0.1 health.
			if (CustomEnvironment._type == CustomEnvironment.ENV_TYPE_FIELD) {
				health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			}
		}

		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	/// <summary>
	/// Same steps as wood2Update with snow2 constants: cap (1.25 + 0.35) × k, braking 0.028 per
	/// unit of deltaTime, yaw limit 20, roll clamp 1 degree, slide 0.018 × yaw and off-road nudges
	/// of up to ±3.5.
	/// </summary>
	private void snow2Update(float deltaTime) {
		if (!brake) {
			if (_speed > (SNOW2_MAX_SPEED + SNOW2_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed = (SNOW2_MAX_SPEED + SNOW2_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled) {
					_speed -= SNOW2_NITRO_STEP * deltaTime;
				}
			} else if (_speed >= SNOW2_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				if (_nitroEnabled) {
					_speed += SNOW2_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				} else {
					_speed -= SNOW2_NITRO_STEP * deltaTime;
				}
			} else if (_speed < SNOW2_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				// At k = 1 and speed 0.625 the gain is 0.004 × 0.5 = 0.002 per unit of deltaTime.
				_speed += SNOW2_SPEED_STEP * ((SNOW2_MAX_SPEED - _speed) / SNOW2_MAX_SPEED) * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				if (_nitroEnabled) {
					_speed += SNOW2_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		} else if (brake) {
			_brakeEnabled = false;
			if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f < _speed && MIN_SPEED_TO_BREAK < _speed) {
				_speed -= SNOW2_SPEED_STEP * 7.0f * deltaTime;
			} else if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f >= _speed) {
				_speed = _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f;
				_brake = false;
				startBrakeTimer();
			} else if (MIN_SPEED_TO_BREAK >= _speed) {
				_speed = MIN_SPEED_TO_BREAK;
				_brake = false;
				startBrakeTimer();
			}
		}
		_speedToMaxSpeed = _speed / SNOW2_MAX_SPEED;
		
		if (GameLogic._iOS) {
			// iOS full tilt at ratio 1 gives 0.4 × 2.5 × 20 = 20 degrees, the yaw limit.
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * Z_ROTATION_MULTIPLIER * 5.0f * SNOW2_MAX_ROTATION_Y ;
		} else {
			if (_turnLeft && _rotationY > -SNOW2_MAX_ROTATION_Y) {
				_rotationY -= SNOW2_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (_turnRight && _rotationY < SNOW2_MAX_ROTATION_Y) {
				_rotationY += SNOW2_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationY < -SNOW2_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY += SNOW2_TURN_IDLE_Y_STRAIGHTENING	* _speedToMaxSpeed * deltaTime;
				} else if (_rotationY > SNOW2_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY -= SNOW2_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else {
					_rotationY = 0.0f;
				}
			}
		}
		_rotationZBasedOnSpeed	= SNOW2_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = SNOW2_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;

		if (GameLogic._iOS) {
			_rotationZ = -_deviceAcceleration * 2.5f * _maxRotationZBasedOnSpeed;
		} else {
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed) {
				if (_rotationZ > 0.0f) {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f; 
				}
			} else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed) {
				if (_rotationZ < 0.0f) {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationZ < -SNOW2_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ += SNOW2_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else if (_rotationZ > SNOW2_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ -= SNOW2_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else {
					_rotationZ = 0.0f;
				}
			}
		}
		if (_rotationZ > SNOW2_MAX_ROTATION_Z) {
			_rotationZ = SNOW2_MAX_ROTATION_Z;
		} else if (_rotationZ < -SNOW2_MAX_ROTATION_Z) {
			_rotationZ = -SNOW2_MAX_ROTATION_Z;
		}
		
		_container.transform.rotation = Quaternion.Euler(0.0f, _rotationY, _rotationZ);
		// Yaw 20 slides the container 0.36 per unit of deltaTime.
		_container.transform.Translate(_rotationY * SNOW2_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);

		if (offRoad) {
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			_rotationY += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * SNOW2_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * SNOW2_OFFROAD_TURN_MULTIPLIER * deltaTime;
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f) {
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}

		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	/// <summary>
	/// Same steps as wood2Update with quadro constants, except that stepped roll has no doubled
	/// rate on the far side of zero. Cap (1.1 + 0.4) × k, braking 0.0245 per unit of deltaTime, yaw
	/// limit 16, roll clamp 1 degree and slide 0.017 × yaw.
	/// </summary>
	private void quadroUpdate(float deltaTime) {
		if (!brake) {
			if (_speed > (QUADRO_MAX_SPEED + QUADRO_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed = (QUADRO_MAX_SPEED + QUADRO_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled) {
					_speed -= QUADRO_NITRO_STEP * deltaTime;
				}
			} else if (_speed >= QUADRO_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				if (_nitroEnabled) {
					_speed += QUADRO_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				} else {
					_speed -= QUADRO_NITRO_STEP * deltaTime;
				}
			} else if (_speed < QUADRO_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				// At k = 1 and speed 0.55 the gain is 0.0035 × 0.5 = 0.00175 per unit of
				// deltaTime.
				_speed += QUADRO_SPEED_STEP * ((QUADRO_MAX_SPEED - _speed) / QUADRO_MAX_SPEED) * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				if (_nitroEnabled) {
					_speed += QUADRO_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		} else if (brake) {
			_brakeEnabled = false;
			if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f < _speed && MIN_SPEED_TO_BREAK < _speed) {
				_speed -= QUADRO_SPEED_STEP * 7.0f * deltaTime;
			} else if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f >= _speed) {
				_speed = _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f;
				_brake = false;
				startBrakeTimer();
			} else if (MIN_SPEED_TO_BREAK >= _speed) {
				_speed = MIN_SPEED_TO_BREAK;
				_brake = false;
				startBrakeTimer();
			}
		}
		_speedToMaxSpeed = _speed / QUADRO_MAX_SPEED;
		
		if (GameLogic._iOS) {
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * Z_ROTATION_MULTIPLIER * 5.0f * QUADRO_MAX_ROTATION_Y ;
		} else {
			if (_turnLeft && _rotationY > -QUADRO_MAX_ROTATION_Y) {
				_rotationY -= QUADRO_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (_turnRight && _rotationY < QUADRO_MAX_ROTATION_Y) {
				_rotationY += QUADRO_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (!_turnRight && !_turnLeft) {
				// Idle yaw straightening is 1.0 here: yaw 5 at ratio 1 and deltaTime 1 becomes 4,
				// and anything within ±1 snaps to 0.
				if (_rotationY < -QUADRO_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY += QUADRO_TURN_IDLE_Y_STRAIGHTENING	* _speedToMaxSpeed * deltaTime;
				} else if (_rotationY > QUADRO_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY -= QUADRO_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else {
					_rotationY = 0.0f;
				}
			}
		}
		_rotationZBasedOnSpeed	= QUADRO_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = QUADRO_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;

		if (GameLogic._iOS) {
			_rotationZ = -_deviceAcceleration * 2.5f * _maxRotationZBasedOnSpeed;
		} else {
			// Single-rate roll steps. With a step of 0.05 × speed × 0.5 and the 1-degree clamp,
			// roll barely moves.
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed) {
				_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
			} else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed) {
				_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationZ < -QUADRO_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ += QUADRO_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else if (_rotationZ > QUADRO_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ -= QUADRO_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else {
					_rotationZ = 0.0f;
				}
			}
		}
		if (_rotationZ > QUADRO_MAX_ROTATION_Z) {
			_rotationZ = QUADRO_MAX_ROTATION_Z;
		} else if (_rotationZ < -QUADRO_MAX_ROTATION_Z) {
			_rotationZ = -QUADRO_MAX_ROTATION_Z;
		}
		
		_container.transform.rotation = Quaternion.Euler(0.0f, _rotationY, _rotationZ);
		// Yaw 16 slides the container 0.272 per unit of deltaTime.
		_container.transform.Translate(_rotationY * QUADRO_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);

		if (offRoad) {
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			_rotationY += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * QUADRO_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * QUADRO_OFFROAD_TURN_MULTIPLIER * deltaTime;
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f) {
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}

		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	/// <summary>
	/// Same steps as wood2Update with scooter constants: cap (0.9 + 0.2) × k, braking 0.028 per
	/// unit of deltaTime, yaw limit 18, roll limit 20, slide 0.016 × yaw and off-road nudges of up
	/// to ±4.5.
	/// </summary>
	private void scooterUpdate(float deltaTime) {
		if (!brake) {
			if (_speed > (SCOOTER_MAX_SPEED + SCOOTER_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed = (SCOOTER_MAX_SPEED + SCOOTER_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled) {
					_speed -= SCOOTER_NITRO_STEP * deltaTime;
				}
			} else if (_speed >= SCOOTER_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				if (_nitroEnabled) {
					_speed += SCOOTER_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				} else {
					_speed -= SCOOTER_NITRO_STEP * deltaTime;
				}
			} else if (_speed < SCOOTER_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed += SCOOTER_SPEED_STEP * ((SCOOTER_MAX_SPEED - _speed) / SCOOTER_MAX_SPEED) * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				if (_nitroEnabled) {
					_speed += SCOOTER_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		} else if (brake) {
			_brakeEnabled = false;
			// Even at the 1.1 nitro cap, half the press speed is 0.55, so at k = 1 braking always
			// ends at 0.6.
			if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f < _speed && MIN_SPEED_TO_BREAK < _speed) {
				_speed -= SCOOTER_SPEED_STEP * 7.0f * deltaTime;
			} else if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f >= _speed) {
				_speed = _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f;
				_brake = false;
				startBrakeTimer();
			} else if (MIN_SPEED_TO_BREAK >= _speed) {
				_speed = MIN_SPEED_TO_BREAK;
				_brake = false;
				startBrakeTimer();
			}
		}
		_speedToMaxSpeed = _speed / SCOOTER_MAX_SPEED;
		
		if (GameLogic._iOS) {
			// Full tilt 0.4 at ratio 1 gives 0.4 × 2.5 × 18 = 18 degrees.
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * Z_ROTATION_MULTIPLIER * 5.0f * SCOOTER_MAX_ROTATION_Y;
		} else {
			if (_turnLeft && _rotationY > -SCOOTER_MAX_ROTATION_Y) {
				_rotationY -= SCOOTER_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (_turnRight && _rotationY < SCOOTER_MAX_ROTATION_Y) {
				_rotationY += SCOOTER_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationY < -SCOOTER_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY += SCOOTER_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else if (_rotationY > SCOOTER_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY -= SCOOTER_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else {
					_rotationY = 0.0f;
				}
			}
		}
		// At 0.9 the roll step is 0.45 and the limit 9 degrees.
		_rotationZBasedOnSpeed	= SCOOTER_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = SCOOTER_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;

		if (GameLogic._iOS) {
			_rotationZ = -_deviceAcceleration * 2.5f * _maxRotationZBasedOnSpeed;
		} else {
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed) {
				if (_rotationZ > 0.0f) {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f; 
				}
			} else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed) {
				if (_rotationZ < 0.0f) {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationZ < -SCOOTER_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ += SCOOTER_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else if (_rotationZ > SCOOTER_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ -= SCOOTER_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else {
					_rotationZ = 0.0f;
				}
			}
		}
		if (_rotationZ > SCOOTER_MAX_ROTATION_Z) {
			_rotationZ = SCOOTER_MAX_ROTATION_Z;
		} else if (_rotationZ < -SCOOTER_MAX_ROTATION_Z) {
			_rotationZ = -SCOOTER_MAX_ROTATION_Z;
		}
		
		_container.transform.rotation = Quaternion.Euler(0.0f, _rotationY, _rotationZ);
		_container.transform.Translate(_rotationY * SCOOTER_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);

		if (offRoad) {
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			_rotationY += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * SCOOTER_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * SCOOTER_OFFROAD_TURN_MULTIPLIER * deltaTime;
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f) {
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}

		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	/// <summary>
	/// Same steps as wood2Update with Harley constants: cap (1.2 + 0.4) × k, the gentlest braking
	/// at 0.0175 per unit of deltaTime, yaw limit 20 with small 0.87 steps, roll limit 25, slide
	/// 0.015 × yaw and off-road nudges of up to ±3.5.
	/// </summary>
	private void harleyUpdate(float deltaTime) {
		if (!brake) {
			if (_speed > (HARLEY_MAX_SPEED + HARLEY_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed = (HARLEY_MAX_SPEED + HARLEY_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled) {
					_speed -= HARLEY_NITRO_STEP * deltaTime;
				}
			} else if (_speed >= HARLEY_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				if (_nitroEnabled) {
					_speed += HARLEY_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				} else {
					_speed -= HARLEY_NITRO_STEP * deltaTime;
				}
			} else if (_speed < HARLEY_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed += HARLEY_SPEED_STEP * ((HARLEY_MAX_SPEED - _speed) / HARLEY_MAX_SPEED) * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				if (_nitroEnabled) {
					_speed += HARLEY_NITRO_STEP * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		} else if (brake) {
			_brakeEnabled = false;
			// Pressed at 1.6, the floor is 0.8, reached after about 0.8 / 0.0175 ≈ 46 units of
			// deltaTime.
			if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f < _speed && MIN_SPEED_TO_BREAK < _speed) {
				_speed -= HARLEY_SPEED_STEP * 7.0f * deltaTime;
			} else if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f >= _speed) {
				_speed = _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f;
				_brake = false;
				startBrakeTimer();
			} else if (MIN_SPEED_TO_BREAK >= _speed) {
				_speed = MIN_SPEED_TO_BREAK;
				_brake = false;
				startBrakeTimer();
			}
		}
		_speedToMaxSpeed = _speed / HARLEY_MAX_SPEED;
		
		if (GameLogic._iOS) {
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * Z_ROTATION_MULTIPLIER * 5.0f * HARLEY_MAX_ROTATION_Y;
		} else {
			if (_turnLeft && _rotationY > -HARLEY_MAX_ROTATION_Y) {
				_rotationY -= HARLEY_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (_turnRight && _rotationY < HARLEY_MAX_ROTATION_Y) {
				_rotationY += HARLEY_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (!_turnRight && !_turnLeft) {
				// Straightening is 0.75 × ratio, so yaw 10 at ratio 1 becomes 9.25 after one unit
				// of deltaTime.
				if (_rotationY < -HARLEY_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY += HARLEY_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else if (_rotationY > HARLEY_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY -= HARLEY_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else {
					_rotationY = 0.0f;
				}
			}
		}
		// At 1.2 the roll step is 0.78 and the limit 15 degrees.
		_rotationZBasedOnSpeed	= HARLEY_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = HARLEY_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;

		if (GameLogic._iOS) {
			_rotationZ = -_deviceAcceleration * 2.5f * _maxRotationZBasedOnSpeed;
		} else {
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed) {
				if (_rotationZ > 0.0f) {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f; 
				}
			} else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed) {
				if (_rotationZ < 0.0f) {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationZ < -HARLEY_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ += HARLEY_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else if (_rotationZ > HARLEY_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ -= HARLEY_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else {
					_rotationZ = 0.0f;
				}
			}
		}
		if (_rotationZ > HARLEY_MAX_ROTATION_Z) {
			_rotationZ = HARLEY_MAX_ROTATION_Z;
		} else if (_rotationZ < -HARLEY_MAX_ROTATION_Z) {
			_rotationZ = -HARLEY_MAX_ROTATION_Z;
		}
		
		_container.transform.rotation = Quaternion.Euler(0.0f, _rotationY, _rotationZ);
		_container.transform.Translate(_rotationY * HARLEY_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);

		if (offRoad) {
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			_rotationY += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * HARLEY_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * HARLEY_OFFROAD_TURN_MULTIPLIER * deltaTime;
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f) {
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}

		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	/// <summary>
	/// Same steps as wood2Update for the Honda, with two differences. The speed steps are literals
	/// equal to HONDA_NITRO_STEP (0.02) and HONDA_SPEED_STEP (0.005). The acceleration band tests
	/// the unscaled 1.5 rather than 1.5 × k, so with k above 1 a speed from 1.5 up to 1.5 × k
	/// matches none of the three branches and is left as it is.
	/// </summary>
	private void hondaUpdate(float deltaTime) {
		if (!brake) {
			if (_speed > (HONDA_MAX_SPEED + HONDA_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type)) {
				_speed = (HONDA_MAX_SPEED + HONDA_MAX_NITRO) * CustomEnvironment.getMotoCoefficient(_type);
				if (!_nitroEnabled) {
					_speed -= 0.02f * deltaTime;
				}
			} else if (_speed >= HONDA_MAX_SPEED * CustomEnvironment.getMotoCoefficient(_type)) {
				if (_nitroEnabled) {
					_speed += 0.02f * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				} else {
					_speed -= 0.02f * deltaTime;
				}
			} else if (_speed < HONDA_MAX_SPEED) {
				_speed += 0.005f * ((HONDA_MAX_SPEED - _speed) / HONDA_MAX_SPEED) * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				if (_nitroEnabled) {
					_speed += 0.02f * deltaTime * CustomEnvironment.getMotoCoefficient(_type);
				}
			}
		} else if (brake) {
			_brakeEnabled = false;
			if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f < _speed && MIN_SPEED_TO_BREAK < _speed) {
				// Braking is 0.035 per unit of deltaTime. Pressed at 2.0, the cap at k = 1, the
				// floor is 1.0.
				_speed -= HONDA_SPEED_STEP * 7.0f * deltaTime;
			} else if (_speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f >= _speed) {
				_speed = _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f;
				_brake = false;
				startBrakeTimer();
			} else if (MIN_SPEED_TO_BREAK >= _speed) {
				_speed = MIN_SPEED_TO_BREAK;
				_brake = false;
				startBrakeTimer();
			}
		}
		_speedToMaxSpeed = _speed / HONDA_MAX_SPEED;
		
		if (GameLogic._iOS) {
			// At the 2.0 cap the ratio is about 1.33, so iOS full tilt yields about 26.7 degrees
			// of yaw.
			_rotationY = _deviceAcceleration * _speedToMaxSpeed * Z_ROTATION_MULTIPLIER * 5.0f * HONDA_MAX_ROTATION_Y;
		} else {
			if (_turnLeft && _rotationY > -HONDA_MAX_ROTATION_Y) {
				_rotationY -= HONDA_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (_turnRight && _rotationY < HONDA_MAX_ROTATION_Y) {
				_rotationY += HONDA_TURN_Y_STEP * _speedToMaxSpeed * deltaTime * _deviceAcceleration;
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationY < -HONDA_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY += HONDA_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else if (_rotationY > HONDA_TURN_IDLE_Y_STRAIGHTENING) {
					_rotationY -= HONDA_TURN_IDLE_Y_STRAIGHTENING * _speedToMaxSpeed * deltaTime;
				} else {
					_rotationY = 0.0f;
				}
			}
		}
		// At 1.5 the roll step is 1.875 and the limit 30 degrees.
		_rotationZBasedOnSpeed = HONDA_TURN_Z_STEP * _speed * Z_ROTATION_MULTIPLIER;
		_maxRotationZBasedOnSpeed = HONDA_MAX_ROTATION_Z * _speed * Z_ROTATION_MULTIPLIER;

		if (GameLogic._iOS) {
			_rotationZ = -_deviceAcceleration * 2.5f * _maxRotationZBasedOnSpeed;
		} else {
			if (_turnLeft && _rotationZ < _maxRotationZBasedOnSpeed) {
				if (_rotationZ > 0.0f) {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ += _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f; 
				}
			} else if (_turnRight && _rotationZ > -_maxRotationZBasedOnSpeed) {
				if (_rotationZ < 0.0f) {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration;
				} else {
					_rotationZ -= _rotationZBasedOnSpeed * deltaTime * _deviceAcceleration * 2.0f;
				}
			} else if (!_turnRight && !_turnLeft) {
				if (_rotationZ < -HONDA_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ += HONDA_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else if (_rotationZ > HONDA_TURN_IDLE_Z_STRAIGHTENING) {
					_rotationZ -= HONDA_TURN_IDLE_Z_STRAIGHTENING * deltaTime;
				} else {
					_rotationZ = 0.0f;
				}
			}
		}
		if (_rotationZ > HONDA_MAX_ROTATION_Z) {
			_rotationZ = HONDA_MAX_ROTATION_Z;
		} else if (_rotationZ < -HONDA_MAX_ROTATION_Z) {
			_rotationZ = -HONDA_MAX_ROTATION_Z;
		}
		
		_container.transform.rotation = Quaternion.Euler(0.0f, _rotationY, _rotationZ);
		// Yaw 20 slides the container 0.36 per unit of deltaTime.
		_container.transform.Translate(_rotationY * HONDA_TO_TRANSLATE_ROTAION_COEFFICIENT * deltaTime, 0.0f, 0.0f, _gizmo);

		if (offRoad) {
			health -= OFFROAD_HEALTH_VANISHER * _speed * deltaTime;
			_rotationY += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * HONDA_OFFROAD_TURN_MULTIPLIER * deltaTime;
			_rotationZ += UnityEngine.Random.Range(-Z_ROTATION_MULTIPLIER, Z_ROTATION_MULTIPLIER) * HONDA_OFFROAD_TURN_MULTIPLIER * deltaTime;
			if (_speed > MAX_SPEED_OFFROAD && _speed > _speedWhenBrakeStarted - _speedWhenBrakeStarted * 0.5f) {
				_speed -= OFFROAD_SPEED_STEP * deltaTime;
			}
		}

		_shadow.transform.rotation = Quaternion.Euler(0.0f, _rotationY, 0.0f);
	}
	/// <summary>
	/// Runs after the kind's update, on the x it just produced. Off-road means |x| beyond
	/// CustomTerrain.OFFROAD_BEGIN_X and is decided before the clamp. x is then held within
	/// ±X_LIMIT (8), and hitting either edge also zeroes yaw and roll, so the next update starts
	/// steering from straight.
	/// </summary>
	private void otherUpdate() {
		if (_container.transform.position.x < -CustomTerrain.OFFROAD_BEGIN_X || _container.transform.position.x > CustomTerrain.OFFROAD_BEGIN_X) {
			// The setter runs every frame but touches the dust emitters only when the state
			// changes.
			offRoad = true;
		} else {
			offRoad	= false;
		}
		if (_container.transform.position.x < -X_LIMIT) {
			_container.transform.position = new Vector3(-X_LIMIT, _container.transform.position.y, _container.transform.position.z);
			_rotationY = 0.0f;
			_rotationZ = 0.0f;
		} 
		if (_container.transform.position.x > X_LIMIT) {
			_container.transform.position = new Vector3(X_LIMIT, _container.transform.position.y, _container.transform.position.z);
			_rotationY = 0.0f;
			_rotationZ = 0.0f;
		}
	}
	/// <summary>
	/// Records the start only once. Calls while the timer runs keep the first time, so the 5-second
	/// wait counts from the first brake end.
	/// </summary>
	private void startBrakeTimer() {
		if (!_brakeTimerStarted) {
			_brakeStartedTime = Time.time;
			_brakeTimerStarted = true;
		}
	}
	/// <summary>
	/// Called every live frame; it re-enables the brake once Time.time is BRAKE_DELAY seconds past
	/// the start. It reads Time.time, not the deltaTime passed to customUpdate, and it does not run
	/// while dead.
	/// </summary>
	private void updateBrakeTimer() {
		if (_brakeTimerStarted && Time.time - _brakeStartedTime >= BRAKE_DELAY) {
			_brakeEnabled = true;
			_brakeTimerStarted = false;
		}
	}
	/// <summary>
	/// Pauses every dust emitter; like resumeParticles it needs init to have created
	/// _dustParticles.
	/// </summary>
	public void pauseParticles() {
		for (int i = 0; i < _dustParticles.Length; i++) {
			_dustParticles[i].Pause();
		}
	}
	/// <summary>
	/// Counterpart of pauseParticles: it calls Play on each emitter.
	/// </summary>
	public void resumeParticles() {
		for (int i = 0; i < _dustParticles.Length; i++) {
			_dustParticles[i].Play();
		}
	}
}
