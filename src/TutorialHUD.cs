/*
 * Builds the help overlay: four hint sprites on the additional toolkit and a resume button
 * stretched over the whole screen. A tap anywhere unpauses the game and records in ProgressManager
 * that the help was viewed, saving it at once. setVisibility toggles all five widgets together.
 */
using UnityEngine;

public class TutorialHUD : MonoBehaviour 
{
	public GameLogic _gameLogic;
	
	private UIButton _resumeButton;
	private UISprite _coinsSprite;
	private UISprite _scoreSprite;
	private UISprite _tiltSprite;
	private UISprite _nitroSprite;
	private float screen_size;
	
	

	public void init(ref UIText text, ref UIToolkit mainToolkit, ref UIToolkit additionalTutorialToolkit) {		
		screen_size = StoreManager.instance.screen_size;
		// The same all-center anchor settings are assigned to every hint sprite, so each one is
		// placed by its center relative to the screen center.
		UIAnchorInfo anchorInfo = new UIAnchorInfo();
		anchorInfo.OriginUIxAnchor = UIxAnchor.Center;
		anchorInfo.OriginUIyAnchor = UIyAnchor.Center;
		anchorInfo.ParentUIxAnchor = UIxAnchor.Center;
		anchorInfo.ParentUIyAnchor = UIyAnchor.Center;
		anchorInfo.UIxAnchor = UIxAnchor.Center;
		anchorInfo.UIyAnchor = UIyAnchor.Center;		
		_coinsSprite = additionalTutorialToolkit.addSprite("hud_help_coins.png",0,0);
		_coinsSprite.scale = new Vector3(0.8f*screen_size,0.9f*screen_size,1);
		_coinsSprite.anchorInfo = anchorInfo;
		_coinsSprite.gameObjectOriginInCenter = true;
		// Scale, anchor and origin are set first. Rotation and position changes are then bracketed
		// by beginUpdates and endUpdates, with an explicit updateTransform inside.
		_coinsSprite.beginUpdates();		
		_coinsSprite.positionFromTopRight(0.11f,0.06f);
		_coinsSprite.updateTransform();
		_coinsSprite.endUpdates();
		
		_scoreSprite = additionalTutorialToolkit.addSprite("hud_help_score.png",0,0);
		_scoreSprite.scale = new Vector3(0.8f*screen_size,0.9f*screen_size,1);
		_scoreSprite.anchorInfo = anchorInfo;
		_scoreSprite.gameObjectOriginInCenter = true;
		_scoreSprite.beginUpdates();
		// The score and tilt hints are rotated 90 degrees about the z axis; the coins and nitro
		// hints are not rotated.
		_scoreSprite.eulerAngles = new Vector3(0f,0f,90f);
		_scoreSprite.positionFromTopLeft(0.035f,0.38f);
		_scoreSprite.updateTransform();
		_scoreSprite.endUpdates();
		

		_tiltSprite = additionalTutorialToolkit.addSprite("hud_help_tilt.png",0,0);
		_tiltSprite.scale = new Vector3(0.8f*screen_size,0.8f*screen_size,1);
		_tiltSprite.anchorInfo = anchorInfo;
		_tiltSprite.gameObjectOriginInCenter = true;
		_tiltSprite.beginUpdates();
		_tiltSprite.eulerAngles = new Vector3(0f,0f,90f);
		_tiltSprite.positionFromCenter(-0.05f,0f);
		_tiltSprite.updateTransform();
		_tiltSprite.endUpdates();
		
		_nitroSprite = additionalTutorialToolkit.addSprite("hud_help_nitro_2.png",0,0);
		_nitroSprite.scale = new Vector3(0.8f*screen_size,0.8f*screen_size,1);
		_nitroSprite.anchorInfo = anchorInfo;
		_nitroSprite.gameObjectOriginInCenter = true;
		_nitroSprite.beginUpdates();
		_nitroSprite.positionFromCenter(0.2f,0f);
		_nitroSprite.updateTransform();
		_nitroSprite.endUpdates();
		
		this._resumeButton = UIButton.create(mainToolkit,"rew_1.png","rew_1.png",0,0);
		// Scales the sprite by ten times the screen-to-sprite size ratio on each axis. For
		// example, a 1920-wide screen and a 64-wide sprite give 300, so the centered button covers
		// the whole screen and any tap reaches resumeButtonClick.
		_resumeButton.scale = new Vector3(Screen.width/_resumeButton.width*10f,Screen.height/_resumeButton.height*10f,1);
		this._resumeButton.positionFromCenter(0f,0f);
		_resumeButton.onTouchUpInside += resumeButtonClick;
	}
	
	private void resumeButtonClick(UIButton sender) {
		this._gameLogic.isPaused = false;
		// Saving right after setting the flag persists that the help was seen.
		ProgressManager._helpViewed = true;
		ProgressManager.save();
	}

	public void setVisibility(bool visible) {
		
		this._resumeButton.hidden = !visible;
		this._coinsSprite.hidden = !visible;
		this._scoreSprite.hidden = !visible;
		this._tiltSprite.hidden = !visible;
		this._nitroSprite.hidden = !visible;
		
	}
}
