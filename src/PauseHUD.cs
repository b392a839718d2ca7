/*
 * Builds the pause overlay: a title and three screen-scaled buttons stacked about the center for
 * resume, restart and return to the menu. Resume clears the pause flag on GameLogic, restart
 * reloads the current scene, and the menu button loads the "Menu" scene. setVisibility toggles all
 * four widgets together.
 */
using UnityEngine;

public class PauseHUD : MonoBehaviour 
{
	public GameLogic _gameLogic;
	
	private UIZoomButton _resumeButton;
	private UIZoomButton _restartButton;	
	private UIZoomButton _mainMenuButton;
	
	private UITextInstance _gamePausedText;
	private float screen_size;

	public void init(ref UIText text, ref UIToolkit mainToolkit) {
		// StoreManager.instance must exist before init, because its screen factor scales the title
		// and every button.
		screen_size = StoreManager.instance.screen_size;
		_gamePausedText = text.addTextInstance("GAME PAUSED",0,0);
		_gamePausedText.textScale = 1f*screen_size;
		_gamePausedText.positionFromTop(0.125f);
		this._resumeButton = UIZoomButton.create(mainToolkit,"btn_resume.png","btn_resume.png",0,0);
		_resumeButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_resumeButton.scale = new Vector3(screen_size,screen_size,1);
		// The three buttons sit at center offsets of -0.1, 0 and 0.1, giving an evenly spaced
		// stack.
		this._resumeButton.positionFromCenter(-0.1f,0f);
		this._resumeButton.onTouchUpInside += resumeButtonClick;
		
		this._restartButton = UIZoomButton.create(mainToolkit,"btn_restart.png","btn_restart.png",0,0);
		_restartButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_restartButton.scale = new Vector3(screen_size,screen_size,1);
		this._restartButton.positionFromCenter(0f,0f);
		this._restartButton.onTouchUpInside += restartButtonClick;
		
		this._mainMenuButton = UIZoomButton.create(mainToolkit,"btn_main.png","btn_main.png",0,0);
		_mainMenuButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_mainMenuButton.scale = new Vector3(screen_size,screen_size,1);
		this._mainMenuButton.positionFromCenter(0.1f,0f);
		this._mainMenuButton.onTouchUpInside += mainMenuButtonClick;
	}
	
	private void resumeButtonClick(UIButton sender) {
		// Only clears the flag on GameLogic; this class does not hide its own widgets here.
		this._gameLogic.isPaused = false;
	}

	private void restartButtonClick(UIButton sender) {
		Application.LoadLevel(Application.loadedLevel);	
	}
	
	private void mainMenuButtonClick(UIButton sender) {
		// Set to true here, while the lose screen's change-bike path sets it to false before
		// loading the same scene.
		MenuLogic.isMainMenuSync = true;
		Application.LoadLevel("Menu");		
	}
	
	public void setVisibility(bool visible) {
		this._gamePausedText.hidden = !visible;
		this._resumeButton.hidden = !visible;
		this._restartButton.hidden = !visible;
		this._mainMenuButton.hidden = !visible;
	}
}
