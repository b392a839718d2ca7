/*
 * Builds the environment picker. It has a heading, coin and cost texts, a padlock, prev and next
 * arrows, back, go, buy and shop buttons, and one image per environment on a separate toolkit.
 * setNewIndex is the central refresh. It stores the index and, only while _visible, swaps buy for
 * go by unlock status, rewrites the texts and slides the images so the chosen one is centred. It
 * calls _menuLogic.updateBikesVisibility on every call. The arrows only change
 * _menuLogic.currentSelectedEnvironmentIndex. setVisibility records _visible before it refreshes.
 * On hide, it restores the selection that was in use when the screen was shown if the chosen
 * environment is still locked.
 */
using UnityEngine;

public class EnvironmentSelectHUD : MonoBehaviour
{
    public MenuLogic _menuLogic;

    private UITextInstance _coinsText;
    private UITextInstance _costText;
    private UITextInstance _chooseYourEnvironmentText;
    private UIZoomButton _prevButton;
    private UIZoomButton _nextButton;
    private UIZoomButton _backButton;
    private UIZoomButton _goButton;
    private UIZoomButton _buyButton;
    private UIZoomButton _shopButton;
    private UISprite _environmentLock;
    private UISprite[] _environmentSprites;
    private UISprite _lines1;
    private UISprite _lines2;
    private int _currentEnvironment;
    private int _tempEnvironment;
    public bool _visible;
    private float screen_size;

    public void init(ref UIText text, ref UIToolkit mainToolkit, ref UIToolkit additionalEnvironmentToolkit)
    {
        screen_size = _menuLogic.screen_size;

        _chooseYourEnvironmentText = text.addTextInstance("CHOOSE YOUR\nENVIRONMENT");
        _chooseYourEnvironmentText.textScale = 0.8f * screen_size;
        _chooseYourEnvironmentText.positionFromTop(0.01f);

        _coinsText = text.addTextInstance("COINS:");
        _coinsText.textScale = 0.6f * screen_size;
        _coinsText.positionFromBottomLeft(0.25f, 0.025f);

        _costText = text.addTextInstance("COST:");
        _costText.textScale = 0.6f * screen_size;
        _costText.positionFromBottomRight(0.25f, 0.025f);

        _environmentLock = mainToolkit.addSprite("padlock.png");
        _environmentLock.scale = new Vector3(screen_size * 0.8f, screen_size * 0.8f, 1);
        _environmentLock.positionFromCenter(-0.1f, 0);

        _prevButton = UIZoomButton.create(mainToolkit, "btn_arrow_select_moto.png", "btn_arrow_select_moto.png");
        _prevButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _prevButton.scale = new Vector3(screen_size, screen_size, 1);
        // Turning the arrow 180° about y mirrors it, so one image serves as both the left and the
        // right arrow.
        _prevButton.eulerAngles = new Vector3(0, 180, 0);
        _prevButton.positionFromBottomLeft(0.32f, 0.05f);
        _prevButton.onTouchUpInside += prevButtonClick;

        _nextButton = UIZoomButton.create(mainToolkit, "btn_arrow_select_moto.png", "btn_arrow_select_moto.png");
        _nextButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _nextButton.scale = new Vector3(screen_size, screen_size, 1);
        _nextButton.positionFromBottomRight(0.32f, 0.05f);
        _nextButton.onTouchUpInside += nextButtonClick;

        _backButton = UIZoomButton.create(mainToolkit, "btn_back.png", "btn_back.png");
        _backButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _backButton.scale = new Vector3(screen_size, screen_size, 1);
        _backButton.positionFromBottomLeft(0.01f, 0.01f);
        _backButton.onTouchUpInside += backButtonClick;

        _goButton = UIZoomButton.create(mainToolkit, "btn_next.png", "btn_next.png");
        _goButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _goButton.scale = new Vector3(screen_size, screen_size, 1);
        _goButton.positionFromBottomRight(0.01f, 0.01f);
        _goButton.onTouchUpInside += goButtonClick;

        _buyButton = UIZoomButton.create(mainToolkit, "btn_buy.png", "btn_buy.png");
        _buyButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _buyButton.scale = new Vector3(screen_size, screen_size, 1);
        // Buy sits at the same spot as go; setNewIndex keeps exactly one of the two shown while
        // the screen is visible.
        _buyButton.positionFromBottomRight(0.01f, 0.01f);
        _buyButton.onTouchUpInside += buyButtonClick;

        _shopButton = UIZoomButton.create(mainToolkit, "hud_coin.png", "hud_coin.png");
        _shopButton.initialScale = new Vector3(screen_size, screen_size, 1);
        _shopButton.scale = new Vector3(screen_size, screen_size, 1);
        _shopButton.positionFromTopRight(0.16f, 0.04f);
        _shopButton.onTouchUpInside += shopButtonClick;


        UISprite dummy = new UISprite();
        additionalEnvironmentToolkit.addSprite(dummy);

        _environmentSprites = new UISprite[CustomEnvironment.TOTAL_TYPES];
        _environmentSprites[0] = additionalEnvironmentToolkit.addSprite("env_img_1.png");
        _environmentSprites[1] = additionalEnvironmentToolkit.addSprite("env_img_2.png");
        _environmentSprites[2] = additionalEnvironmentToolkit.addSprite("env_img_3.png");

        for (int i = 0; i < _environmentSprites.Length; i++)
        {
            // Centring every anchor and putting the origin at the image centre makes the 90°
            // rotation and the scaling pivot on the middle of each image.
            UIAnchorInfo aInfo = new UIAnchorInfo();
            aInfo.OriginUIxAnchor = UIxAnchor.Center;
            aInfo.OriginUIyAnchor = UIyAnchor.Center;
            aInfo.ParentUIxAnchor = UIxAnchor.Center;
            aInfo.ParentUIyAnchor = UIyAnchor.Center;
            aInfo.UIxAnchor = UIxAnchor.Center;
            aInfo.UIyAnchor = UIyAnchor.Center;
            _environmentSprites[i].anchorInfo = aInfo;
            _environmentSprites[i].gameObjectOriginInCenter = true;

            // Position, scale and rotation are applied between beginUpdates and endUpdates, with
            // updateTransform pushing the combined result.
            _environmentSprites[i].beginUpdates();

            // Places each image one screen width further right than the previous one, at the same
            // height as the padlock.
            _environmentSprites[i].positionFromCenter(-0.1f, 0.5f + 1 * i);

            // Scales by the shorter screen side against 800; a 1280x720 screen gives 720 / 800 =
            // 0.9 on both axes.
            int screenWidthHeight = Screen.width > Screen.height ? Screen.height : Screen.width;
            _environmentSprites[i].scale = new Vector3(screenWidthHeight / 800f, screenWidthHeight / 800f, 1);
            // Only the first two images are turned 90° about z; the third keeps its orientation.
            if (i == 1 || i == 0)
                _environmentSprites[i].eulerAngles = new Vector3(0, 0, 90);
            _environmentSprites[i].updateTransform();
            _environmentSprites[i].endUpdates();
        }

        // Usually runs while _visible is still false, so only the bikes visibility update takes
        // effect here.
        setNewIndex(_currentEnvironment);
    }

