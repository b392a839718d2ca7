/*
 * Handles the bike touching a power-up: a coin is hidden and adds score, one to the coin count and
 * a sound, while a health pack is hidden and heals only a bike whose health is at least about
 * 0.001. Any ongoing trigger contact starts the power-up fading out.
 */
using UnityEngine;

public class PowerUpCollider : MonoBehaviour
{
	public PowerUp _powerUp;
	
	private Motorcycle _motorcycle;
	
	private GameLogic _gameLogic;
	
	// Use this for initialization
	void Start () {
		_gameLogic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.GetComponent("MotorcycleCollider") != null) {
			MotorcycleCollider motCollider = other.GetComponent("MotorcycleCollider") as MotorcycleCollider;
			_motorcycle = motCollider._motorcycle;
			
			if (_powerUp._isCoin) {
				_powerUp.gameObject.SetActiveRecursively(false);
				// Each coin gives its points and counts one coin.
				_gameLogic._score += PowerUp.COIN_POINTS;
				_gameLogic._coinsCollected ++;
				_motorcycle.GetComponent<AudioSource>().PlayOneShot(_motorcycle._au_coinSound, 0.3f);
			}
			else if (_powerUp._isHealthPack) {
				_powerUp.gameObject.SetActiveRecursively(false);
				// The pack is used up even when the bike's health is below this floor and gains
				// nothing.
				if (_motorcycle.health >= 0.0010001f) {
					_motorcycle.health += PowerUp.HEALTH_PACK_POINTS;
					_motorcycle.GetComponent<AudioSource>().PlayOneShot(_motorcycle._au_healthSound, 1.5f);
				}
			}
		}
	}
	
	void OnTriggerStay (Collider other) {
		_powerUp.startHidingWithAlpha();
	}
}
