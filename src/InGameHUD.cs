/*
 * Builds and drives the in-game heads-up display: a health bar, score and coin counters, a
 * speedometer with needle and numeric speed, nitro, brake and pause buttons, and a popup that
 * announces achievements one at a time. init creates every element on the toolkit and UIText
 * passed in, scaled by StoreManager.instance.screen_size, so that instance must already exist.
 * Button touch handlers write straight into _gameLogic: the motorcycle's brake and nitro flags and
 * the paused flag. customUpdate, called once per frame, refreshes the readouts and runs the
 * popup's timed phases over the queue that activateAchievement fills. setVisibility and
 * setActivity let GameplayUI hide the HUD or freeze its buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InGameHUD : MonoBehaviour {

    public static Vector3 INITIAL_ACHIEVEMENT_POSITION = new Vector3(0f, 0f, 0f);

    public GameLogic _gameLogic;

    private UISprite _healthBarBackground;
    private UIProgressBar _healthBar;
    private UISprite _healthBarContainer;

    private UISprite _scoreContainer;
    private UITextInstance _scoreText;

    private UISprite _coinsContainer;
    private UISprite _coinSprite;
    private UITextInstance _coinsText;

    private UITextInstance _cameraPos;

    private UIZoomButton _pauseButton;

    private UIZoomButton _nitroButton;
    private UIZoomButton _brakeButton;
    private bool _brakeButtonDisabled;

    private UISprite _speedometer;
    private UISprite _speedometerArrow;
    private float _speedometerArrowRotation;
    private Vector3 _speedometerArrowEuler;
    private UITextInstance _speedText;

    /// <summary>
    /// _achievementIsShown is true while a popup is fading or sliding in and holding.
    /// _achievementIsLocked stays true from the start of a popup until its 4-second cycle ends, so
    /// no new popup can start during the fade-out.
    /// </summary>
    private bool _achievementIsShown;
    private bool _achievementIsLocked;
    /// <summary>
    /// Time.time at which the current popup started; every popup phase in customUpdate is measured
    /// from it.
    /// </summary>
    private float _achievementEnabledTime;
    private UISprite _achievementBackground;
    private UITextInstance _achievementText;
    /// <summary>
    /// First-in, first-out list of achievement IDs waiting to be shown; duplicates are kept and
    /// each is shown once.
    /// </summary>
    private List<int> _achievementQueue;

    private bool helpViewed;

    /// <summary>
    /// Copied from StoreManager in init; multiplies sprite scales, text sizes and pixel offsets so
    /// the HUD follows screen resolution.
    /// </summary>
    private float screen_size;

    public void init(ref UIText text, ref UIToolkit mainToolkit) {

        screen_size = StoreManager.instance.screen_size;

        helpViewed = ProgressManager._helpViewed;

        //COFNIGURACJA ELEMENTOW HUD

        Vector3 safeOffset = new Vector3(0f, 0f, 0f);

        //HEALTH
        _healthBarContainer = mainToolkit.addSprite("hud_moto.png");
        // The container is the visible frame and also the parent of the fill bar and background
        // sprite, which are placed at its top-left so they sit on it.
        _healthBarContainer.scale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1);
		_healthBarContainer.positionFromTopRight(0.01f, 0.01f);
        _healthBarContainer.position += safeOffset;

        // customUpdate sets this bar's value in the 0 to 1 range from the motorcycle's health.
        _healthBar = UIProgressBar.create(mainToolkit, "hud_moto_fill.png", 0, 0, false, 0, screen_size * 0.8f);
        _healthBar.resizeTextureOnChange = true;
        _healthBar.parentUIObject = _healthBarContainer;
        _healthBar.positionFromTopLeft(0, 0);

        _healthBarBackground = mainToolkit.addSprite("hud_moto.png");
        _healthBarBackground.scale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1);
        _healthBarBackground.parentUIObject = _healthBarContainer;
        _healthBarBackground.positionFromTopLeft(0, 0);

        //SCORE
        _scoreContainer = new UISprite();
        // An empty sprite used only as a sized anchor for the score text; because the text is
        // parented to it, positioning the container moves the text.
        mainToolkit.addSprite(_scoreContainer);
        _scoreContainer.setSize(100, 60f);

        _scoreText = text.addTextInstance("0", 0, 0);
        _scoreText.textScale = 0.75f * screen_size;
        _scoreText.parentUIObject = _scoreContainer;
        _scoreText.positionFromTopLeft(0, 0);

        _scoreContainer.positionFromTopLeft(0.03f, 0.15f);
        _scoreContainer.position += safeOffset;

        //COINS
        _coinsContainer = new UISprite();
        mainToolkit.addSprite(_coinsContainer);
        _coinsContainer.setSize(100, 60f);

        _coinsText = text.addTextInstance("0", 0, 0);
        _coinsText.textScale = 0.75f * screen_size;
        _coinsText.parentUIObject = _coinsContainer;
        _coinsText.positionFromTopLeft(0, 0);

        _coinsContainer.positionFromTopLeft(0.03f, 0.55f);
        _coinsContainer.position += safeOffset;

        _coinSprite = mainToolkit.addSprite("hud_coin.png");
        _coinSprite.scale = new Vector3(screen_size, screen_size, 1f);
        // Set after the coins container has been positioned, because this position is derived from
        // it. With screen_size 1, the coin icon sits 65 units left of the counter and 15 units
        // from it on y.
        _coinSprite.position = new Vector3(_coinsContainer.position.x - 65f * screen_size, _coinsContainer.position.y + 15f * screen_size, _coinsContainer.position.z);

        //NITRO
        _nitroButton = UIZoomButton.create(mainToolkit, "rew_1.png", "rew_1.png", 0, 0);
        _nitroButton.initialScale = new Vector3(25f * screen_size, 30f * screen_size, 0.1f);
        _nitroButton.scale = new Vector3(25f * screen_size, 30f * screen_size, 0.1f);
        _nitroButton.positionFromCenter(0, 0);
        _nitroButton.localPosition = new Vector3(_nitroButton.localPosition.x, _nitroButton.localPosition.y, _nitroButton.localPosition.z + 100f);
        _nitroButton.onTouchDown += nitroButtonDown;
        _nitroButton.onTouchUp += nitroButtonUp;
        _nitroButton.color = new Color(1f, 1f, 1f, 0.7f);

        //BRAKE
        _brakeButton = UIZoomButton.create(mainToolkit, "btn_up_big.png", "btn_up_big.png", 0, 0);
        // The up-arrow image is rotated 180 degrees on z to serve as the brake button.
        _brakeButton.eulerAngles = new Vector3(0f, 0f, 180f);
        _brakeButton.onTouchDown += brakeButtonDown;
        _brakeButton.onTouchUp += brakeButtonUp;

        //PAUZA
        _pauseButton = UIZoomButton.create(mainToolkit, "btn_pause.png", "btn_pause.png", 0, 0);
        _pauseButton.initialScale = new Vector3(screen_size, screen_size, 1f); 
        _pauseButton.scale = new Vector3(screen_size, screen_size, 1f);
        _pauseButton.positionFromTopLeft(0.01f, 0.01f);
        _pauseButton.onTouchUpInside += pauseButtonClick;
		_pauseButton.position += safeOffset;

        //SPEEDOMETER
        _speedometer = mainToolkit.addSprite("mph.png");
        _speedometer.scale = new Vector3(screen_size, screen_size, 1f);
        _speedometer.positionFromBottomLeft(0.01f, 0.01f);

        _speedometerArrow = mainToolkit.addSprite("mpn_arrow_long.png");
        _speedometerArrow.scale = new Vector3(screen_size, screen_size, 1f);
        _speedometerArrow.parentUIObject = _speedometer;
        // The origin, position and rotation changes are bracketed by beginUpdates/endUpdates. The
        // origin is moved to the centre so the rotations set in customUpdate turn the needle
        // around its middle.
        _speedometerArrow.beginUpdates();
        _speedometerArrow.gameObjectOriginInCenter = true;
        _speedometerArrow.positionFromCenter(0.08f, 0.35f);
        // customUpdate reuses this vector every frame and overwrites only its z component.
        _speedometerArrowEuler = new Vector3(0, 0, 0);
        _speedometerArrow.eulerAngles = new Vector3(0f, 200f, 0f);
        _speedometerArrow.endUpdates();

        _speedText = new UITextInstance(text, "0", 0, 0, 0.65f * screen_size, 0, Color.white);
        _speedText.textScale = 0.65f * screen_size;
        _speedText.positionFromBottomLeft(0.01f, 0.12f);

        //ACHIEVEMENT POPUP
        _achievementBackground = mainToolkit.addSprite("menu_ach_1.png");
        // Starts beyond the left edge (x offset -1) and is faded to alpha 0 just below, so the
        // popup stays invisible until customUpdate slides it in.
        _achievementBackground.positionFromTopLeft(0.1f, -1f);
		_achievementBackground.position += safeOffset;

        _achievementText = new UITextInstance(text, "achievement", 0, 0, 0.75f, 0, Color.white);
        _achievementText.parentUIObject = _achievementBackground;
        _achievementText.alignMode = UITextAlignMode.Center;
        _achievementText.positionCenter();

        _achievementBackground.alphaTo(0.1f, 0.0f, Easing.Sinusoidal.easeInOut);
        _achievementText.alphaTo(0.1f, 0.0f, Easing.Sinusoidal.easeInOut);

        _achievementQueue = new List<int>();

		// Brake placement is applied last, anchored with negative offsets from the bottom-right
		// corner.
		_brakeButton.initialScale = new Vector3(0.5f, 0.5f, 0.5f);
		_brakeButton.positionFromBottomRight(-0.5f, -0.5f);
    }

    /// <summary>
    /// Only enqueues; the popup appears on a later customUpdate, once no other popup holds the
    /// lock.
    /// </summary>
    public void activateAchievement(int achievement) {
        _achievementQueue.Add(achievement);
    }

    /// <summary>
    /// These handlers set the motorcycle flags for as long as a finger is down. GameplayUI calls
    /// setActivity(false) on the pause, lose and tutorial layers, which disables the buttons so the
    /// handlers stop firing there.
    /// </summary>
    void brakeButtonDown(UIButton sender) {
        _gameLogic._motorcycle.brake = true;
    }

    void brakeButtonUp(UIButton sender) {
        _gameLogic._motorcycle.brake = false;
    }

    void nitroButtonUp(UIButton sender) {
        _gameLogic._motorcycle.nitroEnabled = false;
    }

    void nitroButtonDown(UIButton sender) {
        _gameLogic._motorcycle.nitroEnabled = true;
    }

    /// <summary>
    /// Only raises the paused flag on _gameLogic; the HUD does not change layers itself.
    /// </summary>
    void pauseButtonClick(UIButton sender) {
        _gameLogic.isPaused = true;
    }

    public void customUpdate(int motorcycleHealth, int coinsCollected, int score, float motorcycleSpeed, bool motorcycleBrakeEnabled) {
        // Health is scaled by 0.01, so health 75 fills the bar to 0.75 and 100 fills it
        // completely.
        _healthBar.value = motorcycleHealth * 0.01f;
        _scoreText.text = "" + score;
        _coinsText.text = "" + coinsCollected;
        // The displayed speed is motorcycleSpeed × 100000 × GameLogic.DISTANCE_MILE_MULTIPLIER.
        // The needle angle is 240 minus that value plus a random jitter between -1 and 2, so each
        // displayed unit turns the needle one degree. Example: a displayed speed of 60 gives 180
        // plus jitter, an angle between 179 and 182.
        _speedometerArrowRotation = 240f - ((motorcycleSpeed) * (100000f) * GameLogic.DISTANCE_MILE_MULTIPLIER) +  UnityEngine.Random.Range(-1f, 2f);
        _speedometerArrowEuler.z = _speedometerArrowRotation;
        _speedometerArrow.eulerAngles = _speedometerArrowEuler;
        // Uses the same product as the needle, without the jitter, rounded to the nearest integer.
        _speedText.text = (Mathf.RoundToInt((motorcycleSpeed) * (100000f) * GameLogic.DISTANCE_MILE_MULTIPLIER)).ToString();

        // _brakeButtonDisabled remembers the faded state, so an alpha tween starts only when brake
        // availability changes. An unavailable brake fades the button to 0.2 and an available one
        // brings it back to 0.7.
        if (!motorcycleBrakeEnabled && !this._brakeButtonDisabled) {
            this._brakeButtonDisabled = true;
            _brakeButton.alphaTo(0.1f, 0.2f, Easing.Sinusoidal.easeInOut);
        } else if (motorcycleBrakeEnabled && this._brakeButtonDisabled) {
            this._brakeButtonDisabled = false;
            _brakeButton.alphaTo(0.1f, 0.7f, Easing.Sinusoidal.easeInOut);
        }

        // A popup starts only when something is queued and the previous cycle has fully unlocked;
        // the oldest ID is taken and removed first.
        if (_achievementQueue.Count > 0 && !_achievementIsShown && !_achievementIsLocked) {
            _achievementIsShown = true;
            _achievementIsLocked = true;

            int _achievementID = _achievementQueue[0];
            _achievementQueue.RemoveAt(0);

            // An ID with no matching case keeps the text of the previous popup.
            switch (_achievementID) {
                case Achievement.ACHIEVEMENT_HIT_THE_COP:
                    _achievementText.text = "HIT THE COP";
                    break;
                case Achievement.ACHIEVEMENT_COLLECT_500_COINS:
                    _achievementText.text = "COLLECT\n500 COINS";
                    break;
                case Achievement.ACHIEVEMENT_COLLECT_1000_COINS:
                    _achievementText.text = "COLLECT\n1000 COINS";
                    break;
                case Achievement.ACHIEVEMENT_COLLECT_2000_COINS:
                    _achievementText.text = "COLLECT\n2000 COINS";
                    break;
                case Achievement.ACHIEVEMENT_FIRST_BLOOD:
                    _achievementText.text = "FIRST BLOOD";
                    break;
                case Achievement.ACHIEVEMENT_DRIVE_100_MILES:
                    _achievementText.text = "DRIVE\n100 MILES";
                    break;
                case Achievement.ACHIEVEMENT_DRIVE_300_MILES:
                    _achievementText.text = "DRIVE\n300 MILES";
                    break;
                case Achievement.ACHIEVEMENT_TWO_MILES_WITHOUT_HIT:
                    _achievementText.text = "TWO MILES\nWITHOUT HIT";
                    break;
            }

            // Recentred after the text changes, since the length and line count differ between
            // achievements.
            _achievementText.positionCenter();
            // Fades in over 3 seconds while sliding in from beyond the left edge over 1.5 seconds,
            // ending 1% of the width from the left.
            _achievementBackground.alphaTo(3f, 1f, Easing.Sinusoidal.easeInOut);
            _achievementText.alphaTo(3f, 1f, Easing.Sinusoidal.easeInOut);

            // When ads are not removed and help had been viewed at init, the popup sits at -0.2 of
            // screen height from the top instead of -0.1. The hide animation below uses the same
            // rule, so the popup leaves on the same line it entered.
            if (!ProgressManager._adsRemoved && helpViewed) {
                _achievementBackground.positionTo(1.5f, new Vector3(UIRelative.xPercentFrom(UIxAnchor.Left, Screen.width, 0.01f), UIRelative.yPercentFrom(UIyAnchor.Top, Screen.height, -0.2f), 1f), Easing.Quartic.easeInOut);
            } else {
                _achievementBackground.positionTo(1.5f, new Vector3(UIRelative.xPercentFrom(UIxAnchor.Left, Screen.width, 0.01f), UIRelative.yPercentFrom(UIyAnchor.Top, Screen.height, -0.1f), 1f), Easing.Quartic.easeInOut);
            }

            _achievementEnabledTime = Time.time;
            print("START");
        }

        // Between 2 and 4 seconds after the start, the popup fades out over 1 second and slides
        // back beyond the left edge. Clearing _achievementIsShown makes this branch run only once
        // per popup.
        if (_achievementIsLocked && _achievementIsShown && Time.time - _achievementEnabledTime >= 2f && Time.time - _achievementEnabledTime < 4f) {
            _achievementIsShown = false;
            _achievementBackground.alphaTo(1f, 0f, Easing.Sinusoidal.easeInOut);
            _achievementText.alphaTo(1f, 0f, Easing.Sinusoidal.easeInOut);

            if (!ProgressManager._adsRemoved && helpViewed) {
                _achievementBackground.positionTo(1.5f, new Vector3(UIRelative.xPercentFrom(UIxAnchor.Left, Screen.width, -1f), UIRelative.yPercentFrom(UIyAnchor.Top, Screen.height, -0.2f), 1f), Easing.Quartic.easeInOut);
            } else {
                _achievementBackground.positionTo(1.5f, new Vector3(UIRelative.xPercentFrom(UIxAnchor.Left, Screen.width, -1f), UIRelative.yPercentFrom(UIyAnchor.Top, Screen.height, -0.1f), 1f), Easing.Quartic.easeInOut);
            }
            print("HIDE");
        } else if (_achievementIsLocked && !_achievementIsShown && Time.time - _achievementEnabledTime >= 4f) {
            _achievementIsLocked = false;
            _achievementEnabledTime = 0f;
            print("NEXT");
        }
    }

    /// <summary>
    /// Stops input on the three buttons without hiding them.
    /// </summary>
    public void setActivity(bool active) {
        _brakeButton.disabled = !active;
        _nitroButton.disabled = !active;
        _pauseButton.disabled = !active;
    }

    public void setVisibility(bool visible) {
        _brakeButton.hidden = !visible;
        _nitroButton.hidden = !visible;
        _achievementBackground.hidden = !visible;
        _achievementText.hidden = !visible;
        _pauseButton.hidden = !visible;
        _healthBarContainer.hidden = !visible;
        _healthBarBackground.hidden = !visible;
        _healthBar.hidden = !visible;
        _scoreText.hidden = !visible;
        _coinsText.hidden = !visible;
        _coinSprite.hidden = !visible;
        _speedometer.hidden = !visible;
        _speedometerArrow.hidden = !visible;
        _speedText.hidden = !visible;

        // Showing the HUD also resets the brake button to its faded 0.2 look with
        // _brakeButtonDisabled set. The next customUpdate in which the brake is available then
        // fades it back to 0.7.
        if (visible) {
            _brakeButtonDisabled = true;
            _brakeButton.color = new Color(1f, 1f, 1f, 0.2f);
        }
    }
}
