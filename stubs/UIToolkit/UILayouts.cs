// Stand-in for the UI toolkit: layouts that line their children up in a row or a column with their spacing.
using System;
using System.Collections.Generic;

public abstract class UILayout : UIObject
{
	internal readonly List<UISprite> children = new List<UISprite>();
	protected readonly int spacing;

	protected UILayout(int spacing) {
		this.spacing = spacing;
	}

	// Hiding or showing a layout does the same to its children.
	public override bool hidden {
		get { return base.hidden; }
		set {
			base.hidden = value;
			foreach (UISprite child in children) child.hidden = value;
		}
	}

	// The children become the layout's: they move with it.
	public void addChild(params UISprite[] sprites) {
		foreach (UISprite child in sprites) {
			child.parentUIObject = this;
			children.Add(child);
		}
		layoutChildren();
	}

	// The layout takes the size of the lined-up children.
	public void matchSizeToContentSize() {
		layoutChildren();
		baseWidth = contentWidth;
		baseHeight = contentHeight;
	}

	internal abstract void layoutChildren();
	internal abstract float contentWidth { get; }
	internal abstract float contentHeight { get; }

	protected float sum(Func<UISprite, float> size) {
		float total = 0f;
		foreach (UISprite child in children) total += size(child);
		return children.Count == 0 ? 0f : total + spacing * (children.Count - 1);
	}

	protected float max(Func<UISprite, float> size) {
		float most = 0f;
		foreach (UISprite child in children) most = Math.Max(most, size(child));
		return most;
	}
}

// Children left to right from the layout's top-left corner, tops aligned.
public class UIHorizontalLayout : UILayout
{
	internal float offset;

	public UIHorizontalLayout(int spacing) : base(spacing) { }

	internal override void layoutChildren() {
		float x = offset;
		foreach (UISprite child in children) {
			child.placeRect(rectLeft + x, rectTop);
			x += child.width + spacing;
		}
	}

	internal override float contentWidth { get { return sum(c => c.width); } }
	internal override float contentHeight { get { return max(c => c.height); } }
}

// Children top to bottom from the layout's top-left corner, left edges aligned.
public class UIVerticalLayout : UILayout
{
	public UIVerticalLayout(int spacing) : base(spacing) { }

	internal override void layoutChildren() {
		float y = 0f;
		foreach (UISprite child in children) {
			child.placeRect(rectLeft, rectTop + y);
			y += child.height + spacing;
		}
	}

	internal override float contentWidth { get { return max(c => c.width); } }
	internal override float contentHeight { get { return sum(c => c.height); } }
}

// A row of a set size whose children scroll sideways: scrollTo shifts them by the offset (negative is to the left), at once.
public class UIScrollableHorizontalLayout : UIHorizontalLayout
{
	public UIScrollableHorizontalLayout(int spacing) : base(spacing) { }

	public void setSize(float width, float height) {
		baseWidth = width;
		baseHeight = height;
	}

	public void scrollTo(int newOffset, bool animated) {
		offset = newOffset;
		layoutChildren();
	}
}
