// Turns typed commands into what a player and the phone would do: frames, taps, holds, tilt, keys, background, and looks at the screen and world.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class Commands
{
	readonly TextWriter _output;
	// Buttons held down by `hold`, so `release` lifts the same finger even if the screen changed.
	readonly Dictionary<string, UIButton> _held = new Dictionary<string, UIButton>();

	// True once `quit` was read.
	public bool quit { get; private set; }

	public Commands() : this(Console.Out) {
	}

	public Commands(TextWriter output) {
		_output = output;
	}

	// Runs one command line; returns what it printed (also written to the output).
	public string run(string line) {
		StringBuilder printed = new StringBuilder();
		string[] words = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return "";
		}
		switch (words[0]) {
		case "frames":
			int n;
			if (words.Length == 2 && int.TryParse(words[1], out n) && n >= 0) {
				Host.frames(n);
			} else {
				unreadable(printed, line);
			}
			break;
		case "tap":
		case "hold":
		case "release":
			touch(printed, line, words);
			break;
		case "tilt":
			float x;
			if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
				Host.setAcceleration(new Vector3(x, 0f, 0f));
			} else {
				unreadable(printed, line);
			}
			break;
		case "key":
			if (words.Length == 2 && words[1] == "escape") {
				Host.pressKey(KeyCode.Escape);
			} else {
				unreadable(printed, line);
			}
			break;
		case "background":
		case "foreground":
			if (words.Length == 1) {
				Host.sendPause(words[0] == "background");
			} else {
				unreadable(printed, line);
			}
			break;
		case "show":
			if (words.Length == 1) {
				show(printed);
			} else {
				unreadable(printed, line);
			}
			break;
		case "world":
			if (words.Length == 1) {
				world(printed);
			} else {
				unreadable(printed, line);
			}
			break;
		case "quit":
			quit = true;
			break;
		default:
			unreadable(printed, line);
			break;
		}
		string text = printed.ToString();
		_output.Write(text);
		_output.Flush();
		return text;
	}

	// tap/hold/release NAME [K]: the K-th (from 0) shown, enabled button whose image or text is NAME.
	void touch(StringBuilder printed, string line, string[] words) {
		int k = 0;
		if (words.Length < 2 || words.Length > 3 || (words.Length == 3 && (!int.TryParse(words[2], out k) || k < 0))) {
			unreadable(printed, line);
			return;
		}
		string name = words[1];
		string key = name + " " + k;
		UIButton button = null;
		if (words[0] == "release" && _held.ContainsKey(key)) {
			button = _held[key];
		} else {
			List<UIButton> found = UIHost.findButtons(name);
			if (k < found.Count) {
				button = found[k];
			}
		}
		if (button == null) {
			printed.AppendLine("no shown, enabled button " + name + (k > 0 ? " " + k : ""));
			return;
		}
		switch (words[0]) {
		case "tap":
			UIHost.press(button);
			break;
		case "hold":
			_held[key] = button;
			UIHost.touchDown(button);
			break;
		case "release":
			_held.Remove(key);
			UIHost.touchUp(button);
			break;
		}
	}

	// The scene's name, then each shown text, button (with the text on it) and bar.
	void show(StringBuilder printed) {
		printed.AppendLine("scene " + Host.loadedLevelName);
		foreach (UIObject o in UIHost.shown()) {
			string d = UIHost.describe(o);
			if (d.StartsWith("text ") || d.StartsWith("button ") || d.StartsWith("bar ")) {
				printed.AppendLine("  " + d);
			}
		}
	}

	// Active scene objects with their world positions, each root followed by its children, indented.
	void world(StringBuilder printed) {
		printed.AppendLine("scene " + Host.loadedLevelName);
		List<GameObject> active = Host.sceneObjects();
		HashSet<GameObject> shownObjects = new HashSet<GameObject>(active);
		foreach (GameObject go in active) {
			if (go.transform.parent == null) {
				worldTree(printed, go, shownObjects, "  ");
			}
		}
	}

	void worldTree(StringBuilder printed, GameObject go, HashSet<GameObject> active, string indent) {
		Vector3 p = go.transform.position;
		printed.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:0.00}, {3:0.00}, {4:0.00})", indent, go.name, p.x, p.y, p.z));
		for (int i = 0; i < go.transform.childCount; i++) {
			GameObject child = go.transform.GetChild(i).gameObject;
			if (active.Contains(child)) {
				worldTree(printed, child, active, indent + "  ");
			}
		}
	}

	void unreadable(StringBuilder printed, string line) {
		printed.AppendLine("cannot read command: " + line.Trim());
	}
}
