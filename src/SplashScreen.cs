/*
 * Fades the splash material to opaque black over one second after a 0.1 s delay. It then hides the
 * splash and its children, opens the main menu, starts the music and requests an ad.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins.Core;

public class SplashScreen : MonoBehaviour
{
	public MenuLogic menuLogic;
	
	//AUDIO SETTINGS
	public AudioMusic audioMusic;
	
	void Start()
	{
		HOTween.To(GetComponent<Renderer>().material, 1.0f, new TweenParms().Prop("color", new PlugColor(new Color(0.0f,0.0f,0.0f,1f))).Delay(0.1f).OnComplete(splashComplete));
	}
	
	private void splashComplete()
	{
		gameObject.SetActiveRecursively(false);
		menuLogic.isMainMenu = true;
		menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_MAIN_MENU);
		audioMusic.play();
		AdsManager.instance.requestAd();
	}
}
