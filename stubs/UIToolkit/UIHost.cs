// Stand-in for the UI toolkit: the host side (what is shown, and a finger pressing a button) for the example and the tests.
using System.Collections.Generic;
using System.Globalization;

public static class UIHost
{
	// Every object of a live toolkit that is not hidden and has alpha above 0, in creation order;
	// empty sprites (new UISprite(), no image) draw nothing and are left out.
	public static List<UIObject> shown() {
		List<UIObject> list = new List<UIObject>();
		foreach (UIToolkit toolkit in UIToolkit.live()) {
			foreach (UIObject o in toolkit.objects) {
				if (o.hidden || o.alpha <= 0f) continue;
				if (o is UISprite s && s.image == null) continue;
				list.Add(o);
			}
		}
		list.Sort((a, b) => a.serial.CompareTo(b.serial));
		return list;
	}

	// One line: text "PLAY", button btn_play.png "PLAY", bar hud_moto_fill.png 0.50, sprite padlock.png.
	public static string describe(UIObject o) {
		if (o is UIButton b) {
			string on = textOn(b);
			return "button " + b.image + (on != null ? " " + quote(on) : "");
		}
		if (o is UIProgressBar bar) return "bar " + bar.image + " " + bar.value.ToString("0.00", CultureInfo.InvariantCulture);
		if (o is UITextInstance t) return "text " + quote(t.text);
		if (o is UISprite s) return s.image != null ? "sprite " + s.image : "sprite";
		return o.GetType().Name;
	}

	// Shown, enabled buttons whose current image (with or without ".png") or the text placed on them is name, in creation order.
	public static List<UIButton> findButtons(string name) {
		List<UIButton> found = new List<UIButton>();
		foreach (UIObject o in shown()) {
			UIButton b = o as UIButton;
			if (b == null || b.disabled) continue;
			if (b.image == name || b.image == name + ".png" || textOn(b) == name) found.Add(b);
		}
		return found;
	}

	// The words of the first shown text (in creation order) whose centre lies inside the button's rectangle, or null.
	public static string textOn(UIButton b) {
		foreach (UIObject o in shown()) {
			UITextInstance t = o as UITextInstance;
			if (t != null && b.contains(t.rectLeft + t.width / 2f, t.rectTop + t.height / 2f)) return t.text;
		}
		return null;
	}

	// A tap: touch down, then up inside and up. A hidden or disabled button raises nothing.
	public static void press(UIButton b) {
		touchDown(b);
		touchUp(b);
	}

	public static void touchDown(UIButton b) { b.touchDown(); }

	// Up inside, then up.
	public static void touchUp(UIButton b) { b.touchUp(); }

	static string quote(string s) {
		return "\"" + (s ?? "").Replace("\n", "\\n") + "\"";
	}
}
