/*
 * Builds the main menu. It has a logo, a column of play, shop, more and credits buttons,
 * achievement and leaderboard buttons at the bottom right, and a settings gear at the bottom left.
 * Most buttons only switch the MenuUI layer, and the two social buttons open Unity's Social UIs.
 * Play leads into a session. It may first show an interstitial ad, and then, once per session, it
 * checks for a daily reward. If one is due, it fills and shows the daily reward screen, plays a
 * sound, and applies and saves the reward. Otherwise it goes to environment select. setVisibility
 * shows the social buttons only for an authenticated local user.
 */
using UnityEngine;

public class MainMenuHUD : MonoBehaviour
{
    public MenuLogic _menuLogic;
    public AudioClip _au_dailyRewardSound;
    
    private UISprite _gameLogo;
    private UIZoomButton _playButton;
    private UIZoomButton _shopButton;
    private UIZoomButton _creditsButton;
    private UIZoomButton _moreButton;
    private UIZoomButton _achievementsButton;
    private UIZoomButton _highScoreButton;
    private UIZoomButton _settingsButton;
    private float screen_size;
    public void init(ref UIText text, ref UIToolkit mainToolkit)
    {
        screen_size = _menuLogic.screen_size;
        _gameLogo = mainToolkit.addSprite("game_name_v2.png");
        _gameLogo.scale = new Vector3(Screen.width / _gameLogo.width + 0.05f, Screen.width / _gameLogo.width, 1);
        _gameLogo.positionFromTop(0.1f);
        _playButton = UIZoomButton.create(mainToolkit, "btn_play.png", "btn_play.png");
        _playButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _playButton.scale = new Vector3(screen_size, screen_size, 1);
        _playButton.positionFromCenter(0, 0);
        _playButton.onTouchUpInside += playButtonClick;

        _shopButton = UIZoomButton.create(mainToolkit, "btn_shop.png", "btn_shop.png");
        _shopButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _shopButton.scale = new Vector3(screen_size, screen_size, 1);
        // The first argument steps down by 0.1 of the screen per button: play 0, shop 0.1, more
        // 0.2, credits 0.3.
        _shopButton.positionFromCenter(0.1f, 0);
        _shopButton.onTouchUpInside += shopButtonClick;

        _creditsButton = UIZoomButton.create(mainToolkit, "btn_credits.png", "btn_credits.png");
        _creditsButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _creditsButton.scale = new Vector3(screen_size, screen_size, 1);
        _creditsButton.positionFromCenter(0.3f, 0);
        _creditsButton.onTouchUpInside += creditsButtonClick;

        _moreButton = UIZoomButton.create(mainToolkit, "btn_more.png", "btn_more.png");
        _moreButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _moreButton.scale = new Vector3(screen_size, screen_size, 1);
        _moreButton.positionFromCenter(0.2f, 0);
        _moreButton.onTouchUpInside += moreButtonClick;

        _achievementsButton = UIZoomButton.create(mainToolkit, "btn_gk_ach.png", "btn_gk_ach.png");
        _achievementsButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _achievementsButton.scale = new Vector3(screen_size, screen_size, 1);
        _achievementsButton.positionFromBottomRight(0.025f, 0.025f);
        _achievementsButton.onTouchUpInside += achievementsButtonClick;

        _highScoreButton = UIZoomButton.create(mainToolkit, "btn_gk_score.png", "btn_gk_score.png");
        _highScoreButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _highScoreButton.scale = new Vector3(screen_size, screen_size, 1);
        _highScoreButton.positionFromBottomRight(0.025f, 0.15f);
        _highScoreButton.onTouchUpInside += highScoreButtonClick;

        _settingsButton = UIZoomButton.create(mainToolkit, "btn_gear.png", "btn_gear.png");
        _settingsButton.initialScale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1);
        _settingsButton.scale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1);
        _settingsButton.positionFromBottomLeft(0.02f, 0.02f);
        _settingsButton.alphaTo(0.5f, 0.8f, Easing.Linear.easeInOut);
        _settingsButton.onTouchUpInside += settingsButtonClick;
    }

    private void achievementsButtonClick(UIButton sender)
    {
        UnityEngine.Social.ShowAchievementsUI();
    }

    private void highScoreButtonClick(UIButton sender)
    {
        UnityEngine.Social.ShowLeaderboardUI();
    }

    private void playButtonClick(UIButton sender)
    {
        // All three must hold: ads not removed, more than 300 all-time coins (exactly 300 does not
        // qualify), and a coin flip, so about half of the qualifying presses show an ad.
        if (ProgressManager._adsRemoved == false && ProgressManager._allTimeCoins > 300 && Random.value > 0.5f)
        {
            FGLEnhance.ShowInterstitialAd();
        }

        if (GameLogic._checkedForDailyRewardThisSession == false)
        {
            // A result of -1 means no reward is due; any other value takes the reward path.
            int rewardStatus = ProgressManager.checkDailyReward(_menuLogic);
            if (rewardStatus != -1)
            {
                // The cards are filled before the layer switch, so setVisibility on that screen
                // finds them. They are built from ProgressManager state as it is before
                // applyDailyReward runs.
                _menuLogic._menuUI._dailyRewardHUD.fillRewardsLayout(ref _menuLogic._menuUI._text, ref _menuLogic._menuUI._mainToolkit);
                _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_DAILY_REWARD);
                // Needs an AudioSource on the same GameObject.
                GetComponent<AudioSource>().PlayOneShot(_au_dailyRewardSound);
                ProgressManager.applyDailyReward();
                // Saves straight after applying, so the granted reward is persisted.
                ProgressManager.save();
            }
            else
            {
                _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
            }
            // Set even when nothing was due, so later presses go straight to the environment select.
            GameLogic._checkedForDailyRewardThisSession = true;
        }
        else
            _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
    }

    private void shopButtonClick(UIButton sender)
    {
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_SHOP);
    }

    private void creditsButtonClick(UIButton sender)
    {
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_CREDITS);
    }

    private void moreButtonClick(UIButton sender)
    {
        StoreManager.instance.showChartboostMoreApps();
    }

    private void settingsButtonClick(UIButton sender)
    {
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_SETTINGS);
    }

    public void setVisibility(bool visible)
    {
        _playButton.hidden = !visible;
        _shopButton.hidden = !visible;
        _creditsButton.hidden = !visible;
        _moreButton.hidden = !visible;
        _gameLogo.hidden = !visible;
        _settingsButton.hidden = !visible;
        // The social buttons stay hidden whenever the menu is hidden or the local user is not
        // authenticated.
        if (Social.localUser.authenticated && visible)
        {
            _achievementsButton.hidden = false;
            _highScoreButton.hidden = false;
        }
        else
        {
            _achievementsButton.hidden = true;
            _highScoreButton.hidden = true;
        }
    }
}
