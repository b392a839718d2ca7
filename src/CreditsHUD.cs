/*
 * Builds the credits screen: a title, two staff text blocks, a logo button, a second link button
 * and a back button. Every text and button is scaled by the screen factor read from MenuLogic.
 * Both link buttons open the same external page, the back button returns to the main menu layer,
 * and setVisibility toggles every widget together.
 */
using UnityEngine;

public class CreditsHUD : MonoBehaviour 
{
	public MenuLogic _menuLogic;
	
	private UIButton _freesLogo;
	private UITextInstance _creditsText;
	private UITextInstance _staffText1;
	private UITextInstance _staffText2;
	private UIZoomButton _backButton;
    private UIButton _beetleButton;
	private float screen_size;
    
	public void init(ref UIText text, ref UIToolkit mainToolkit) {
		// _menuLogic must be assigned before init, because the screen factor read from it
		// multiplies every text scale and button scale below.
		screen_size = _menuLogic.screen_size;
		_creditsText = text.addTextInstance("CREDITS",0,0);
		_creditsText.textScale = 1f * screen_size;
		_creditsText.alignMode = UITextAlignMode.Center;
		_creditsText.positionFromTop(0.075f);
		
		_staffText1 = text.addTextInstance("GAME DESIGN &\nDEVELOPMENT\nAlex Morgan",0,0);
		_staffText1.textScale = 0.75f * screen_size;
		_staffText1.alignMode = UITextAlignMode.Center;
		_staffText1.positionFromTop(0.15f);		

		_staffText2 = text.addTextInstance("PROGRAMMING\nSam Carter\n\n3D ARTIST\nJamie Reed\n\nMUSIC BY\nNova Sound",0,0);
		_staffText2.textScale = 0.75f * screen_size;
		_staffText2.alignMode = UITextAlignMode.Center;
		_staffText2.positionFromTop(0.4f,0f);		
		
		_freesLogo = UIButton.create(mainToolkit,"btn_fs.png","btn_fs.png",0,0);
        _freesLogo.scale = new Vector3(screen_size, screen_size, 1);
		_freesLogo.positionFromTop(0.25f,0f);
		_freesLogo.onTouchUpInside += logoButtonClick;
		
		this._backButton = UIZoomButton.create(mainToolkit,"btn_back.png","btn_back.png",0,0);
		// initialScale is set alongside scale so the zoom button's stored starting scale also
		// carries the screen factor.
		_backButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_backButton.scale = new Vector3(screen_size,screen_size,1);
		this._backButton.positionFromBottom(0.05f);
		this._backButton.onTouchUpInside += backButtonClick;
		
		this._beetleButton = UIButton.create(mainToolkit,"sylelia_btn.png","sylelia_btn.png",0,0);
        // This button is drawn at 0.8 of the screen factor, smaller than the other buttons.
        _beetleButton.scale = new Vector3(screen_size *0.8f, screen_size * 0.8f, 1);
		this._beetleButton.positionFromBottom(0.15f);
        // The 50-unit shift comes after positionFromBottom, so it offsets the button from its
        // bottom placement.
        _beetleButton.position += new Vector3(50f, 0, 0);
        _beetleButton.onTouchUpInside += beetleButtonClick;
	}
    private void beetleButtonClick(UIButton sender)
    {
        // Opens the same page as the logo button.
        Application.OpenURL("http://www.studio.example");
    }

	private void logoButtonClick(UIButton sender) {
		Application.OpenURL("http://www.studio.example");
	}
	
	private void backButtonClick(UIButton sender) {
		_menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_MAIN_MENU);
	}
	
	public void setVisibility(bool visible) {
		this._backButton.hidden = !visible;
		this._freesLogo.hidden = !visible;
		this._staffText1.hidden = !visible;
		this._creditsText.hidden = !visible;
		this._staffText2.hidden = !visible;
        this._beetleButton.hidden = !visible;
	}
}
