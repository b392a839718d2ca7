// Stand-in for the UI toolkit: the base of every screen-space object (place, size, colour, parent, positionFrom..., animations) and UIRelative.
using System;
using UnityEngine;

public enum UIxAnchor { Left, Right, Center }
public enum UIyAnchor { Top, Bottom, Center }

// Held as set; where an object's position lies is told by gameObjectOriginInCenter.
public struct UIAnchorInfo
{
	public UIxAnchor OriginUIxAnchor;
	public UIyAnchor OriginUIyAnchor;
	public UIxAnchor ParentUIxAnchor;
	public UIyAnchor ParentUIyAnchor;
	public UIxAnchor UIxAnchor;
	public UIyAnchor UIyAnchor;
}

// Distances in pixels from the left edge (x) and down from the top edge (y) of an area of the given size.
public static class UIRelative
{
	public static float xPercentFrom(UIxAnchor anchor, float width, float percentOffset) {
		float inset = width * percentOffset;
		if (anchor == UIxAnchor.Left) return inset;
		if (anchor == UIxAnchor.Right) return width - inset;
		return width / 2f + inset;
	}

	public static float yPercentFrom(UIyAnchor anchor, float height, float percentOffset) {
		float inset = height * percentOffset;
		if (anchor == UIyAnchor.Top) return inset;
		if (anchor == UIyAnchor.Bottom) return height - inset;
		return height / 2f + inset;
	}
}

// Screen space as the toolkit has it: x grows to the right from the left edge, y grows upwards from the top edge,
// so a point d pixels below the top has y = -d. position is the top-left corner, or the centre with gameObjectOriginInCenter.
public class UIObject
{
	static int made;
	internal readonly int serial;
	internal UIToolkit toolkit;
	internal float baseWidth, baseHeight;

	Vector3 _localPosition;
	UIObject _parent;
	// The last positionFrom... call, made again when a text's size changes; moving the object by hand drops it.
	Action _anchor;
	bool _hidden;
	readonly UIAnimation[] running = new UIAnimation[3];

	public Vector3 scale = Vector3.one;
	public Vector3 eulerAngles;
	public Color color = Color.white;
	public UIAnchorInfo anchorInfo;
	public bool gameObjectOriginInCenter;

	public UIObject() {
		serial = ++made;
	}

	public virtual bool hidden {
		get { return _hidden; }
		set { _hidden = value; }
	}

	// Relative to the parent's position; the same as position without a parent.
	public Vector3 localPosition {
		get { return _localPosition; }
		set {
			_anchor = null;
			_localPosition = value;
		}
	}

	public Vector3 position {
		get { return _parent == null ? _localPosition : _parent.position + _localPosition; }
		set {
			_anchor = null;
			moveTo(value);
		}
	}

	void moveTo(Vector3 p) {
		_localPosition = _parent == null ? p : p - _parent.position;
	}

	// Setting it keeps the object where it is on the screen; moving the parent then moves the object along.
	public UIObject parentUIObject {
		get { return _parent; }
		set {
			Vector3 p = position;
			_parent = value;
			position = p;
		}
	}

	internal virtual float unscaledWidth { get { return baseWidth; } }
	internal virtual float unscaledHeight { get { return baseHeight; } }

	public float width { get { return unscaledWidth * Math.Abs(scale.x); } }
	public float height { get { return unscaledHeight * Math.Abs(scale.y); } }

	internal float alpha {
		get { return color.a; }
		set {
			Color c = color;
			c.a = value;
			color = c;
		}
	}

	// The toolkit batches transform changes between these; here every change applies at once.
	public void beginUpdates() { }
	public void endUpdates() { }
	public void updateTransform() { }

	// The rectangle on the screen, in pixels from the left edge and down from the top edge.
	internal float rectLeft { get { return position.x - (gameObjectOriginInCenter ? width / 2f : 0f); } }
	internal float rectTop { get { return -position.y - (gameObjectOriginInCenter ? height / 2f : 0f); } }

	internal void placeRect(float left, float top) {
		float x = left + (gameObjectOriginInCenter ? width / 2f : 0f);
		float y = -top - (gameObjectOriginInCenter ? height / 2f : 0f);
		moveTo(new Vector3(x, y, position.z));
	}

	internal void reanchor() {
		if (_anchor != null) _anchor();
	}

	internal bool contains(float x, float y) {
		return x >= rectLeft && x <= rectLeft + width && y >= rectTop && y <= rectTop + height;
	}

