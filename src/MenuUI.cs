/*
 * Drives the menu screens. init builds one shared text renderer and passes it, with the toolkits,
 * to each HUD. setActiveLayer then shows at most one HUD, sets the matching backgrounds, tells
 * MenuLogic whether this is a main-menu screen and shows or hides ads. Every frame, Update steps a
 * full-screen fade: it fades to opaque, has MenuLogic change the environment at the peak, then
 * fades back out. The current and previous layer are kept in static fields, so other HUDs can read
 * them for back navigation. init must run before any layer switch.
 */
using UnityEngine;

public class MenuUI : MonoBehaviour
{
	/// <summary>
	/// Layer ids are only compared with each other and used as switch cases, so their values just
	/// need to stay distinct.
	/// </summary>
	public const int LAYER_MAIN_MENU = 1;
	public const int LAYER_MOTORCYCLE_SELECT = 2;
	public const int LAYER_CREDITS = 3;
	public const int LAYER_ACHIEVEMENTS = 4;
	public const int LAYER_ENVIRONMENT_SELECT = 5;
	public const int LAYER_DAILY_REWARD = 6;
	public const int LAYER_SHOP = 7;
	public const int LAYER_MESSAGE = 8;
	public const int LAYER_SPLASH = 9;
	public const int LAYER_SETTINGS = 10;

	public MenuLogic _menuLogic;

	public UIToolkit _mainToolkit;
	public UIToolkit _additionalEnvironmentToolkit;
	public UIText _text;

	public MainMenuHUD _mainMenuHUD;
	public MotorcycleSelectHUD _motorcycleSelectHUD;
	public CreditsHUD _creditsHUD;
	public AchievementsHUD _achievementsHUD;
	public EnvironmentSelectHUD _environmentSelectHUD;
	public DailyRewardHUD _dailyRewardHUD;
	public ShopHUD _shopHUD;
	public MessageHUD _messageHUD;
	public SettingsHUD _settingsHUD;

	public GameObject _splashScreen;

	public GUITexture _fullBackground;
	public GUITexture _topBackground;
	public GUITexture _bottomBackground;
	
	public GUITexture _fullFadeBackground;
	/// <summary>
	/// Working copy of the fade colour: Update changes only its alpha and writes it back to the
	/// texture.
	/// </summary>
	private Color _fullFadeBackgroundColor;
	
	/// <summary>
	/// At most one of these two flags is set by the start methods. When both are false, Update
	/// writes the colour back unchanged.
	/// </summary>
	private bool _ffbFadeBlack = false;
	private bool _ffbFadeVisible = false;
	
	/// <summary>
	/// Static, so shared by every MenuUI and readable as MenuUI._previousLayer. It is not
	/// overwritten when leaving the shop or message layer, so back navigation skips those two.
	/// </summary>
	public static int _previousLayer = LAYER_MAIN_MENU;
	public static int _activeLayer = LAYER_MAIN_MENU;
	
	/// <summary>
	/// Every HUD gets the same UIText and main toolkit by ref. Each HUD's setVisibility relies on
	/// its init having run, so this must precede setActiveLayer.
	/// </summary>
	public void init() {
		_text = new UIText(_mainToolkit, "moto_font", "moto_font.png");
		
		_mainMenuHUD.init(ref _text, ref _mainToolkit);
		_motorcycleSelectHUD.init(ref _text, ref _mainToolkit);
		_creditsHUD.init(ref _text, ref _mainToolkit);
		_achievementsHUD.init(ref _text, ref _mainToolkit);
		// The environment select HUD also receives the extra environment toolkit.
		_environmentSelectHUD.init(ref _text, ref _mainToolkit, ref _additionalEnvironmentToolkit);
		_dailyRewardHUD.init(ref _text, ref _mainToolkit);
		_shopHUD.init(ref _text, ref _mainToolkit);
		_messageHUD.init(ref _text, ref _mainToolkit);
		_settingsHUD.init(ref _text, ref _mainToolkit);
		
		// Captures the texture's starting colour, so the fade keeps its RGB and starts from the
		// existing alpha.
		_fullFadeBackgroundColor = _fullFadeBackground.color;
	}
	
	/// <summary>
	/// The step is 0.3 per frame, not scaled by time. From alpha 0 the fade to black goes 0.3, 0.6,
	/// 0.9, about 1.2, and is clamped to 1 on the fifth frame. Fading out from 1 goes 0.7, 0.4,
	/// 0.1, about -0.2, then 0.
	/// </summary>
	void Update() {
		if(_ffbFadeBlack) {
			if(_fullFadeBackgroundColor.a < 1.0f) {
				_fullFadeBackgroundColor.a += 0.3f;
			} else {
				_fullFadeBackgroundColor.a = 1.0f;
				_ffbFadeBlack = false;
				// changeEnvironment runs once, while the screen is fully covered. The flags then
				// switch to fading out from the next frame.
				_menuLogic.changeEnvironment();
				_ffbFadeVisible = true;
			}
		}
		else if(_ffbFadeVisible) {
			if(_fullFadeBackgroundColor.a > 0.0f) {
				_fullFadeBackgroundColor.a -= 0.3f;
			} else {
				_fullFadeBackgroundColor.a = 0.0f;
				_ffbFadeVisible = false;
			}
		}
		
		// Written every frame, even when idle, so any outside change to this texture's colour is
		// overwritten.
		_fullFadeBackground.color = _fullFadeBackgroundColor;
	}
	
