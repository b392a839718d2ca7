/*
 * Builds the achievements screen: a title, one tile per achievement with a caption, two vertical
 * columns and a back button. init creates everything once and picks each tile's image from the
 * saved unlock status in ProgressManager. setVisibility later shows or hides the whole set. The
 * back button returns the menu to the main layer. init must run before setVisibility, since the
 * lists and widgets are only created there.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsHUD : MonoBehaviour 
{
	public MenuLogic _menuLogic;
	
	/// <summary>
	/// These two lists are filled in the same loop, so entry i of each belongs to achievement i;
	/// setVisibility walks both.
	/// </summary>
	private List <UISprite> _achievements;
	private List <UITextInstance> _achievementTexts;
	
	private UIVerticalLayout _column1;
	private UIVerticalLayout _column2;
	
	private UIZoomButton _backButton;
	
	private UITextInstance _achievementsText;

	public void init(ref UIText text, ref UIToolkit mainToolkit) {
		
        _column1 = new UIVerticalLayout(20);
        _column2 = new UIVerticalLayout(20);
		
		_achievementsText = text.addTextInstance("ACHIEVEMENTS",0,0);
		_achievementsText.textScale = 1f;
		_achievementsText.alignMode = UITextAlignMode.Center;
		_achievementsText.positionFromTop(0.075f);
		
		_achievements = new List <UISprite>();
		_achievementTexts = new List <UITextInstance>();
		// Indices 0 to 3 go into the first column and every later index into the second. The
		// unlocked image is used when the saved status for the index is true.
		for (int i = 0; i < Achievement.TOTAL_ACHIEVEMENTS; i++) {
			UISprite tile = null;
			if(ProgressManager.getAchievementStatus(i)) tile = mainToolkit.addSprite("menu_ach_2.png",0,0);
			else tile = mainToolkit.addSprite("menu_ach_1.png",0,0);
			if (i < 4) _column1.addChild(tile);
			else _column2.addChild(tile);
			// An index with no matching case keeps the empty string, which gives a tile with a
			// blank caption.
			string _text = string.Empty;
			switch (i) {
            case Achievement.ACHIEVEMENT_HIT_THE_COP:
					_text = "HIT THE COP";
					break;
			case Achievement.ACHIEVEMENT_COLLECT_500_COINS:
					_text = "COLLECT\n500 COINS";
					break;
			case Achievement.ACHIEVEMENT_COLLECT_1000_COINS:
					_text = "COLLECT\n1000 COINS";
					break;
			case Achievement.ACHIEVEMENT_COLLECT_2000_COINS:
					_text = "COLLECT\n2000 COINS";
					break;
			case Achievement.ACHIEVEMENT_FIRST_BLOOD:
					_text = "FIRST BLOOD";
					break;
			case Achievement.ACHIEVEMENT_DRIVE_100_MILES:
					_text = "DRIVE\n100 MILES";
					break;
			case Achievement.ACHIEVEMENT_DRIVE_300_MILES:
					_text = "DRIVE\n300 MILES";
					break;
			case Achievement.ACHIEVEMENT_TWO_MILES_WITHOUT_HIT:
					_text = "TWO MILES\nWITHOUT HIT";
					break;
			}
		
			UITextInstance caption = text.addTextInstance(_text,0,0);
			caption.textScale = 0.75f;
			caption.alignMode = UITextAlignMode.Center;
			// The caption is parented to the tile before positionCenter, so it centers on its tile
			// rather than on the screen.
			caption.parentUIObject = tile;
			caption.positionCenter();
			// add it to our list
			_achievements.Add(tile);
			_achievementTexts.Add(caption);
		}
		
		// Each column is sized to its content before positioning, so the mirrored offsets of -0.25
		// and 0.25 place the two columns evenly about the center.
		this._column1.matchSizeToContentSize();
		this._column1.positionFromCenter(0f,-0.25f);
		
		this._column2.matchSizeToContentSize();
		this._column2.positionFromCenter(0f,0.25f);
		
		this._backButton = UIZoomButton.create(mainToolkit,"btn_back.png","btn_back.png",0,0);
		this._backButton.positionFromBottom(0.05f);
		this._backButton.onTouchUpInside += backButtonClick;
	}
	
	private void backButtonClick(UIButton sender) {
		_menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_MAIN_MENU);
	}
	
	public void setVisibility(bool visible) {
		foreach (UISprite a in this._achievements) {
			a.hidden = !visible;
		}
		foreach (UITextInstance a in this._achievementTexts) {
			a.hidden = !visible;
		}
		this._backButton.hidden = !visible;
		this._achievementsText.hidden = !visible;
	}
}
