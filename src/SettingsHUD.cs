/*
 * Builds the settings screen: three quality choices and a sound on/off choice, each a button with
 * a child label. Click handlers write the choice into ProgressManager, apply its side effect (sun
 * flare on or off for quality, muting the music AudioSource for sound) and call initButtons.
 * initButtons repaints every button from ProgressManager, so the chosen one shows menu_ach_2.png
 * and the rest menu_ach_1.png. init ends with the same repaint, so the screen matches the stored
 * settings.
 */
using UnityEngine;

public class SettingsHUD : MonoBehaviour
{
	/// <summary>
	/// Must be set before init, which reads screen_size from it.
	/// </summary>
	public MenuLogic _menuLogic;
	
	UITextInstance _settingsText;
	UITextInstance _qualityText;
	UITextInstance _soundText;
	UITextInstance lowText;
	UITextInstance medText;
	UITextInstance highText;
	UITextInstance onText;
	UITextInstance offText;
	
    UIZoomButton _backButton;
	UIButton _lowButton;
	UIButton _medButton;
	UIButton _highButton;
	UIButton _onButton;
	UIButton _offButton;
	
	float screen_size;
	
	public void init(ref UIText text, ref UIToolkit mainToolkit)
    {
		screen_size = _menuLogic.screen_size;
		
		_settingsText = text.addTextInstance("SETTINGS", 0, 0);
		_settingsText.textScale = 1f * screen_size;
		_settingsText.alignMode = UITextAlignMode.Center;
		_settingsText.positionFromTop(0.125f);
		
		_qualityText = text.addTextInstance("QUALITY", 0, 0);
		_qualityText.textScale = 0.7f * screen_size;
		_qualityText.alignMode = UITextAlignMode.Center;
		_qualityText.positionFromTop(0.30f);
		
		_soundText = text.addTextInstance("SOUND", 0, 0);
		_soundText.textScale = 0.7f * screen_size;
		_soundText.alignMode = UITextAlignMode.Center;
		_soundText.positionFromTop(0.45f);

		_lowButton = UIButton.create(mainToolkit, "menu_ach_1.png", "menu_ach_1.png", 0,0);
		_lowButton.scale = new Vector3(0.4f*screen_size, 0.4f*screen_size, 1f);
		// The quality buttons sit 0.30 of the screen apart (0.08, 0.38, 0.68 from the left); the
		// sound buttons use 0.23 and 0.53 on the row below.
		_lowButton.positionFromTopLeft(0.35f, 0.08f);
        _lowButton.onTouchUpInside += lowButtonClick;
		
		_medButton = UIButton.create(mainToolkit, "menu_ach_1.png", "menu_ach_1.png", 0,0);
		_medButton.scale = new Vector3(0.4f*screen_size, 0.4f*screen_size, 1f);
		_medButton.positionFromTopLeft(0.35f, 0.38f);
        _medButton.onTouchUpInside += medButtonClick;
		
		_highButton = UIButton.create(mainToolkit, "menu_ach_1.png", "menu_ach_1.png", 0,0);
		_highButton.scale = new Vector3(0.4f*screen_size, 0.4f*screen_size, 1f);
		_highButton.positionFromTopLeft(0.35f, 0.68f);
        _highButton.onTouchUpInside += highButtonClick;
		
		_onButton = UIButton.create(mainToolkit, "menu_ach_1.png", "menu_ach_1.png", 0,0);
		_onButton.scale = new Vector3(0.4f*screen_size, 0.4f*screen_size, 1f);
		_onButton.positionFromTopLeft(0.50f, 0.23f);
        _onButton.onTouchUpInside += onButtonClick;
		
		_offButton = UIButton.create(mainToolkit, "menu_ach_1.png", "menu_ach_1.png", 0,0);
		_offButton.scale = new Vector3(0.4f*screen_size, 0.4f*screen_size, 1f);
		_offButton.positionFromTopLeft(0.50f, 0.53f);
        _offButton.onTouchUpInside += offButtonClick;
		
		lowText = text.addTextInstance("LOW", 0, 0);
		lowText.textScale = 0.7f * screen_size;
		// Each label is parented to its button, so its top offset is measured within that button.
		lowText.parentUIObject = _lowButton;
		lowText.positionFromTop(0.1f);
		
		medText = text.addTextInstance("MED", 0, 0);
		medText.textScale = 0.7f * screen_size;
		medText.parentUIObject = _medButton;
		medText.positionFromTop(0.1f);
		
		highText = text.addTextInstance("HIGH", 0, 0);
		highText.textScale = 0.7f * screen_size;
		highText.parentUIObject = _highButton;
		highText.positionFromTop(0.1f);
		
		onText = text.addTextInstance("ON", 0, 0);
		onText.textScale = 0.7f * screen_size;
		onText.parentUIObject = _onButton;
		onText.positionFromTop(0.1f);
		
		offText = text.addTextInstance("OFF", 0, 0);
		offText.textScale = 0.7f * screen_size;
		offText.parentUIObject = _offButton;
		offText.positionFromTop(0.1f);
		
		_backButton = UIZoomButton.create(mainToolkit, "btn_back.png", "btn_back.png", 0, 0);
        _backButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_backButton.scale = new Vector3(screen_size, screen_size, 1f);
		_backButton.positionFromBottom(0.05f);
        _backButton.onTouchUpInside += backButtonClick;
		
		initButtons();
	}
	
