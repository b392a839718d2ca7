/*
 * Handles the player bike's trigger contacts while the game is not paused. Entering an enemy, palm
 * or environment-object trigger plays a hit sound and spawns a short spark burst. Each frame of
 * contact records the hit in GameLogic, then pushes, yaws and leans the bike and drains health by
 * amounts from the speed and mass differences; health at or below zero sets _advancedHitPlay.
 */
using UnityEngine;

public class MotorcycleCollider : MonoBehaviour
{
	public const float COLLISION_STRENGTH_MULTIPLIER = 0.00005f;
	public const float AFTER_COLLISION_MULTIPLIER = 75;
	
	public Motorcycle _motorcycle;
	
	private ParticleSystem _sparksPrefab;
	private ParticleSystem _sparks;
	
	private GameLogic _gameLogic;
	
	// Use this for initialization
	void Start () {
		// GameLogic and the sparks prefab are looked up once; both trigger handlers use them.
		_gameLogic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
		
		_sparksPrefab = Resources.Load("SparksBurst", typeof(ParticleSystem)) as ParticleSystem;
		Debug.Log("SP: " + _sparksPrefab);
	}
	
	void OnTriggerEnter (Collider other) {
		if (!_gameLogic.isPaused) {
			bool soundNeeded = false;
			
			if (other.GetComponent("EnemyCollider") != null || other.GetComponent("PalmCollider") != null || other.GetComponent("OtherEnvironmentObjectCollider") != null) {
				soundNeeded = true;
			}
			
			if (soundNeeded) {
				_motorcycle.GetComponent<AudioSource>().PlayOneShot(_motorcycle._au_hitSound, 0.5f);
				
				_sparks = Instantiate(_sparksPrefab);
				_sparks.transform.position = _motorcycle._container.transform.position;
				// Destroys the spawned sparks object after 0.5 s.
				Destroy(_sparks.gameObject, 0.5f);
			}
		}
	}
	
	void OnTriggerStay (Collider other) {
		if (!_gameLogic.isPaused) {
			CollidingObject trueOtherObject = null;
			
			bool collisionHappened = false;
			// Checks run enemy, then environment object, then palm, so an object with several of
			// these components counts as the first match.
			if (other.GetComponent("EnemyCollider") != null) {
				EnemyCollider enemyCollider = other.GetComponent("EnemyCollider") as EnemyCollider;
				trueOtherObject = enemyCollider._enemy;
				collisionHappened = true;
			} else if (other.GetComponent("OtherEnvironmentObjectCollider") != null ) {
				OtherEnvironmentObjectCollider otherEnvironmentObjectCollider = other.GetComponent("OtherEnvironmentObjectCollider") as OtherEnvironmentObjectCollider;
				trueOtherObject = otherEnvironmentObjectCollider._otherEnvironmentObject;
				collisionHappened = true;
			} else if (other.GetComponent("PalmCollider") != null) {
				PalmCollider palmCollider = other.GetComponent("PalmCollider") as PalmCollider;
				trueOtherObject = palmCollider._palm;
				collisionHappened = true;
			}
			
			if (collisionHappened) {
				// Runs every frame of contact, so the no-hit streak stays at zero and the last-hit
				// distance keeps updating.
				_gameLogic._milesWithoutHit = 0;
				_gameLogic._lastHitMile = _motorcycle._coveredDistance;
				
				if (trueOtherObject is Enemy && (trueOtherObject as Enemy)._isCop) {
					_gameLogic._hitTheCop = true;
				}
				
				// Calculate everything
				float deltaSpeed = _motorcycle._speed - trueOtherObject.speed;
				float deltaMass = _motorcycle._mass - trueOtherObject.mass;
				
				// mod falls as the two |forward.z| values differ: equal values give 1, a
				// difference of 1 gives 0.25, which quadruples the value under the square roots
				// below.
				float mod = Mathf.Pow(1 / ((Mathf.Abs(Mathf.Abs(_motorcycle._container.transform.forward.z) - Mathf.Abs(trueOtherObject.container.transform.forward.z)) + 1)), 2);
				
				// Direction in degrees of the other collider from the bike in the x-z plane, from
				// -180 to 180; 0 means straight along +x.
				float angle = Mathf.Atan2(other.transform.position.z - _motorcycle._container.transform.position.z, other.transform.position.x - _motorcycle._container.transform.position.x) / Mathf.PI * 180;
				
				// E.g. speed difference 40, mass difference 500, mod 1: power = sqrt(40 * 500 *
				// 0.00005) = 1, while movePower, using the root of half the speed difference, is
				// about 0.33.
				float power = Mathf.Sqrt(Mathf.Abs(deltaSpeed) * Mathf.Abs(deltaMass) / mod * COLLISION_STRENGTH_MULTIPLIER);
				float movePower = Mathf.Sqrt(Mathf.Sqrt(Mathf.Abs(deltaSpeed) * 0.5f) * Mathf.Abs(deltaMass) / mod * COLLISION_STRENGTH_MULTIPLIER);
				
				_motorcycle._rotationY = 0;
				_motorcycle._rotationZ = 0;
				
				// Obstacles toward +x push the bike along -x of _gizmo with negative yaw; others
				// push it along +x with positive yaw, and the lean takes the opposite sign of the
				// yaw.
				if (Mathf.Abs(angle) <= 90 && Mathf.Abs(angle) >= -90) {
					_motorcycle._rotationY = - movePower * AFTER_COLLISION_MULTIPLIER;
					
					// The quad and the snow bikes lean half as far after a hit.
					if (Motorcycle._type != Motorcycle.TYPE_QUADRO && Motorcycle._type != Motorcycle.TYPE_SNOW1 && Motorcycle._type != Motorcycle.TYPE_SNOW2) {
						_motorcycle._rotationZ = movePower * AFTER_COLLISION_MULTIPLIER;
					} else {
						_motorcycle._rotationZ = movePower * AFTER_COLLISION_MULTIPLIER * 0.5f;
					}
					
					_motorcycle._container.transform.Translate(- movePower, 0, 0, _motorcycle._gizmo);
				} else {
					_motorcycle._rotationY = movePower * AFTER_COLLISION_MULTIPLIER;
					
					if (Motorcycle._type != Motorcycle.TYPE_QUADRO && Motorcycle._type != Motorcycle.TYPE_SNOW1 && Motorcycle._type != Motorcycle.TYPE_SNOW2) {
						_motorcycle._rotationZ = - movePower * AFTER_COLLISION_MULTIPLIER;
					} else {
						_motorcycle._rotationZ = - movePower * AFTER_COLLISION_MULTIPLIER * 0.5f;
					}
	
					_motorcycle._container.transform.Translate(movePower, 0, 0, _motorcycle._gizmo);
				}			
				
				// Damage is power * 50 * _hitRatio per frame of contact; power 1 and ratio 1 take
				// 50 each frame.
				_motorcycle.health -= power * 50 * _motorcycle._hitRatio;
				
				if (_motorcycle.health <= 0) {
					_motorcycle._advancedHitPlay = true;
				}
			}
		}
	}
}
