/*
 * Shows the end-of-run screen after a crash: run and total coins, score and high score, restart
 * and change-bike buttons, and a button offering a rewarded video ad. setParameters fills the
 * texts, can start a pulse on the change-bike button, and checks whether an ad is ready. setTv
 * switches the ad button between a dimmed idle state and a pulsing active state. When a watched ad
 * finishes, rewardPlayer adds 50 coins and saves. Update then counts the total-coins text up from
 * the old total to the new one with a cubic ease-out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class LoseHUD : MonoBehaviour 
{
	public GameLogic _gameLogic;
	
	private UITextInstance _currentCoinsText;
	private UITextInstance _totalCoinsText;	
	
	private UITextInstance _currentScoreText;
	private UITextInstance _highScoreText;
	
	private UIZoomButton _restartButton;	
	private UIZoomButton _changeBikeButton;
	
	private UITextInstance _bikeCrashedText;
	
	private UIButton _tvButton;
	private UITextInstance _tvText;	
	private bool tvPulse;
	private bool _adAvailable;
	private float screen_size;
	
    //counter to coins 
    private int coinsCurrent;
    private int coinsNeed;
    private int timer;

	public void init(ref UIText text, ref UIToolkit mainToolkit, ref UIToolkit additionalTutorialToolkit) {
		screen_size = StoreManager.instance.screen_size;
        _bikeCrashedText = text.addTextInstance("BIKE CRASHED",0,0);
        _bikeCrashedText.textScale = 1f*screen_size;
		_bikeCrashedText.positionFromTop(0.125f);
		_currentCoinsText = new UITextInstance(text,"COINS:",0,0,1,0);
		_currentCoinsText.positionFromCenter(-0.25f,0f);
		_currentCoinsText.textScale = 0.8f * screen_size;
		_totalCoinsText = new UITextInstance(text,"TOTAL COINS:",0,0,1,0);
		_totalCoinsText.positionFromCenter(-0.185f,0f);
		_totalCoinsText.textScale = 0.8f * screen_size;
		
		_currentScoreText = new UITextInstance(text,"SCORE:",0,0,1,0);
		_currentScoreText.positionFromCenter(-0.08f,0f);
		_currentScoreText.textScale = 0.8f * screen_size;
		_highScoreText = new UITextInstance(text,"HIGH SCORE:",0,0,1,0);
		_highScoreText.positionFromCenter(-0.015f,0f);
		_highScoreText.textScale = 0.8f * screen_size;
				
		this._restartButton = UIZoomButton.create(mainToolkit,"btn_restart.png","btn_restart.png",0,0);
		_restartButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_restartButton.scale = new Vector3(screen_size,screen_size,1);
		this._restartButton.positionFromBottom(0.15f);
		this._restartButton.onTouchUpInside += restartButtonClick;

		this._changeBikeButton = UIZoomButton.create(mainToolkit,"btn_change.png","btn_change.png",0,0);
		_changeBikeButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_changeBikeButton.scale = new Vector3(screen_size,screen_size,1);
		this._changeBikeButton.positionFromBottom(0.05f);
		this._changeBikeButton.onTouchUpInside += changeBikeButtonClick;

				
		// The ad button lives on the additional toolkit and starts at half opacity through a
		// near-instant fade.
		this._tvButton = UIButton.create(additionalTutorialToolkit,"btn_tv.png","btn_tv.png",0,0);
		this._tvButton.scale = new Vector3(0.7f*screen_size,0.7f*screen_size,1f);
		this._tvButton.positionFromCenter(0.13f,0f);
		this._tvButton.alphaTo(0.01f, 0.5f, Easing.Linear.easeInOut);
		this._tvButton.onTouchUpInside += tvButtonClick;			
		// The "$" label is parented to the ad button so it follows it, and it stays hidden until
		// an ad is ready.
		this._tvText = text.addTextInstance("$", 0, 0);
		this._tvText.textScale = 1.1f*screen_size;
		this._tvText.parentUIObject = this._tvButton;
		this._tvText.positionFromTop(0.45f,-0.1f);
		this._tvText.hidden = true;
	}
	
	/// <summary>
	/// Loops forever, scaling between 0.9 and 1.0 of the screen factor every half second. Each step
	/// yields the animation's chain before the next step starts.
	/// </summary>
	private IEnumerator pulseChangeBikeButton() {
		while(true) {
			UIAnimation ani = this._changeBikeButton.scaleTo(0.5f, new Vector3(screen_size*0.9f, screen_size*0.9f, screen_size*0.9f), Easing.Linear.easeIn);
            yield return ani.chain();
            
            ani = this._changeBikeButton.scaleTo(0.5f, new Vector3(screen_size*1f, screen_size*1f, screen_size*1f), Easing.Linear.easeOut);
            yield return ani.chain();			
		}
	}
	
	/// <summary>
	/// Runs the same pulse for the ad button, between 0.65 and 0.7 of the screen factor; 0.7
	/// matches the size set in init.
	/// </summary>
	private IEnumerator pulseTvButton() {
		while(true) {
			UIAnimation ani = this._tvButton.scaleTo(0.4f, new Vector3(screen_size*0.65f, screen_size*0.65f, screen_size*0.65f), Easing.Linear.easeIn);
            yield return ani.chain();
            
            ani = this._tvButton.scaleTo(0.4f, new Vector3(screen_size*0.7f, screen_size*0.7f, screen_size*0.7f), Easing.Linear.easeOut);
            yield return ani.chain();
		}
	}
	
	private void restartButtonClick(UIButton sender) {
		Application.LoadLevel(Application.loadedLevel);	
	}

	private void changeBikeButtonClick(UIButton sender) {
		MenuLogic.immediateMotoSet = false;
		MenuLogic.isMainMenuSync = false;
		Application.LoadLevel("Menu");	
	}
	
	private void checkVideoAd() {
		if(Advertisement.IsReady("rewardedVideo")) {
			this.setTv(true);
		}
		else {
			this.setTv(false);		
		}
	}
	
	/// <summary>
	/// Readiness is checked again at tap time. If the ad is no longer ready, the button is dimmed
	/// instead.
	/// </summary>
	private void tvButtonClick(UIButton sender) {
		if (Advertisement.IsReady("rewardedVideo")) {
			Debug.Log("SHOW REWARDED AD");	
            var options = new ShowOptions { resultCallback = HandleShowResult};
            Advertisement.Show("rewardedVideo", options);
        }
		else {
			Debug.Log("ADS IS NOT AVAILABLE");							
			setTv(false);
		}			
	}
    /// <summary>
    /// Only a finished ad rewards the player. After any result, the ad button is refreshed to match
    /// current ad readiness.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                rewardPlayer();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.Log("The ad failed to be shown.");
                break;
        }
		checkVideoAd();
    }
	
	/// <summary>
	/// coinsNeed takes the new total while coinsCurrent keeps the old one, and that gap starts the
	/// count-up in Update.
	/// </summary>
	public void rewardPlayer() {
		Debug.Log("LoseHUD: Reward Player");
		ProgressManager._coins = ProgressManager._coins + 50;	
		ProgressManager._allTimeCoins = ProgressManager._allTimeCoins + 50;	
		ProgressManager.save();
        coinsNeed = ProgressManager._coins;		
        Debug.Log("coinsNeed = " + coinsNeed);
	}

	public void setParameters(int score, int coins, bool newBikeAvailable) {
		this._currentCoinsText.text = "COINS: " + coins;
		this._totalCoinsText.text = "TOTAL COINS: " + ProgressManager._coins;
		this._currentScoreText.text = "SCORE: " + score;
		this._highScoreText.text = "HIGH SCORE: " + ProgressManager._highScore;
		if (newBikeAvailable) {
			StartCoroutine(pulseChangeBikeButton());
		}
        // This is the baseline for the count-up, so a later reward animates from the total shown
        // here.
        coinsCurrent = ProgressManager._coins;
		// _adAvailable is reset before checking, so setVisibility keeps the "$" label hidden
		// unless checkVideoAd finds an ad ready.
		_adAvailable = false;
		checkVideoAd();
	}
	
	public void setTv(bool adAvailable) {		
		_adAvailable = adAvailable;
		// The pulse is started by name below, which is what lets StopCoroutine with the same name
		// stop it. tvPulse records whether it is running, so it is stopped before any restart.
		if(tvPulse) {
			StopCoroutine("pulseTvButton");
			tvPulse = false;
		}
        if (adAvailable) {
    		_tvText.hidden = false;
			_tvButton.alphaTo(0.01f,1, Easing.Linear.easeInOut);
            StartCoroutine("pulseTvButton");
			tvPulse = true;
        } else {
			_tvText.hidden = true;
			_tvButton.alphaTo(0.01f,0.5f, Easing.Linear.easeInOut);
        }
	}
	
	public void setVisibility(bool visible) {
		this._currentCoinsText.hidden = !visible;
		this._totalCoinsText.hidden = !visible;
		this._currentScoreText.hidden = !visible;
		this._highScoreText.hidden = !visible;
		
		this._restartButton.hidden = !visible;
		this._changeBikeButton.hidden = !visible;
		this._bikeCrashedText.hidden = !visible;
		this._tvButton.hidden = !visible;
		// The "$" label is revealed only when an ad is available; otherwise it stays hidden even
		// when the screen is shown.
		if(this._adAvailable) this._tvText.hidden = !visible;
		else this._tvText.hidden = true;
	}	
	
	void Update() {
        if (coinsNeed > coinsCurrent)
        {            
            timer++;            
            // Eases over 45 frames from coinsCurrent by the difference. For example, going from
            // 100 to 150 shows 103 at frame 1 and exactly 150 at frame 45.
            float i = easeOutCubic(timer, coinsCurrent, coinsNeed - coinsCurrent, 45f);
            _totalCoinsText.text = "TOTAL COINS: " + ((int)i).ToString();
            // For the first 30 frames the text shrinks from 1.1 to 0.8 of the screen factor,
            // ending at the scale set in init.
            if (timer <= 30)
            {
                float j = easeOutCubic(timer, 1.1f * screen_size, -0.3f * screen_size, 30f);
                _totalCoinsText.textScale = j;
            }
            // At frame 45 the eased value reaches coinsNeed, so the baseline catches up and the
            // timer resets, which stops the animation.
            if (i >= coinsNeed)
            {
                coinsCurrent = coinsNeed;
                timer = 0;
            }
        }
	}
	
    /// <summary>
    /// This is a cubic ease-out: t = 0 gives b and t = d gives b + c, changing fast at first and
    /// slowing near the end.
    /// </summary>
    private float easeOutCubic(float t, float b, float c, float d) {
		t = t / d - 1f;
		return c * (t * t * t + 1f) + b;
	}
}
