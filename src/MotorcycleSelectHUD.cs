/*
 * Builds and drives the bike selection screen. init creates, for every bike type, a column of
 * three stat rows (each a label and ten bracket sprites filled from that bike's chart), plus the
 * shared texts and buttons, and ends by calling setNewIndex. setNewIndex stores the chosen bike
 * and, only while _visible is true, refreshes buy or go, cost, padlock, coins and the environment
 * availability state, then slides every column so the chosen one is centred. Prev and next only
 * change MenuLogic's selected index. setVisibility shows or hides everything, and when showing it
 * calls setNewIndex so the per-bike state overrides the blanket show.
 */
using UnityEngine;

public class MotorcycleSelectHUD : MonoBehaviour
{
	/// <summary>
	/// Each chart holds three values in 0..10 that init reads as the number of filled brackets in
	/// the speed, steering and health rows, in that order; for example the harley chart {6,3,8}
	/// gives the speed row 6 filled and 4 empty brackets.
	/// </summary>
	static private int[] _scooterChart = new int[]{3,4,3};
	static private int[] _harleyChart = new int[]{6,3,8};
	static private int[] _hondaChart = new int[]{10,8,6};
	static private int[] _wood1Chart = new int[]{2,10,3};
	static private int[] _mopedChart = new int[]{7,10,4};
	static private int[] _quadroChart = new int[]{5,5,9};
	static private int[] _wood2Chart = new int[]{3,9,2};
	static private int[] _snow1Chart = new int[]{4,4,10};
	static private int[] _snow2Chart = new int[]{7,6,8};
	/// <summary>
	/// Filled in init, one chart per bike type; the slot index is the bike index passed to
	/// setNewIndex.
	/// </summary>
	static private int[][] _motoCharts;
	
	/// <summary>
	/// Assigned from outside; init reads screen_size from it, so it must be set before init runs.
	/// </summary>
	public MenuLogic _menuLogic;
	
	UITextInstance _coinsText;
	UITextInstance _costText;
	UITextInstance _chooseYourBikeText;
	UITextInstance _notAvailableText;
	
	UIZoomButton _prevButton;
	UIZoomButton _nextButton;
	UIZoomButton _backButton;
	UIZoomButton _goButton;
	UIZoomButton _buyButton;
	UIZoomButton _shopButton;
	/// <summary>
	/// Padlock sprite centred on screen; setNewIndex shows it only for a bike that is not unlocked.
	/// </summary>
	UISprite _motoLock;
	
	UISprite _lines1;
	UISprite _lines2;
	
	/// <summary>
	/// Indexed by bike type; each vertical layout holds one bike's speed, steering and health
	/// containers and is the unit that scrollCharacteristics moves.
	/// </summary>
	UIVerticalLayout[] _characteristicsUniversalContainers;
	
	UISprite[] _charSpeedContainers;
	UIHorizontalLayout[] _characteristicsMotoSpeedBracketsLayouts;
	UITextInstance[] _characteristicsMotoSpeedTexts;
	
	UISprite[] _charSteeringContainers;
	UIHorizontalLayout[] _characteristicsMotoSteeringBracketsLayouts;
	UITextInstance[] _characteristicsMotoSteeringTexts;
	
	UISprite[] _charHealthContainers;
	UIHorizontalLayout[] _characteristicsMotoHealthBracketsLayouts;
	UITextInstance[] _characteristicsMotoHealthTexts;
	
	/// <summary>
	/// Zero until setNewIndex first runs, so the call at the end of init refreshes for bike 0
	/// unless an index was set earlier.
	/// </summary>
	int _currentMotorcycle;
	
	/// <summary>
	/// Gates setNewIndex: while false, only the index is stored and no UI element is touched.
	/// </summary>
	public bool _visible;
	
	/// <summary>
	/// Scale factor copied from MenuLogic in init and multiplied into every size, spacing and text
	/// scale.
	/// </summary>
	float screen_size;
	float temp_screen_size;
	
