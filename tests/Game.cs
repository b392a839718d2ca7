// The test harness: boots the game through the example's scenes with clean state, and drives it as a player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
	static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "moto-tests-" + Environment.ProcessId + ".prefs");
	static Dictionary<FieldInfo, object> statics;

	public readonly Commands commands = new Commands(TextWriter.Null);

	// Static state lives for the whole process as in one run of the app: it is put back as it was before the first boot.
	static void resetStatics() {
		if (statics == null) {
			statics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GameLogic).Assembly.GetTypes()) {
				if (t.IsGenericTypeDefinition) continue;
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (!f.IsLiteral && !f.IsInitOnly) statics[f] = copy(f.GetValue(null));
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> kv in statics) kv.Key.SetValue(null, copy(kv.Value));
		UnityPurchasing.testPays = false;
		Advertisement.isReadyForTests = true;
		Advertisement.showResultForTests = ShowResult.Finished;
		Advertisement.Banner.Hide();
	}

	static object copy(object v) { return v is Array a ? a.Clone() : v; }

	// A fresh launch: clean progress unless keepProgress, the Menu scene loaded and its first frame run.
	public static Game boot(bool keepProgress = false, int seed = 1) {
		Host.reset();
		resetStatics();
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		PlayerPrefs.reload();
		if (!keepProgress) PlayerPrefs.DeleteAll();
		Host.seedRandom(seed);
		Scenes.boot();
		Game game = new Game();
		game.frames(1);
		return game;
	}

	public void frames(int n) { Host.frames(n); }

	public string show() { return commands.run("show"); }

	// True when a shown text, or a button's image or text, is exactly this.
	public bool shows(string what) {
		return UIHost.shown().Any(o => o is UITextInstance t ? t.text == what : o is UIButton b && UIHost.findButtons(what).Contains(b));
	}

	// Taps the k-th shown, enabled button with this image or text, then runs a frame; fails if there is none.
	public void tap(string name, int k = 0) {
		List<UIButton> found = UIHost.findButtons(name);
		Assert.True(found.Count > k, "no button " + name + " on screen:\n" + show());
		UIHost.press(found[k]);
		frames(1);
	}

	public void hold(string name) { UIHost.touchDown(UIHost.findButtons(name)[0]); }
	public void release(string name) { UIHost.touchUp(UIHost.findButtons(name)[0]); }

	public static T find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	// Main menu -> play -> environment select -> bike select -> go, then the first Gameplay frames; no daily reward.
	public static Game startRound(bool helpViewed = true, int seed = 1) {
		Game game = boot(seed: seed);
		ProgressManager._helpViewed = helpViewed;
		GameLogic._checkedForDailyRewardThisSession = true;
		game.tap("btn_play");
		game.tap("btn_next");
		game.frames(20);
		game.tap("btn_go");
		game.frames(2);
		Assert.Equal("Gameplay", Host.loadedLevelName);
		return game;
	}
}