    public void setNewIndex(int index)
    {
        _currentEnvironment = index;

        // The gate matters because the branches below set hidden = false, which would reveal
        // elements while the rest of the screen is hidden.
        if (_visible)
        {
            bool unlocked = ProgressManager.getEnvironmentUnlockedStatus(index);
            if (unlocked)
            {
                _buyButton.hidden = true;
                _goButton.hidden = false;
            }
            else
            {
                _buyButton.hidden = false;
                _goButton.hidden = true;
            }

            _costText.text = "COST: " + ProgressManager.getEnvironmentCost(_currentEnvironment);
            // The cost text and the padlock appear only for a locked environment.
            _costText.hidden = unlocked;
            _environmentLock.hidden = unlocked;
            _coinsText.text = "COINS: " + ProgressManager._coins;

            scrollEnvironmentSprites();
        }
        _menuLogic.updateBikesVisibility();
    }

    private void scrollEnvironmentSprites()
    {
        for (int i = 0; i < _environmentSprites.Length; i++)
        {
            // Targets x at (0.5 + i - current) screen widths from the left edge, keeping y and z,
            // over 0.36 s. With current 1, image 0 goes to -0.5 (off left), image 1 to the centre
            // and image 2 to 1.5 (off right).
            _environmentSprites[i].positionTo(0.36f, 
				new Vector3(UIRelative.xPercentFrom(UIxAnchor.Left, Screen.width, 0.5f +  1 * (i - _currentEnvironment)), _environmentSprites[i].position.y, _environmentSprites[i].position.z), 
                Easing.Sinusoidal.easeInOut);
        }
    }

    private void backButtonClick(UIButton sender)
    {
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_MAIN_MENU);
    }

    private void buyButtonClick(UIButton sender)
    {
        // On success the HUD is refreshed to show the go button; on failure it opens the message layer.
        bool buyStatus = ProgressManager.buyEnvironment(_currentEnvironment);
        if (buyStatus == true)
        {
            setNewIndex(_currentEnvironment);
        }
        else
        {
            _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_MESSAGE);
        }
    }

    private void shopButtonClick(UIButton sender)
    {
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_SHOP);
    }

    private void prevButtonClick(UIButton sender)
    {
        // This only changes the shared index; the images and buttons here move when setNewIndex is
        // next called.
        _menuLogic.currentSelectedEnvironmentIndex--;
    }

    private void nextButtonClick(UIButton sender)
    {
        _menuLogic.currentSelectedEnvironmentIndex++;
    }

    private void goButtonClick(UIButton sender)
    {
        // Cleared before moving on to the motorcycle select layer.
        _menuLogic.isMainMenu = false;
        _menuLogic._menuUI.setActiveLayer(MenuUI.LAYER_MOTORCYCLE_SELECT);
    }

    public void setVisibility(bool visible)
    {
        // Must be set before the setNewIndex call below, which checks it.
        _visible = visible;
        foreach (UISprite sprite in _environmentSprites) sprite.hidden = !visible;
        _environmentLock.hidden = !visible;
        _coinsText.hidden = !visible;
        _costText.hidden = !visible;
        _prevButton.hidden = !visible;
        _nextButton.hidden = !visible;
        // Go and buy are both shown here; setNewIndex then hides the one that does not apply.
        _goButton.hidden = !visible;
        _backButton.hidden = !visible;
        _buyButton.hidden = !visible;
        _chooseYourEnvironmentText.hidden = !visible;
        _shopButton.hidden = !visible;

        if (visible)
        {
            // Remembers the environment in use, so a locked pick can be undone on hide.
            _tempEnvironment = CustomEnvironment._type;
            setNewIndex(_currentEnvironment);
        }
        else
        {
            _menuLogic._menuUI.startFadingVisible();
            // Leaving while a locked environment is selected puts the selection back to the one
            // saved on show and resets the saved value to 0.
            if (ProgressManager._environmentStatus[_currentEnvironment] == false)
            {
                _menuLogic.currentSelectedEnvironmentIndex = _tempEnvironment;
                _tempEnvironment = 0;
            }
        }

    }
}
