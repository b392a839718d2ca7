// Stand-in for the UI toolkit: a font (UIText) and the texts made with it (UITextInstance), sized by a fixed glyph box.
using System;
using UnityEngine;

public enum UITextAlignMode { Left, Center, Right }

public class UIText
{
	internal readonly UIToolkit toolkit;

	public UIText(UIToolkit manager, string fontName, string textureName) {
		toolkit = manager;
	}

	public UITextInstance addTextInstance(string text) {
		return addTextInstance(text, 0f, 0f);
	}

	public UITextInstance addTextInstance(string text, float xPos, float yPos) {
		return new UITextInstance(this, text, xPos, yPos, 1f, 1, Color.white);
	}
}

public class UITextInstance : UIObject
{
	// Each character takes this box at textScale 1 (there is no font art).
	internal const float CHAR_WIDTH = 20f;
	internal const float LINE_HEIGHT = 32f;

	string _text;
	float _textScale;

	// Changing the words or their scale changes the size; a text placed by positionFrom... is placed again by it.
	public string text {
		get { return _text; }
		set {
			_text = value;
			reanchor();
		}
	}

	public float textScale {
		get { return _textScale; }
		set {
			_textScale = value;
			reanchor();
		}
	}
	public UITextAlignMode alignMode = UITextAlignMode.Left;

	public UITextInstance(UIText parentText, string text, float xPos, float yPos, float scale, int depth)
		: this(parentText, text, xPos, yPos, scale, depth, Color.white) { }

	public UITextInstance(UIText parentText, string text, float xPos, float yPos, float scale, int depth, Color color) {
		this.text = text;
		textScale = scale;
		this.color = color;
		position = new Vector3(xPos, -yPos, depth);
		parentText.toolkit.own(this);
	}

	string[] lines { get { return (_text ?? "").Split('\n'); } }

	internal override float unscaledWidth {
		get {
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.Length);
			return longest * CHAR_WIDTH * textScale;
		}
	}

	internal override float unscaledHeight { get { return lines.Length * LINE_HEIGHT * textScale; } }
}
