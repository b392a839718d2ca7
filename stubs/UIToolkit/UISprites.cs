// Stand-in for the UI toolkit: sprites (blank placeholders of one size), buttons, the zoom button, the progress bar and the spacer.
using System;
using UnityEngine;

public class UISprite : UIObject
{
	// There is no art: every image is a blank placeholder of this many pixels square (before scale).
	internal const float PLACEHOLDER_SIZE = 64f;

	// The image shown; null for an empty sprite (made with new UISprite()), which draws nothing.
	internal string image;

	public UISprite() { }

	internal UISprite(string image, int x, int y) {
		this.image = image;
		baseWidth = PLACEHOLDER_SIZE;
		baseHeight = PLACEHOLDER_SIZE;
		position = new Vector3(x, -y, 0f);
	}

	public void setSize(float width, float height) {
		baseWidth = width;
		baseHeight = height;
	}

	public void pixelsFromLeft(int pixels) { placePixels(true, pixels); }
	public void pixelsFromRight(int pixels) { placePixels(false, pixels); }
}

public class UISpacer : UISprite
{
	public UISpacer(int width, int height) {
		baseWidth = width;
		baseHeight = height;
	}
}

public class UIButton : UISprite
{
	internal string highlightedImage;

	public bool disabled;

	public event Action<UIButton> onTouchDown;
	public event Action<UIButton> onTouchUpInside;
	public event Action<UIButton> onTouchUp;

	internal UIButton(string image, string highlightedImage, int x, int y) : base(image, x, y) {
		this.highlightedImage = highlightedImage;
	}

	public static UIButton create(UIToolkit manager, string image, string highlightedImage, int x, int y) {
		UIButton button = new UIButton(image, highlightedImage, x, y);
		manager.own(button);
		return button;
	}

	public void setSpriteImage(string image) {
		this.image = image;
	}

	// A hidden or disabled button, or one whose toolkit is gone, takes no touch.
	bool touchable { get { return !hidden && !disabled && toolkit != null; } }

	internal void touchDown() {
		if (!touchable) return;
		if (onTouchDown != null) onTouchDown(this);
	}

	// The finger lifted inside the button.
	internal void touchUp() {
		if (!touchable) return;
		if (onTouchUpInside != null) onTouchUpInside(this);
		if (onTouchUp != null) onTouchUp(this);
	}
}

public class UIZoomButton : UIButton
{
	public Vector3 initialScale = Vector3.one;

	UIZoomButton(string image, string highlightedImage, int x, int y) : base(image, highlightedImage, x, y) { }

	public static UIZoomButton create(UIToolkit manager, string image, string highlightedImage) {
		return create(manager, image, highlightedImage, 0, 0);
	}

	public static new UIZoomButton create(UIToolkit manager, string image, string highlightedImage, int x, int y) {
		UIZoomButton button = new UIZoomButton(image, highlightedImage, x, y);
		manager.own(button);
		return button;
	}
}

public class UIProgressBar : UISprite
{
	float _value;

	public bool resizeTextureOnChange;

	UIProgressBar(string image, int x, int y) : base(image, x, y) { }

	public static UIProgressBar create(UIToolkit manager, string image, int x, int y, bool rightToLeft, int depth, float scale) {
		UIProgressBar bar = new UIProgressBar(image, x, y);
		bar.scale = new Vector3(scale, scale, 1f);
		manager.own(bar);
		return bar;
	}

	// From 0 to 1.
	public float value {
		get { return _value; }
		set { _value = Mathf.Clamp01(value); }
	}
}