	public void init(ref UIText text, ref UIToolkit mainToolkit)
    {
		screen_size = _menuLogic.screen_size;
		
		// The table is sized by Motorcycle.TOTAL_TYPES and filled by type constant, so every index
		// below TOTAL_TYPES needs a chart here for the bracket loop to read.
		_motoCharts = new int[Motorcycle.TOTAL_TYPES][];
		_motoCharts[Motorcycle.TYPE_SCOOTER] = _scooterChart;
		_motoCharts[Motorcycle.TYPE_HARLEY] = _harleyChart;
		_motoCharts[Motorcycle.TYPE_HONDA] = _hondaChart;
		_motoCharts[Motorcycle.TYPE_WOOD1] = _wood1Chart;
		_motoCharts[Motorcycle.TYPE_MOPED] = _mopedChart;
		_motoCharts[Motorcycle.TYPE_QUADRO] = _quadroChart;
		_motoCharts[Motorcycle.TYPE_WOOD2] = _wood2Chart;
		_motoCharts[Motorcycle.TYPE_SNOW1] = _snow1Chart;
		_motoCharts[Motorcycle.TYPE_SNOW2] = _snow2Chart;
		
		
		_characteristicsUniversalContainers = new UIVerticalLayout[Motorcycle.TOTAL_TYPES];
		
		_charSpeedContainers = new UISprite[Motorcycle.TOTAL_TYPES];
		_characteristicsMotoSpeedBracketsLayouts = new UIHorizontalLayout[Motorcycle.TOTAL_TYPES];
		_characteristicsMotoSpeedTexts = new UITextInstance[Motorcycle.TOTAL_TYPES];
		
		_charSteeringContainers = new UISprite[Motorcycle.TOTAL_TYPES];
		_characteristicsMotoSteeringBracketsLayouts = new UIHorizontalLayout[Motorcycle.TOTAL_TYPES];
		_characteristicsMotoSteeringTexts = new UITextInstance[Motorcycle.TOTAL_TYPES];
		
		_charHealthContainers = new UISprite[Motorcycle.TOTAL_TYPES];
		_characteristicsMotoHealthBracketsLayouts = new UIHorizontalLayout[Motorcycle.TOTAL_TYPES];
		_characteristicsMotoHealthTexts = new UITextInstance[Motorcycle.TOTAL_TYPES];
		
        for(int i = 0; i < Motorcycle.TOTAL_TYPES; i++)
        {
            // The negative spacing makes the three stat rows overlap vertically; with screen_size
            // 1 it is (int)(-9.375) = -9.
            _characteristicsUniversalContainers[i] = new UIVerticalLayout((int)(-150f/16f * screen_size));
            
			//init speed components
            _charSpeedContainers[i] = new UISprite();
            mainToolkit.addSprite(_charSpeedContainers[i]);
            _charSpeedContainers[i].setSize(300 * screen_size, 50 * screen_size);
            
			//init steering components
            _charSteeringContainers[i] = new UISprite();
            mainToolkit.addSprite(_charSteeringContainers[i]);
            _charSteeringContainers[i].setSize(300 * screen_size, 50 * screen_size);
			
			//init health components
            _charHealthContainers[i] = new UISprite();
            mainToolkit.addSprite(_charHealthContainers[i]);
            _charHealthContainers[i].setSize(300 * screen_size, 50 * screen_size);
			
			//init brackets
			//speed
			_characteristicsMotoSpeedBracketsLayouts[i] = new UIHorizontalLayout((int)(4 * screen_size));
            _characteristicsMotoSpeedBracketsLayouts[i].scale = new Vector3(screen_size, screen_size, 1f);
			//steering
            _characteristicsMotoSteeringBracketsLayouts[i] = new UIHorizontalLayout((int)(4 * screen_size));
            _characteristicsMotoSteeringBracketsLayouts[i].scale = new Vector3(screen_size, screen_size, 1f);
			//health
            _characteristicsMotoHealthBracketsLayouts[i] = new UIHorizontalLayout((int)(4 * screen_size));
            _characteristicsMotoHealthBracketsLayouts[i].scale = new Vector3(screen_size, screen_size, 1f);
			
            // Ten brackets is the fixed scale for every chart: bracket j uses menu_part_2.png when
            // j is below the chart value and menu_part_1.png otherwise, so a value of 10 fills the
            // whole row and 0 leaves it empty.
            for(int j = 0; j < 10; j++)
            {
                UISprite _brackets = null;
                if(j < _motoCharts[i][0])
                    _brackets = mainToolkit.addSprite("menu_part_2.png", 0, 0);
                else
                    _brackets = mainToolkit.addSprite("menu_part_1.png", 0, 0);
				_brackets.scale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1f);
                _characteristicsMotoSpeedBracketsLayouts[i].addChild(_brackets);
								
                UISprite _brackets2 = null;
                if(j < _motoCharts[i][1])
                    _brackets2 = mainToolkit.addSprite("menu_part_2.png", 0, 0);
                else
                    _brackets2 = mainToolkit.addSprite("menu_part_1.png", 0, 0);
                _brackets2.scale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1f);
                _characteristicsMotoSteeringBracketsLayouts[i].addChild(_brackets2);
				
                UISprite _brackets3 = null;
                if(j < _motoCharts[i][2])
                    _brackets3 = mainToolkit.addSprite("menu_part_2.png", 0, 0);
                else
                    _brackets3 = mainToolkit.addSprite("menu_part_1.png", 0, 0);
                _brackets3.scale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1f);
                _characteristicsMotoHealthBracketsLayouts[i].addChild(_brackets3);
            }
			
			//init text
            _characteristicsMotoSpeedTexts[i] = text.addTextInstance("SPEED:", 0, 0);
            _characteristicsMotoSpeedTexts[i].textScale = 0.5f * screen_size;
            _characteristicsMotoSpeedTexts[i].parentUIObject = _charSpeedContainers[i];
            _characteristicsMotoSpeedTexts[i].positionFromLeft(-0.3f, -0.3f);
			
            _characteristicsMotoSteeringTexts[i] = text.addTextInstance("STEERING:", 0, 0);
            _characteristicsMotoSteeringTexts[i].textScale = 0.5f * screen_size;
            _characteristicsMotoSteeringTexts[i].parentUIObject = _charSteeringContainers[i];
            _characteristicsMotoSteeringTexts[i].positionFromLeft(-0.3f, -0.3f);

            _characteristicsMotoHealthTexts[i] = text.addTextInstance("HEALTH:", 0, 0);
            _characteristicsMotoHealthTexts[i].textScale = 0.5f * screen_size;
            _characteristicsMotoHealthTexts[i].parentUIObject = _charHealthContainers[i];
            _characteristicsMotoHealthTexts[i].positionFromLeft(-0.3f, -0.3f);
            
			//fit sizes & positions
			//speed
            _characteristicsMotoSpeedBracketsLayouts[i].matchSizeToContentSize();
            _characteristicsMotoSpeedBracketsLayouts[i].scale = new Vector3(screen_size, screen_size, 1f);
            _characteristicsMotoSpeedBracketsLayouts[i].parentUIObject = _charSpeedContainers[i];
            _characteristicsMotoSpeedBracketsLayouts[i].positionFromTop(0f, 0.3f);
			//steering
			_characteristicsMotoSteeringBracketsLayouts[i].matchSizeToContentSize();
            _characteristicsMotoSteeringBracketsLayouts[i].scale = new Vector3(screen_size, screen_size, 1f);
            _characteristicsMotoSteeringBracketsLayouts[i].parentUIObject = _charSteeringContainers[i];
            _characteristicsMotoSteeringBracketsLayouts[i].positionFromTop(0f, 0.3f);
			//health
            _characteristicsMotoHealthBracketsLayouts[i].matchSizeToContentSize();
            _characteristicsMotoHealthBracketsLayouts[i].scale = new Vector3(screen_size, screen_size, 1f);
            _characteristicsMotoHealthBracketsLayouts[i].parentUIObject = _charHealthContainers[i];
            _characteristicsMotoHealthBracketsLayouts[i].positionFromTop(0f, 0.3f);
			
			//add components to universal container
            _characteristicsUniversalContainers[i].addChild(_charSpeedContainers[i]);
            _characteristicsUniversalContainers[i].addChild(_charSteeringContainers[i]);
            _characteristicsUniversalContainers[i].addChild(_charHealthContainers[i]);
            _characteristicsUniversalContainers[i].matchSizeToContentSize();
            // The second argument grows by 1 per bike index, spreading the columns one step apart;
            // scrollCharacteristics later animates them to their final places.
            _characteristicsUniversalContainers[i].positionFromBottom(0.08f, 0 + 1 * i);
        }
		
		_chooseYourBikeText = text.addTextInstance("CHOOSE YOUR BIKE", 0, 0);
		_chooseYourBikeText.textScale = 0.8f * screen_size;		
		_chooseYourBikeText.positionFromTop(0.025f);
		
		_notAvailableText = text.addTextInstance("NOT AVAILABLE\nFOR THIS ENVIRONMENT", 0, 0);
		_notAvailableText.textScale = 0.65f * screen_size;
		_notAvailableText.alignMode = UITextAlignMode.Center;
		_notAvailableText.positionFromTop(0.25f);
		
        _coinsText = text.addTextInstance("COINS:", 0, 0);
        _coinsText.textScale = 0.6f * screen_size;
        _coinsText.positionFromBottomLeft(0.25f, 0.025f);
		
        _costText = text.addTextInstance("COST:", 0, 0);
        _costText.textScale = 0.6f * screen_size;
        _costText.positionFromBottomRight(0.25f, 0.025f);
		
		_motoLock = mainToolkit.addSprite("padlock.png", 0, 0);
		_motoLock.scale = new Vector3(screen_size*0.8f, screen_size*0.8f, 1f);
		_motoLock.positionCenter();
		
		// Both arrows use the same sprite; the previous arrow is turned 180 degrees about Y so it
		// points the other way.
		_prevButton = UIZoomButton.create(mainToolkit, "btn_arrow_select_moto.png", "btn_arrow_select_moto.png", 0, 0);
        _prevButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_prevButton.scale = new Vector3(screen_size, screen_size, 1f);
		_prevButton.eulerAngles = new Vector3(0f, 180f, 0f);
		_prevButton.positionFromBottomLeft(0.32f, 0.05f);
        _prevButton.onTouchUpInside += prevButtonClick;
			
		_nextButton = UIZoomButton.create(mainToolkit, "btn_arrow_select_moto.png", "btn_arrow_select_moto.png", 0, 0);
        _nextButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_nextButton.scale = new Vector3(screen_size, screen_size, 1f);
		_nextButton.positionFromBottomRight(0.32f, 0.05f);
        _nextButton.onTouchUpInside += nextButtonClick;
		
		_backButton = UIZoomButton.create(mainToolkit, "btn_back.png", "btn_back.png", 0, 0);
        _backButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_backButton.scale = new Vector3(screen_size, screen_size, 1f);
		_backButton.positionFromBottomLeft(0.01f, 0.01f);
        _backButton.onTouchUpInside += backButtonClick;
			
		// Go and buy share the bottom-right spot; setNewIndex keeps only one of them unhidden.
		_goButton = UIZoomButton.create(mainToolkit, "btn_go.png", "btn_go.png", 0, 0);
        _goButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_goButton.scale = new Vector3(screen_size, screen_size, 1f);
		_goButton.positionFromBottomRight(0.01f, 0.01f);
        _goButton.onTouchUpInside += goButtonClick;
		
		_buyButton = UIZoomButton.create(mainToolkit, "btn_buy.png", "btn_buy.png", 0, 0);
        _buyButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_buyButton.scale = new Vector3(screen_size, screen_size, 1f);
		_buyButton.positionFromBottomRight(0.01f, 0.01f);
        _buyButton.onTouchUpInside += buyButtonClick;
		
		_shopButton = UIZoomButton.create(mainToolkit, "hud_coin.png", "hud_coin.png", 0, 0);
        _shopButton.initialScale = new Vector3(screen_size, screen_size, 1f);
		_shopButton.scale = new Vector3(screen_size, screen_size, 1f);
		_shopButton.positionFromTopRight(0.16f, 0.04f);
        _shopButton.onTouchUpInside += shopButtonClick;
		
		// Uses the index the screen already holds; while _visible is false, this only stores it.
		setNewIndex(_currentMotorcycle);
    }
	
	/// <summary>
	/// Unlock status picks buy or go and hides the cost and padlock for an unlocked bike.
	/// Environment availability then only fades both buttons to alpha 1 and enables them, or to 0.4
	/// and disables them, over 0.1. It does not change which button is hidden.
	/// </summary>
	public void setNewIndex(int index)
	{
		_currentMotorcycle = index;
		
		if(_visible)
        {
			if(ProgressManager.getMotorcycleUnlockedStatus(index))
			{
				_buyButton.hidden = true;
				_goButton.hidden = false;		
			}
			else
			{
				_buyButton.hidden = false;
				_goButton.hidden = true;		
			}
			
			// The cost text is rewritten even for an unlocked bike, where the next line then hides
			// it.
			_costText.text = "COST: "+ProgressManager.getMotorcycleCost(_currentMotorcycle);		
			_costText.hidden = ProgressManager.getMotorcycleUnlockedStatus(index);
			_motoLock.hidden = ProgressManager.getMotorcycleUnlockedStatus(index);
			
			_coinsText.text = "COINS: "+ProgressManager._coins;
			
			if(CustomEnvironment.getMotoAvailableInEnvironment(index))
			{
				_notAvailableText.hidden = true;
				_goButton.alphaTo(0.1f, 1, Easing.Linear.easeInOut);
				_goButton.disabled = false;
				
				_buyButton.alphaTo(0.1f, 1, Easing.Linear.easeInOut);
				_buyButton.disabled = false;
			}
			else
			{
				_notAvailableText.hidden = false;
				_goButton.alphaTo(0.1f, 0.4f, Easing.Linear.easeInOut);
				_goButton.disabled = true;
				
				_buyButton.alphaTo(0.1f, 0.4f, Easing.Linear.easeInOut);
				_buyButton.disabled = true;
			}	
			scrollCharacteristics();
        }
	}
	
	/// <summary>
	/// Moves every column, not only the chosen one, over 0.36 with sinusoidal easing. Column i is
	/// centred at (0.5 + i - current) of the screen width from the left, so the chosen column sits
	/// in the middle and the others lie whole screen widths away. For example, with current 2,
	/// column 3 is centred at 150% and column 0 at -150%, both off screen. Only x changes; y and z
	/// are kept.
	/// </summary>
	void scrollCharacteristics()
	{
		for(int i = 0; i < _characteristicsUniversalContainers.Length; i++)
		{
			_characteristicsUniversalContainers[i].positionTo(0.36f, new Vector3(
			   UIRelative.xPercentFrom(UIxAnchor.Left, Screen.width, 0.5f + 1 * (i-_currentMotorcycle)) - _characteristicsUniversalContainers[i].width/2,
			_characteristicsUniversalContainers[i].position.y, _characteristicsUniversalContainers[i].position.z),  Easing.Sinusoidal.easeInOut);			
		}
	}
	
	/// <summary>
	/// Flags MenuLogic as being in the main menu and returns to the environment selection layer.
	/// </summary>
	void backButtonClick(UIButton sender)
    {
        _menuLogic.isMainMenu = true;
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
    }
	
    /// <summary>
    /// On a successful purchase the bike models and this screen are refreshed for the same index;
    /// when the purchase fails, the message layer is opened.
    /// </summary>
    void buyButtonClick(UIButton sender)
    {
        bool buttonAnswer = ProgressManager.buyMotorcycle(_currentMotorcycle);
		
		if(buttonAnswer)
		{
	        _menuLogic.updateBikesVisibility();
	        setNewIndex(_currentMotorcycle);
		}
		else
		{
			_menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_MESSAGE);			
		}
    }
	
	void shopButtonClick(UIButton sender)
    {
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_SHOP);
    }
	
    /// <summary>
    /// Only MenuLogic's index is changed here; this handler neither bounds the value nor calls
    /// setNewIndex itself.
    /// </summary>
    void prevButtonClick(UIButton sender)
    {
         _menuLogic.currentSelectedMotorcycleIndex--;
    }
	
    void nextButtonClick(UIButton sender)
    {
         _menuLogic.currentSelectedMotorcycleIndex++;
    }
	
    /// <summary>
    /// Loads the scene named Gameplay; nothing about the chosen bike is passed from this handler.
    /// </summary>
    void goButtonClick(UIButton sender)
    {
         Application.LoadLevel("Gameplay");
    }
	
	/// <summary>
	/// _visible is set first, so the setNewIndex call inside the visible branch refreshes the
	/// screen. The container sprites are not hidden here.
	/// </summary>
	public void setVisibility(bool visible)
    {		
		_visible = visible;
		
		for(int i = 0; i < Motorcycle.TOTAL_TYPES; i++)
		{
			_characteristicsMotoSpeedBracketsLayouts[i].hidden = !visible;
			_characteristicsMotoSteeringBracketsLayouts[i].hidden = !visible;
			_characteristicsMotoHealthBracketsLayouts[i].hidden = !visible;
			
			_characteristicsMotoSpeedTexts[i].hidden = !visible;
			_characteristicsMotoSteeringTexts[i].hidden = !visible;
			_characteristicsMotoHealthTexts[i].hidden = !visible;
		}
		
		_motoLock.hidden = !visible;
		_coinsText.hidden = !visible;
		_costText.hidden = !visible;
		
		_prevButton.hidden = !visible;
		_nextButton.hidden = !visible;
		_goButton.hidden = !visible;
		_backButton.hidden = !visible;
		_buyButton.hidden = !visible;
		
		
		_chooseYourBikeText.hidden = !visible;
		_notAvailableText.hidden = !visible;
          
        _shopButton.hidden = !visible;
		
		// The lines above unhide both go and buy and show notAvailableText. This setNewIndex call
		// must stay after them, so that it hides whichever of those does not apply to the current
		// bike.
		if(visible)
		{
			_menuLogic.updateBikesVisibility();
			setNewIndex(_currentMotorcycle);
        }                  
    }
}
