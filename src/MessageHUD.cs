/*
 * Builds a "not enough coins" prompt, with a back button and a buy button, on the shared toolkit
 * and text renderer. MenuUI drives it through setVisibility once init has created these elements.
 * Back returns to MenuUI's recorded previous layer, and buy opens the shop layer.
 */
using UnityEngine;

public class MessageHUD : MonoBehaviour
{
	public MenuLogic _menuLogic;

	private UITextInstance _messageText;
	
	private UIZoomButton _backButton;
	private UIZoomButton _buyButton;
	
	private float screen_size;
	
	public void init(ref UIText text, ref UIToolkit mainToolkit) {
		// Read once from MenuLogic, so it must already be set when init runs. It scales the text
		// and both buttons.
		screen_size = _menuLogic.screen_size;
		
		_messageText = text.addTextInstance("YOU DON'T HAVE\n ENOUGH COINS\n\n\n\nBUY MORE COINS?", 0.0f, 0.0f);
		_messageText.textScale = 0.75f * screen_size;
		_messageText.alignMode = UITextAlignMode.Center;
		_messageText.positionFromCenter(-0.2f, 0.0f);
		
		_backButton = UIZoomButton.create(mainToolkit, "btn_back.png", "btn_back.png", 0, 0);
		_backButton.initialScale = new Vector3(screen_size, screen_size, 1.0f);
		_backButton.scale = new Vector3(screen_size, screen_size, 1.0f);
		_backButton.positionFromCenter(0.3f, 0.0f);
		_backButton.onTouchUpInside += backButtonClick;
		
		
		_buyButton = UIZoomButton.create(mainToolkit, "btn_buy.png", "btn_buy.png", 0, 0);
		_buyButton.initialScale = new Vector3(screen_size, screen_size, 1.0f);
		_buyButton.scale = new Vector3(screen_size, screen_size, 1.0f);
		_buyButton.positionFromCenter(0.2f, 0.0f);
		_buyButton.onTouchUpInside += buyButtonClick;
	}
	
	void backButtonClick (UIButton sender) {
		// The message layer never becomes the previous layer, so this returns to the screen that
		// opened the message.
		_menuLogic._menuUI.setActiveLayer(MenuUI._previousLayer);
	}
	
	void buyButtonClick (UIButton sender) {
		// Opening the shop from here keeps the previous layer unchanged, because the active layer
		// is the message.
		_menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_SHOP);
	}
	
	/// <summary>
	/// Toggles only the three elements created in init.
	/// </summary>
	public void setVisibility(bool visible) {
		_backButton.hidden = !visible;
		_buyButton.hidden = !visible;
		_messageText.hidden = !visible;
	}
}
