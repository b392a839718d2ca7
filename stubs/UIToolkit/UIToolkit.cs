// Stand-in for the UI toolkit: the UI object (the size screens are laid out against) and the toolkits that own the UI objects.
using System.Collections.Generic;
using UnityEngine;

public class UI : MonoBehaviour
{
	static int _width, _height;

	// The size positionFrom... and UIRelative lay out against when an object has no parent; the screen's until Init.
	internal static float layoutWidth { get { return _width > 0 ? _width : Screen.width; } }
	internal static float layoutHeight { get { return _height > 0 ? _height : Screen.height; } }

	public void Init(int width, int height) {
		_width = width;
		_height = height;
	}
}

public class UIToolkit : MonoBehaviour
{
	// Toolkits that own objects; a destroyed one compares == null and is dropped.
	static readonly List<UIToolkit> toolkits = new List<UIToolkit>();

	internal readonly List<UIObject> objects = new List<UIObject>();

	public UISprite addSprite(string image) {
		return addSprite(image, 0, 0);
	}

	public UISprite addSprite(string image, int x, int y) {
		UISprite sprite = new UISprite(image, x, y);
		addSprite(sprite);
		return sprite;
	}

	public void addSprite(UISprite sprite) {
		own(sprite);
	}

	internal void own(UIObject o) {
		if (!toolkits.Contains(this)) toolkits.Add(this);
		o.toolkit = this;
		objects.Add(o);
	}

	internal static List<UIToolkit> live() {
		toolkits.RemoveAll(t => t == null);
		return new List<UIToolkit>(toolkits);
	}
}