	/// <summary>
	/// Restarting either fade mid-way continues from the current alpha instead of jumping to an end
	/// value.
	/// </summary>
	public void startFadingBlack() {
		_ffbFadeBlack = true;
		_ffbFadeVisible = false;
	}
	
	public void startFadingVisible() {
		_ffbFadeBlack = false;
		_ffbFadeVisible = true;
	}
	
	/// <summary>
	/// Example: from the main menu, open the message (previous = main menu) and then the shop. The
	/// active layer is the message, so previous stays the main menu. Switching to the same layer
	/// that is active, other than shop or message, makes previous equal to it.
	/// </summary>
	public void setActiveLayer(int layer) {
		if(_activeLayer != LAYER_SHOP && _activeLayer != LAYER_MESSAGE)
			_previousLayer = _activeLayer;
		
		// Each case hides every HUD except its own. An unknown layer number matches no case and
		// changes nothing, but it still becomes the active layer.
		switch(layer) {
		case LAYER_MAIN_MENU:
			_mainMenuHUD.setVisibility(true);
			_motorcycleSelectHUD.setVisibility(false);
			_creditsHUD.setVisibility(false);
			_achievementsHUD.setVisibility(false);
			_environmentSelectHUD.setVisibility(false);
			_dailyRewardHUD.setVisibility(false);
			_shopHUD.setVisibility(false);
			_messageHUD.setVisibility(false);
			_settingsHUD.setVisibility(false);
			
			_fullBackground.gameObject.SetActiveRecursively(true);
			_topBackground.gameObject.SetActiveRecursively(false);
			_bottomBackground.gameObject.SetActiveRecursively(false);
			_splashScreen.SetActiveRecursively(false);
			_menuLogic.isMainMenu = true;
			// Ads are shown on the main menu, achievements, daily reward, shop and message layers.
			// They are hidden on motorcycle select, credits and environment select, and left as
			// they are on splash and settings.
			AdsManager.show();
			break;
			
		case LAYER_MOTORCYCLE_SELECT:
			_mainMenuHUD.setVisibility(false);
			_motorcycleSelectHUD.setVisibility(true);
			_creditsHUD.setVisibility(false);
			_achievementsHUD.setVisibility(false);
			_environmentSelectHUD.setVisibility(false);
			_dailyRewardHUD.setVisibility(false);
			_shopHUD.setVisibility(false);
			_messageHUD.setVisibility(false);
			_settingsHUD.setVisibility(false);
			
			_fullBackground.gameObject.SetActiveRecursively(false);
			_topBackground.gameObject.SetActiveRecursively(true);
			_bottomBackground.gameObject.SetActiveRecursively(true);
			_splashScreen.SetActiveRecursively(false);
			// Motorcycle select is the only layer that sets isMainMenu to false. The message and
			// splash layers leave it unchanged.
			_menuLogic.isMainMenu = false;
			AdsManager.hide();
			break;
			
		case LAYER_CREDITS:
			_mainMenuHUD.setVisibility(false);
			_motorcycleSelectHUD.setVisibility(false);
			_creditsHUD.setVisibility(true);
			_achievementsHUD.setVisibility(false);
			_environmentSelectHUD.setVisibility(false);
			_dailyRewardHUD.setVisibility(false);
			_shopHUD.setVisibility(false);
			_messageHUD.setVisibility(false);
			_settingsHUD.setVisibility(false);
			
			_fullBackground.gameObject.SetActiveRecursively(true);
			_topBackground.gameObject.SetActiveRecursively(false);
			_bottomBackground.gameObject.SetActiveRecursively(false);
			_splashScreen.SetActiveRecursively(false);
			_menuLogic.isMainMenu = true;
			AdsManager.hide();
			break;
			
		case LAYER_ACHIEVEMENTS:
			_mainMenuHUD.setVisibility(false);
			_motorcycleSelectHUD.setVisibility(false);
			_creditsHUD.setVisibility(false);
			_achievementsHUD.setVisibility(true);
			_environmentSelectHUD.setVisibility(false);
			_dailyRewardHUD.setVisibility(false);
			_shopHUD.setVisibility(false);
			_messageHUD.setVisibility(false);
			_settingsHUD.setVisibility(false);
			
			_fullBackground.gameObject.SetActiveRecursively(true);
			_topBackground.gameObject.SetActiveRecursively(false);
			_bottomBackground.gameObject.SetActiveRecursively(false);
			_splashScreen.SetActiveRecursively(false);
			_menuLogic.isMainMenu = true;
			AdsManager.show();
			break;
			
		case LAYER_ENVIRONMENT_SELECT:
			_mainMenuHUD.setVisibility(false);
			_motorcycleSelectHUD.setVisibility(false);
			_creditsHUD.setVisibility(false);
			_achievementsHUD.setVisibility(false);
			_environmentSelectHUD.setVisibility(true);
			_dailyRewardHUD.setVisibility(false);
			_shopHUD.setVisibility(false);
			_messageHUD.setVisibility(false);
			_settingsHUD.setVisibility(false);
			
			// Both select screens use the top and bottom backgrounds instead of the full one.
			_fullBackground.gameObject.SetActiveRecursively(false);
			_topBackground.gameObject.SetActiveRecursively(true);
			_bottomBackground.gameObject.SetActiveRecursively(true);
			_splashScreen.SetActiveRecursively(false);
			_menuLogic.isMainMenu = true;
			AdsManager.hide();
			break;
			
		case LAYER_DAILY_REWARD:
			_mainMenuHUD.setVisibility(false);
			_motorcycleSelectHUD.setVisibility(false);
			_creditsHUD.setVisibility(false);
			_achievementsHUD.setVisibility(false);
			_environmentSelectHUD.setVisibility(false);
			_dailyRewardHUD.setVisibility(true);
			_shopHUD.setVisibility(false);
			_messageHUD.setVisibility(false);
			_settingsHUD.setVisibility(false);
			
			_fullBackground.gameObject.SetActiveRecursively(true);
			_topBackground.gameObject.SetActiveRecursively(false);
			_bottomBackground.gameObject.SetActiveRecursively(false);
			_splashScreen.SetActiveRecursively(false);
			_menuLogic.isMainMenu = true;
			AdsManager.show();
			break;
			
		case LAYER_SHOP:
			_mainMenuHUD.setVisibility(false);
			_motorcycleSelectHUD.setVisibility(false);
			_creditsHUD.setVisibility(false);
			_achievementsHUD.setVisibility(false);
			_environmentSelectHUD.setVisibility(false);
			_dailyRewardHUD.setVisibility(false);
			_shopHUD.setVisibility(true);
			_messageHUD.setVisibility(false);
			_settingsHUD.setVisibility(false);
			
			_fullBackground.gameObject.SetActiveRecursively(true);
			_topBackground.gameObject.SetActiveRecursively(false);
			_bottomBackground.gameObject.SetActiveRecursively(false);
			_splashScreen.SetActiveRecursively(false);
			_menuLogic.isMainMenu = true;
			AdsManager.show();
			break;
		
		case LAYER_MESSAGE:
			_mainMenuHUD.setVisibility(false);
			_motorcycleSelectHUD.setVisibility(false);
			_creditsHUD.setVisibility(false);
			_achievementsHUD.setVisibility(false);
			_environmentSelectHUD.setVisibility(false);
			_dailyRewardHUD.setVisibility(false);
			_shopHUD.setVisibility(false);
			_messageHUD.setVisibility(true);
			_settingsHUD.setVisibility(false);
			
			_fullBackground.gameObject.SetActiveRecursively(true);
			_topBackground.gameObject.SetActiveRecursively(false);
			_bottomBackground.gameObject.SetActiveRecursively(false);
			_splashScreen.SetActiveRecursively(false);
			// isMainMenu is not touched here, so the message keeps whatever value the previous
			// layer set.
			AdsManager.show();
			break;
			
		case LAYER_SPLASH:
			_mainMenuHUD.setVisibility(false);
			_motorcycleSelectHUD.setVisibility(false);
			_creditsHUD.setVisibility(false);
			_achievementsHUD.setVisibility(false);
			_environmentSelectHUD.setVisibility(false);
			_dailyRewardHUD.setVisibility(false);
			_shopHUD.setVisibility(false);
			_messageHUD.setVisibility(false);
			_settingsHUD.setVisibility(false);
			
			// Splash hides every HUD and all three backgrounds and shows only the splash object.
			_fullBackground.gameObject.SetActiveRecursively(false);
			_topBackground.gameObject.SetActiveRecursively(false);
			_bottomBackground.gameObject.SetActiveRecursively(false);
			_splashScreen.SetActiveRecursively(true);
		break;
		
		case LAYER_SETTINGS:
			_mainMenuHUD.setVisibility(false);
			_motorcycleSelectHUD.setVisibility(false);
			_creditsHUD.setVisibility(false);
			_achievementsHUD.setVisibility(false);
			_environmentSelectHUD.setVisibility(false);
			_dailyRewardHUD.setVisibility(false);
			_shopHUD.setVisibility(false);
			_messageHUD.setVisibility(false);
			_settingsHUD.setVisibility(true);
			
			_fullBackground.gameObject.SetActiveRecursively(true);
			_topBackground.gameObject.SetActiveRecursively(false);
			_bottomBackground.gameObject.SetActiveRecursively(false);
			_splashScreen.SetActiveRecursively(false);
			_menuLogic.isMainMenu = true;
			break;
		}
		
		// Assigned after the switch, so the check at the top of the method still saw the outgoing
		// layer.
		_activeLayer = layer;
	}
}
