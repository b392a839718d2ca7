/*
 * Keeps a single instance alive across scene loads and passes banner load, show and hide calls on
 * to the advertisement library.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

	private static AdsManager _instance;

	public static AdsManager instance {
		get {
			return _instance;
		}
	}

	void Awake () {
		// Any later copy destroys its own object, so instance stays the first one.
		if (_instance != null && _instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			_instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	}

	public void requestAd() {
		Advertisement.Banner.Load();
	}

	/// <summary>
	/// Shows the banner unless the player has bought ads away.
	/// </summary>
	public static void show() {
		if (!ProgressManager._adsRemoved) {
			Advertisement.Banner.Show();
		}
	}

	public static void hide() {
		Advertisement.Banner.Hide();
	}
}
