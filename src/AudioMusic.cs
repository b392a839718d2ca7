/*
 * Keeps one music object alive across scene loads, destroying later duplicates in Awake; play
 * starts its AudioSource only while the static flag is unset and StoreManager reports no music.
 */
using UnityEngine;

public class AudioMusic : MonoBehaviour {

	private static AudioMusic _instance;

	public static AudioMusic instance {
		get {
			return _instance;
		}
	}
	public static bool _isPlaying = false;
	
	void Awake () {
		if (_instance != null && _instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			_instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
    }
    
    public void play() {
    	if (!_isPlaying && !StoreManager.instance.isMusicPlaying()) {
    		GetComponent<AudioSource>().Play();
    		_isPlaying = true;
    	}
    }
}
