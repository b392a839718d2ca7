/*
 * Switches the gameplay screen between four UI layers (in-game HUD, pause menu, lose menu and
 * tutorial) and passes per-frame gameplay values to the in-game HUD. init must run first. It
 * builds the shared UIText on the main toolkit and hands it, with the toolkits, to each of the
 * four HUD components, then caches whether help has been viewed. setActiveLayer then sets, for the
 * chosen layer, each HUD's visibility, whether the in-game buttons respond, the full-screen
 * background and whether ads are shown.
 */
using UnityEngine;

public class GameplayUI : MonoBehaviour {

    public const int LAYER_INGAME = 1;
    public const int LAYER_PAUSE = 2;
    public const int LAYER_LOSE = 3;
    public const int LAYER_TUTORIAL = 4;

    public UIText _text;
    public UIToolkit _mainToolkit;
    public UIToolkit _additionalTutorialToolkit;

    public InGameHUD _inGameHUD;
    public PauseHUD _pauseMenu;
    public LoseHUD _loseMenu;
    public TutorialHUD _tutorialHUD;

    public GUITexture _backgroundFull;

    private bool _tutorialViewed;

    /// <summary>
    /// The UIText is created before the HUD init calls because each of them adds its text instances
    /// to it. _tutorialViewed is read only here, so a later change to ProgressManager._helpViewed
    /// takes effect only after init runs again.
    /// </summary>
    public void init() {
        this._text = new UIText(_mainToolkit, "moto_font", "moto_font.png");

        _inGameHUD.init(ref _text, ref _mainToolkit);
        _pauseMenu.init(ref _text, ref _mainToolkit);
        _loseMenu.init(ref _text, ref _mainToolkit, ref _additionalTutorialToolkit);
        _tutorialHUD.init(ref _text, ref _mainToolkit, ref _additionalTutorialToolkit);

        _tutorialViewed = ProgressManager._helpViewed;
    }

    public void ingameCustomUpdate(int motorcycleHealth, int coinsCollected, int score, float motorcycleSpeed, bool brakeEnabled) {
        _inGameHUD.customUpdate(motorcycleHealth, coinsCollected, score, motorcycleSpeed, brakeEnabled);
    }

    /// <summary>
    /// A value other than the four LAYER_ constants matches no case and leaves the UI unchanged.
    /// Only the in-game layer hides the full background. The tutorial layer keeps the HUD visible
    /// with its buttons disabled and always hides ads. The other three layers show ads only if help
    /// had been viewed when init ran.
    /// </summary>
    public void setActiveLayer(int layer) {
        switch (layer) {
            case LAYER_INGAME:
                _inGameHUD.setVisibility(true);
                _inGameHUD.setActivity(true);

                _pauseMenu.setVisibility(false);
                _loseMenu.setVisibility(false);
                _tutorialHUD.setVisibility(false);

                _backgroundFull.gameObject.SetActiveRecursively(false);

                if (_tutorialViewed) {
                    AdsManager.show();
                } else {
                    AdsManager.hide();
                }

                break;
            case LAYER_PAUSE:
                _inGameHUD.setVisibility(false);
                _inGameHUD.setActivity(false);

                _pauseMenu.setVisibility(true);
                _loseMenu.setVisibility(false);
                _tutorialHUD.setVisibility(false);

                _backgroundFull.gameObject.SetActiveRecursively(true);

                if (_tutorialViewed) {
                    AdsManager.show();
                } else {
                    AdsManager.hide();
                }

                break;
            case LAYER_LOSE:
                _inGameHUD.setVisibility(false);
                _inGameHUD.setActivity(false);

                _pauseMenu.setVisibility(false);
                _loseMenu.setVisibility(true);
                _tutorialHUD.setVisibility(false);

                _backgroundFull.gameObject.SetActiveRecursively(true);

                if (_tutorialViewed) {
                    AdsManager.show();
                } else {
                    AdsManager.hide();
                }

                break;
            case LAYER_TUTORIAL:
                _inGameHUD.setVisibility(true);
                _inGameHUD.setActivity(false);

                _pauseMenu.setVisibility(false);
                _loseMenu.setVisibility(false);
                _tutorialHUD.setVisibility(true);

                _backgroundFull.gameObject.SetActiveRecursively(true);

                AdsManager.hide();

                break;
        }
    }
}
