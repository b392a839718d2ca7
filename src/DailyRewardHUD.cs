/*
 * Builds and shows the daily reward screen: a logo, two divider lines, a heading, an info line, a
 * next button, and a horizontally scrollable row of reward cards, one per day. init must run
 * first. It creates the fixed elements and an empty layout, and it allocates the two lists that
 * setVisibility walks. fillRewardsLayout then adds one card per entry in
 * ProgressManager._dailyRewards, marks the card at ProgressManager._rewardCounter, and scrolls the
 * row toward that card. setVisibility hides or shows every piece together, including each card
 * part kept in the lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardHUD : MonoBehaviour
{
    public MenuLogic _menuLogic;

    private UISprite _gameLogo;
    private UIZoomButton _backButton;
    private UISprite _lines1;
    private UISprite _lines2;
    private UITextInstance _dailyRewardText;
    private UITextInstance _rewardInfoText;
    private UIScrollableHorizontalLayout _rewardsLayout;
    private List<UISprite> _rewardsSprites;
    private List<UITextInstance> _rewardsTexts;
    private float screen_size;
    private float mainRewardContainerWidth;

    public void init(ref UIText text, ref UIToolkit mainToolkit)
    {
        screen_size = _menuLogic.screen_size;
        _gameLogo = mainToolkit.addSprite("game_name_v2.png");
        // Scales the logo to about the screen width, with x scale 0.05 larger than y; a 1280-wide
        // screen and a 640-wide logo give (2.05, 2, 1).
        _gameLogo.scale = new Vector3(Screen.width / _gameLogo.width + 0.05f, Screen.width / _gameLogo.width, 1);
        _gameLogo.positionFromTop(0.1f);
        _lines1 = mainToolkit.addSprite("menu_line.png");

        _lines1.positionFromBottom(0.33f);
        _lines2 = mainToolkit.addSprite("menu_line.png");

        // The 180° turn about x mirrors the second line vertically, so the two lines bracket the
        // heading and cards from above and below.
        _lines2.eulerAngles = new Vector3(180, 0, 0);
        _lines2.positionFromTop(0.36f);

        _dailyRewardText = text.addTextInstance("DAILY REWARD");
        _dailyRewardText.textScale = screen_size * 0.8f;
        _dailyRewardText.positionFromTop(0.365f);

        _rewardInfoText = text.addTextInstance("COME TOMORROW AND EARN MORE");
        _rewardInfoText.textScale = 0.45f * screen_size;
        _rewardInfoText.positionFromBottom(0.38f);

        _backButton = UIZoomButton.create(mainToolkit, "btn_next.png", "btn_next.png");
        _backButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _backButton.scale = new Vector3(screen_size, screen_size, 1);
        _backButton.positionFromBottom(0.05f);
        _backButton.onTouchUpInside += backButtonClick;


        _rewardsSprites = new List<UISprite>();
        _rewardsTexts = new List<UITextInstance>();
        // 40 * screen_size is the gap between children; the scroll offset in fillRewardsLayout
        // uses the same 40 per step.
        _rewardsLayout = new UIScrollableHorizontalLayout((int)(40 * screen_size));
        // The height of 115 * screen_size matches the spacers added around the cards.
        _rewardsLayout.setSize(Screen.width, 115 * screen_size);
        _rewardsLayout.positionCenter();
    }

    public void fillRewardsLayout(ref UIText text, ref UIToolkit mainToolkit)
    {
        for (int i = 0; i < ProgressManager._dailyRewards.Length; i++)
        {
            UISprite sprite = null;
            // Only the card for the current reward day gets the alternate background.
            if (i == ProgressManager._rewardCounter)
                sprite = mainToolkit.addSprite("menu_ach_2.png");
            else
                sprite = mainToolkit.addSprite("menu_ach_1.png");
            sprite.scale = new Vector3(screen_size, screen_size, 1);

            UITextInstance dayText = text.addTextInstance("DAY " + (i + 1));
            dayText.textScale = 0.5f * screen_size;
            dayText.parentUIObject = sprite;
            dayText.positionFromTop(0.1f);

            // Created with a placeholder and then given the real amount from _dailyRewards for
            // that day.
            UITextInstance rewardValueText = text.addTextInstance("0");
            rewardValueText.textScale = 1f * screen_size;
            rewardValueText.text = ProgressManager._dailyRewards[i].ToString();
            rewardValueText.parentUIObject = sprite;
            rewardValueText.positionCenter();

            UISprite sprite1 = mainToolkit.addSprite("hud_coin.png");
            sprite1.scale = new Vector3(screen_size, screen_size, 1);
            sprite1.parentUIObject = sprite;
            sprite1.pixelsFromRight(15);

            UISprite sprite2 = null;
            // Days after the current counter get rew_1; the current day and earlier days get
            // rew_2.
            if (i > ProgressManager._rewardCounter)
                sprite2 = mainToolkit.addSprite("rew_1.png");
            else
                sprite2 = mainToolkit.addSprite("rew_2.png");
            sprite2.scale = new Vector3(screen_size, screen_size, 1);
            sprite2.parentUIObject = sprite;
            sprite2.pixelsFromLeft(-5);

            // The leading spacer, together with the trailing one added after the loop, pads both
            // ends by 60 * screen_size so the first and last cards are not flush with the layout
            // edges.
            if (i == 0)
            {
                _rewardsLayout.addChild(new UISpacer((int)(60 * screen_size), (int)(115 * screen_size)));
            }
            _rewardsLayout.addChild(sprite);
            // Each card adds three sprites and two texts to the lists, so setVisibility reaches
            // parts that are only parented to the card and are not layout children.
            _rewardsSprites.Add(sprite);
            _rewardsSprites.Add(sprite1);
            _rewardsSprites.Add(sprite2);
            _rewardsTexts.Add(dayText);
            _rewardsTexts.Add(rewardValueText);
            // Overwritten on each pass, so it ends up holding the width of the last card.
            mainRewardContainerWidth = sprite.width;
        }

        _rewardsLayout.addChild(new UISpacer((int)(60 * screen_size), (int)(115 * screen_size)));
        _rewardsLayout.positionCenter();
        // Moves left by (320 + 40) * screen_size per earlier day, with each term truncated to int.
        // For screen_size 1 and _rewardCounter 3, that is -960 - 120 = -1080.
        _rewardsLayout.scrollTo((int)(-320 * screen_size) * ProgressManager._rewardCounter - (int)(40 * screen_size) * ProgressManager._rewardCounter, true);
    }

    private void backButtonClick(UIButton sender)
    {
        // The same layer the main menu play button opens when no reward is due.
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_ENVIRONMENT_SELECT);
    }

    public void setVisibility(bool visible)
    {
        _gameLogo.hidden = !visible;
        _backButton.hidden = !visible;
        _dailyRewardText.hidden = !visible;
        _rewardInfoText.hidden = !visible;
        _lines1.hidden = !visible;
        _lines2.hidden = !visible;
        // These loops only reach cards created by fillRewardsLayout; before that call both lists
        // are empty.
        for (int i = 0; i < _rewardsSprites.Count; i++) _rewardsSprites[i].hidden = !visible;
        for (int i = 0; i < _rewardsTexts.Count; i++) _rewardsTexts[i].hidden = !visible;
        _rewardsLayout.hidden = !visible;
    }
}