	void backButtonClick(UIButton sender)
    {
         // Returns to whichever layer MenuUI recorded in _previousLayer.
         _menuLogic._menuUI.setActiveLayer(MenuUI._previousLayer);
    }
	
	void lowButtonClick(UIButton sender)
    {
        // Low quality is stored as 1 and switches the sun flare object off; medium (2) and high
        // (3) switch it back on.
        ProgressManager._quality = 1;
        initButtons();
        _menuLogic.SunFlare.SetActiveRecursively(false);
    }
	
	void medButtonClick(UIButton sender)
    {
        ProgressManager._quality = 2;
        initButtons();
        _menuLogic.SunFlare.SetActiveRecursively(true);
    }
	
	void highButtonClick(UIButton sender)
    {
        ProgressManager._quality = 3;
        initButtons();
        _menuLogic.SunFlare.SetActiveRecursively(true);
    }
	
	void onButtonClick(UIButton sender)
    {
        ProgressManager.soundEnabled = true;
		// Besides storing the flag, the music AudioSource is unmuted at once.
		AudioMusic.instance.GetComponent<AudioSource>().mute = false;
        initButtons();
    }
	
	void offButtonClick(UIButton sender)
    {
        ProgressManager.soundEnabled = false;
		AudioMusic.instance.GetComponent<AudioSource>().mute = true;
        initButtons();
    }
	
	/// <summary>
	/// Reads only ProgressManager state, so it can follow any change. For example, _quality 2 gives
	/// med menu_ach_2.png while low and high get menu_ach_1.png. A _quality outside 1..3 leaves all
	/// three quality buttons unselected.
	/// </summary>
	void initButtons()
    {
        if(ProgressManager._quality == 1)
            _lowButton.setSpriteImage("menu_ach_2.png");
        else
            _lowButton.setSpriteImage("menu_ach_1.png");
        
        if(ProgressManager._quality == 2)
            _medButton.setSpriteImage("menu_ach_2.png");
        else
            _medButton.setSpriteImage("menu_ach_1.png");
            
        if(ProgressManager._quality == 3)
            _highButton.setSpriteImage("menu_ach_2.png");
        else
            _highButton.setSpriteImage("menu_ach_1.png");
        
        if(ProgressManager.soundEnabled)
        {
            _onButton.setSpriteImage("menu_ach_2.png");
            _offButton.setSpriteImage("menu_ach_1.png");
        }
        else
        {
            _onButton.setSpriteImage("menu_ach_1.png");
            _offButton.setSpriteImage("menu_ach_2.png");
        }
    }
	
	/// <summary>
	/// Shows or hides every element but does not call initButtons, so the highlight stays as it was
	/// last painted.
	/// </summary>
	public void setVisibility(bool visible)
    {
		_settingsText.hidden = !visible;
		_qualityText.hidden = !visible;
        lowText.hidden = !visible;
		medText.hidden = !visible;
		highText.hidden = !visible;
		
		_lowButton.hidden = !visible;
		_medButton.hidden = !visible;
		_highButton.hidden = !visible;
		
		_backButton.hidden = !visible;
		
		
		_soundText.hidden = !visible;
		
		_onButton.hidden = !visible;
		_offButton.hidden = !visible;
		onText.hidden = !visible;
		offText.hidden = !visible;
    }
}
