/*
 * Builds and drives the shop screen. init creates the title, coin count, a restore button, four
 * purchase rows with price labels, and a back button, and routes each touch to StoreManager or
 * back to the menu. updateState refreshes coins and prices from ProgressManager and StoreManager,
 * and dims the first purchase once ads are removed. setVisibility shows or hides all of it and
 * refreshes state when shown. init must run first, because the other methods use the objects it
 * creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopHUD : MonoBehaviour
{
	#region members

	/// <summary>
	/// Must be assigned before init, which reads screen_size from it; the back button later uses
	/// its _menuUI.
	/// </summary>
	public MenuLogic _menuLogic;

	/// <summary>
	/// Filled in step with _buyButtons: index 0 is the remove-ads row and indices 1 to 3 are the
	/// coin packs.
	/// </summary>
	List<UITextInstance> _descriptions;
	List<UIZoomButton> _buyButtons;
	UIZoomButton _backButton;
    UIZoomButton _restorePurchasesButton;
	UITextInstance _shopText, _coinsText, _price1, _price2, _price3, _price4;
	/// <summary>
	/// Multiplier copied once in init and applied to every text scale and button scale.
	/// </summary>
	float screen_size;
	#endregion

	#region public methods
	public void init(ref UIText text, ref UIToolkit mainToolkit)
	{
		screen_size = _menuLogic.screen_size;

		//show shop text
		_shopText = text.addTextInstance("SHOP",0,0);
		_shopText.textScale = 1f * screen_size;
		_shopText.alignMode = UITextAlignMode.Center;
		_shopText.positionFromTop(0.125f);

		// show coins
		_coinsText = text.addTextInstance("COINS:",0,0);
		_coinsText.textScale = 0.75f * screen_size;
		_coinsText.positionFromBottom(0.17f);

        // Create Restore
        _restorePurchasesButton = UIZoomButton.create(mainToolkit,"btn_restore.png","btn_restore.png");
        _restorePurchasesButton.initialScale = new Vector3(screen_size * 0.85f, screen_size * 0.85f, 1);
        _restorePurchasesButton.scale = new Vector3(screen_size * 0.85f, screen_size * 0.85f, 1);
        _restorePurchasesButton.positionFromBottom(0.25f);
        _restorePurchasesButton.onTouchUpInside += Handle_restorePurchasesButtononTouchUpInside;


        
		
		_descriptions = new List<UITextInstance>();
		_buyButtons = new List<UIZoomButton>();

		// Builds four rows, each 0.1 lower than the last from a top offset of 0.25; for example,
		// row 2 sits at 0.45.
		for(int i=0; i < 4; i++)
		{
			//set sprite placeholder
			UISprite _spriteTouch = new UISprite();
			mainToolkit.addSprite(_spriteTouch);
			_spriteTouch.setSize(200,65);
			_spriteTouch.positionFromTopLeft(0.25f + (0.1f*i),0.05f);

			UITextInstance _description = null;
			//set button
			UIZoomButton _button = UIZoomButton.create(mainToolkit,"btn_buy_clear.png","btn_buy_clear.png");
			_button.initialScale = new Vector3(screen_size,screen_size,1);
			_button.scale = new Vector3(screen_size,screen_size,1);

			// The remove-ads purchase is greyed and disabled at build time if it was already
			// bought.
			if(i == 0 && ProgressManager._adsRemoved)
			{
			    _button.disabled = true;
				_button.alphaTo(0.5f,0.5f,Easing.Linear.easeInOut);
            }

			_button.positionFromTopRight(0.25f + (0.1f*i),0.05f);

			// Each i from 0 to 3 hits a case, so _description is set before it is used below.
			switch(i){
			case 0:
					_description = text.addTextInstance("REMOVE ADS",0,0);
					_button.onTouchUpInside += buyLicense;
					break;
			case 1:
					_description = text.addTextInstance("500 COINS",0,0);
					_button.onTouchUpInside += buy500Coins;
					break;
			case 2:
					_description = text.addTextInstance("1500 COINS",0,0);
					_button.onTouchUpInside += buy1500Coins;
					break;
			case 3:
					_description = text.addTextInstance("4500 COINS",0,0);
					_button.onTouchUpInside += buy4500Coins;
					break;
			}


			_buyButtons.Add(_button);

			_description.textScale = 0.6f * screen_size;
            _description.parentUIObject = _spriteTouch;
			_description.positionFromLeft(0f);
			_descriptions.Add(_description);
		}


        // Price labels sit at 0.261 plus 0.1 per row, 0.011 below each row's top, and 0.085 from
        // the right, inside the buy buttons placed at 0.05.
        _price1 = text.addTextInstance("0.00", 0, 0);
        _price1.textScale = 0.75f * screen_size;
        _price1.positionFromTopRight(0.261f, 0.085f);

        _price2 = text.addTextInstance("0.00", 0, 0);        
        _price2.text = "" + StoreManager.instance.price2;
        _price2.textScale = 0.75f * screen_size;
        _price2.positionFromTopRight(0.361f, 0.085f);

        _price3 = text.addTextInstance("0.00", 0, 0);
        _price3.textScale = 0.75f * screen_size;
        _price3.positionFromTopRight(0.461f, 0.085f);

        _price4 = text.addTextInstance("0.00", 0, 0);
        _price4.textScale = 0.75f * screen_size;
        _price4.positionFromTopRight(0.561f, 0.085f);

		//set back button
		_backButton = UIZoomButton.create(mainToolkit,"btn_back.png","btn_back.png");
		_backButton.initialScale = new Vector3(screen_size,screen_size,1);
		_backButton.scale = new Vector3(screen_size,screen_size,1);
		_backButton.positionFromBottom(0.05f);
		_backButton.onTouchUpInside += backButtonClick;

        // Fills the coin count and prices right after the labels exist.
        updateState();
	}

    private void Handle_restorePurchasesButtononTouchUpInside(UIButton obj)
    {
        StoreManager.instance.restorePurchases();
    }

    /// <summary>
    /// Can be called repeatedly; it only disables the remove-ads row and never re-enables it, and
    /// price texts are copied as StoreManager currently holds them.
    /// </summary>
    public void updateState()
    {
        if (ProgressManager._adsRemoved)
        {
            // Relies on index 0 of _buyButtons being the remove-ads button created in init.
            _buyButtons[0].disabled = true;
            _buyButtons[0].alphaTo(0.5f, 0.5f, Easing.Linear.easeInOut);
            _price1.alphaTo(0.5f, 0.5f, Easing.Linear.easeInOut);
        }

        _coinsText.text = "COINS: " + ProgressManager._coins;
        _price1.text = StoreManager.instance.price1;
        _price2.text = StoreManager.instance.price2;
        _price3.text = StoreManager.instance.price3;
        _price4.text = StoreManager.instance.price4;
    }

    private void buyLicense(UIButton sender)
    {
        StoreManager.instance.buyNoAds();
    }

    private void buy500Coins(UIButton sender)
	{
        StoreManager.instance.buy500Coins();
	}

	private void buy1500Coins(UIButton sender)
    {
        StoreManager.instance.buy1500Coins();
    }

	private void buy4500Coins(UIButton sender)
    {
        StoreManager.instance.buy4500Coins();
    }

	private void backButtonClick(UIButton sender)
	{
		// Returns to whichever layer MenuUI recorded as previous, not to a fixed menu.
		_menuLogic._menuUI.setActiveLayer(MenuUI._previousLayer);
	}
	#endregion

	public void setVisibility(bool visible)
	{
		_shopText.hidden = !visible;
		_backButton.hidden = !visible;
		_coinsText.hidden = !visible;
		_price1.hidden = !visible;
		_price2.hidden = !visible;
		_price3.hidden = !visible;
		_price4.hidden = !visible;
        // Set to hidden whichever value is passed, unlike the other elements.
        _restorePurchasesButton.hidden = true;

        foreach (UIZoomButton item in _buyButtons)
			item.hidden = !visible;
		
		foreach(UITextInstance description in _descriptions)
			description.hidden = !visible;

        // Opening the shop checks connectivity, logs the open event, and refreshes coins and
        // prices in that order.
        if (visible)
        {
            StoreManager.instance.checkInternetConnection();
            StoreManager.instance.flurryLogEvent(StoreManager.F_EVENT_SHOP_OPENED);
            updateState();
        }

    }
}