	// The area positionFrom... lays out in: the parent's rectangle, or the screen's size set by UI.Init.
	void area(out float left, out float top, out float w, out float h) {
		if (_parent != null) {
			left = _parent.rectLeft;
			top = _parent.rectTop;
			w = _parent.width;
			h = _parent.height;
		} else {
			left = 0f;
			top = 0f;
			w = UI.layoutWidth;
			h = UI.layoutHeight;
		}
	}

	// Places the object by percent of the area: x from its left, right or centre, y from its top, bottom or centre
	// (centre offsets grow to the right and downwards), each edge or centre of the object on that line.
	internal void place(UIxAnchor xAnchor, float xPercent, UIyAnchor yAnchor, float yPercent) {
		_anchor = () => place(xAnchor, xPercent, yAnchor, yPercent);
		float left, top, w, h;
		area(out left, out top, out w, out h);
		float x = left + UIRelative.xPercentFrom(xAnchor, w, xPercent);
		float y = top + UIRelative.yPercentFrom(yAnchor, h, yPercent);
		if (xAnchor == UIxAnchor.Right) x -= width;
		else if (xAnchor == UIxAnchor.Center) x -= width / 2f;
		if (yAnchor == UIyAnchor.Bottom) y -= height;
		else if (yAnchor == UIyAnchor.Center) y -= height / 2f;
		placeRect(x, y);
	}

	// Pixels from the area's left or right edge, centred vertically.
	internal void placePixels(bool fromLeft, int pixels) {
		_anchor = () => placePixels(fromLeft, pixels);
		float left, top, w, h;
		area(out left, out top, out w, out h);
		float x = fromLeft ? left + pixels : left + w - pixels - width;
		placeRect(x, top + h / 2f - height / 2f);
	}

	public void positionCenter() { place(UIxAnchor.Center, 0f, UIyAnchor.Center, 0f); }
	public void positionFromCenter(float percentFromTop, float percentFromLeft) { place(UIxAnchor.Center, percentFromLeft, UIyAnchor.Center, percentFromTop); }
	public void positionFromTop(float percentFromTop) { positionFromTop(percentFromTop, 0f); }
	public void positionFromTop(float percentFromTop, float percentFromLeft) { place(UIxAnchor.Center, percentFromLeft, UIyAnchor.Top, percentFromTop); }
	public void positionFromBottom(float percentFromBottom) { positionFromBottom(percentFromBottom, 0f); }
	public void positionFromBottom(float percentFromBottom, float percentFromLeft) { place(UIxAnchor.Center, percentFromLeft, UIyAnchor.Bottom, percentFromBottom); }
	public void positionFromLeft(float percentFromTop) { positionFromLeft(percentFromTop, 0f); }
	public void positionFromLeft(float percentFromTop, float percentFromLeft) { place(UIxAnchor.Left, percentFromLeft, UIyAnchor.Center, percentFromTop); }
	public void positionFromTopLeft(float percentFromTop, float percentFromLeft) { place(UIxAnchor.Left, percentFromLeft, UIyAnchor.Top, percentFromTop); }
	public void positionFromTopRight(float percentFromTop, float percentFromRight) { place(UIxAnchor.Right, percentFromRight, UIyAnchor.Top, percentFromTop); }
	public void positionFromBottomLeft(float percentFromBottom, float percentFromLeft) { place(UIxAnchor.Left, percentFromLeft, UIyAnchor.Bottom, percentFromBottom); }
	public void positionFromBottomRight(float percentFromBottom, float percentFromRight) { place(UIxAnchor.Right, percentFromRight, UIyAnchor.Bottom, percentFromBottom); }

	// Each runs over the duration along the easing curve; a new one of a kind ends the running one of that kind.
	public UIAnimation alphaTo(float duration, float target, Func<float, float> ease) {
		return animate(UIAnimation.Property.Alpha, duration, new Vector3(target, 0f, 0f), ease);
	}

	public UIAnimation positionTo(float duration, Vector3 target, Func<float, float> ease) {
		return animate(UIAnimation.Property.Position, duration, target, ease);
	}

	public UIAnimation scaleTo(float duration, Vector3 target, Func<float, float> ease) {
		return animate(UIAnimation.Property.Scale, duration, target, ease);
	}

	UIAnimation animate(UIAnimation.Property property, float duration, Vector3 target, Func<float, float> ease) {
		int k = (int)property;
		if (running[k] != null) running[k].stop();
		running[k] = new UIAnimation(this, property, duration, target, ease);
		return running[k];
	}
}
