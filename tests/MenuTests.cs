// The menu jobs (issue 8, 1 to 9): first launch, daily reward, environment and bike select, shop, message, settings, credits, Escape.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests
{
	const string ENV_TITLE = "CHOOSE YOUR\nENVIRONMENT";
	const string BIKE_TITLE = "CHOOSE YOUR BIKE";
	const string NO_COINS = "YOU DON'T HAVE\n ENOUGH COINS\n\n\n\nBUY MORE COINS?";
	const string NOT_AVAILABLE = "NOT AVAILABLE\nFOR THIS ENVIRONMENT";

	static MenuLogic menu() { return Game.find<MenuLogic>(); }

	// A launch with the daily reward already checked, on environment select.
	static Game toEnvironmentSelect(int coins) {
		Game game = Game.boot();
		GameLogic._checkedForDailyRewardThisSession = true;
		ProgressManager._coins = coins;
		game.tap("btn_play");
		Assert.True(game.shows(ENV_TITLE), game.show());
		return game;
	}

	// Taps the previous (0) or next (1) arrow, then lets the fade or the bike scroll end.
	static void arrow(Game game, int k) {
		game.tap("btn_arrow_select_moto", k);
		game.frames(20);
	}

	// A bike is greyed when its body has the last material, the one for bikes not available here.
	static bool greyed(MenuLogic ml, int bike) {
		return ml._motoBodies[bike].GetComponent<Renderer>().sharedMaterial == ml._motoMaterials[ml._motoMaterials.Length - 1];
	}

	// The scenery, sun and greyed bikes that environment env shows.
	static void assertScenery(int env) {
		MenuLogic ml = menu();
		for (int i = 0; i < ml._envSetups.Length; i++) Assert.Equal(i == env, ml._envSetups[i].activeSelf);
		Assert.Equal(ml._sunlightColors[env], ml._sunLight.color);
		for (int b = 0; b < 9; b++) Assert.Equal(!riddenIn(env, b), greyed(ml, b));
	}

	// A settings button is highlighted when it shows the second tile image.
	static bool lit(string text) {
		return UIHost.describe(UIHost.findButtons(text)[0]).StartsWith("button menu_ach_2.png");
	}

	// Bikes 0-3 ride environment 0, 4-6 environment 1, 7-8 environment 2.
	static bool riddenIn(int env, int bike) { return env == (bike < 4 ? 0 : bike < 7 ? 1 : 2); }

	// Job 1: a first launch creates progress (bikes 0, 4, 7 and environment 0) and shows the main menu; a second launch loads what was saved.
	[Fact]
	public void firstLaunchCreatesProgressAndSecondLoadsIt() {
		Game game = Game.boot();
		Assert.Equal(new[] { true, false, false, false, true, false, false, true, false }, ProgressManager._motorcyclesStatus);
		Assert.Equal(new[] { true, false, false }, ProgressManager._environmentStatus);
		Assert.Equal(0, ProgressManager._coins);
		Assert.True(PlayerPrefs.HasKey(SaveKeys.INT_COINS));
		foreach (string b in new[] { "btn_play", "btn_shop", "btn_credits", "btn_gear" }) Assert.True(game.shows(b), game.show());
		Assert.True(menu().SunFlare.activeSelf);

		ProgressManager._coins = 777;
		ProgressManager._motorcyclesStatus[2] = true;
		ProgressManager._environmentStatus[1] = true;
		ProgressManager._quality = 1;
		ProgressManager.save();
		game = Game.boot(keepProgress: true);
		Assert.Equal(777, ProgressManager._coins);
		Assert.Equal(new[] { true, false, true, false, true, false, false, true, false }, ProgressManager._motorcyclesStatus);
		Assert.Equal(new[] { true, true, false }, ProgressManager._environmentStatus);
		Assert.False(menu().SunFlare.activeSelf);
		Assert.True(game.shows("btn_play"));
		Assert.Empty(Host.errors);
	}

	// Job 2: the first play of a day shows DAILY REWARD, pays day 1's 25 coins and saves; next opens environment select; later plays that day go straight there.
	[Fact]
	public void dailyRewardPaysOnceADay() {
		Game game = Game.boot();
		game.tap("btn_play");
		Assert.True(game.shows("DAILY REWARD"), game.show());
		Assert.True(game.shows("DAY 1") && game.shows("DAY 8") && game.shows("3200"));
		Assert.Equal(25, ProgressManager._coins);
		Assert.Equal(25, ProgressManager._allTimeCoins);
		Assert.Equal(25, PlayerPrefs.GetInt(SaveKeys.INT_COINS));
		Assert.Equal(DateTime.Now.ToLongDateString(), DateTime.Parse(PlayerPrefs.GetString(SaveKeys.DATE_LAST_REWARD_DATE)).ToLongDateString());
		game.tap("btn_next");
		Assert.True(game.shows(ENV_TITLE), game.show());
		Assert.True(game.shows("COINS: 25"));
		Assert.False(game.shows("DAILY REWARD"));

		// Again in this session, then after a relaunch the same day: no screen, no coins.
		game.tap("btn_back");
		game.tap("btn_play");
		Assert.True(game.shows(ENV_TITLE), game.show());
		game = Game.boot(keepProgress: true);
		game.tap("btn_play");
		Assert.True(game.shows(ENV_TITLE), game.show());
		Assert.False(game.shows("DAILY REWARD"));
		Assert.Equal(25, ProgressManager._coins);
		Assert.Empty(Host.errors);
	}

	// Job 3: next/previous swap scenery, sun and greyed bikes; buying takes the cost or opens the message; leaving a locked one goes back; go opens bike select.
	[Fact]
	public void environmentSelectBrowsesBuysAndGoes() {
		Game game = toEnvironmentSelect(600);
		assertScenery(0);
		arrow(game, 1);
		Assert.Equal(1, CustomEnvironment._type);
		assertScenery(1);
		Assert.Equal(4, Motorcycle._type);
		Assert.True(game.shows("COST: 500") && game.shows("btn_buy") && !game.shows("btn_next"), game.show());
		arrow(game, 0);
		assertScenery(0);
		Assert.True(game.shows("btn_next") && !game.shows("btn_buy"), game.show());
		arrow(game, 0);
		Assert.Equal(0, CustomEnvironment._type);

		// Environment 2 costs 1000: the message opens and nothing is taken.
		arrow(game, 1);
		arrow(game, 1);
		arrow(game, 1);
		Assert.Equal(2, CustomEnvironment._type);
		assertScenery(2);
		game.tap("btn_buy");
		Assert.True(game.shows(NO_COINS), game.show());
		Assert.Equal(600, ProgressManager._coins);
		Assert.False(ProgressManager._environmentStatus[2]);
		game.tap("btn_back");
		game.frames(20);
		Assert.True(game.shows(ENV_TITLE), game.show());
		assertScenery(0);

		// Left on a locked environment, the selection goes back to the one it had on entry.
		arrow(game, 1);
		arrow(game, 1);
		game.tap("btn_back");
		game.frames(20);
		Assert.True(game.shows("btn_play"));
		Assert.Equal(0, CustomEnvironment._type);
		assertScenery(0);

		game.tap("btn_play");
		arrow(game, 1);
		game.tap("btn_buy");
		Assert.True(ProgressManager._environmentStatus[1]);
		Assert.Equal(100, ProgressManager._coins);
		Assert.Equal(100, PlayerPrefs.GetInt(SaveKeys.INT_COINS));
		Assert.True(game.shows("COINS: 100") && game.shows("btn_next") && !game.shows("btn_buy") && !game.shows("COST: 500"), game.show());
		game.tap("btn_next");
		Assert.True(game.shows(BIKE_TITLE), game.show());
		Assert.True(game.shows("btn_go"));
		Assert.Empty(Host.errors);
	}

	// Job 4: next/previous change the bike; buying with and without coins; a bike of another environment cannot be ridden; go loads Gameplay.
	[Fact]
	public void bikeSelectBrowsesBuysAndGoes() {
		Game game = toEnvironmentSelect(350);
		game.tap("btn_next");
		game.frames(20);
		MenuLogic ml = menu();
		Assert.True(game.shows(BIKE_TITLE) && game.shows("btn_go"), game.show());
		Assert.Equal(5f, ml._motorcycles[0].transform.position.z, 3);
		arrow(game, 0);
		Assert.Equal(0, Motorcycle._type);
		arrow(game, 1);
		Assert.Equal(1, Motorcycle._type);
		Assert.Equal(5f, ml._motorcycles[1].transform.position.z, 3);
		Assert.True(game.shows("COST: 300") && game.shows("btn_buy") && !game.shows("btn_go"), game.show());
		game.tap("btn_buy");
		Assert.True(ProgressManager._motorcyclesStatus[1]);
		Assert.Equal(50, ProgressManager._coins);
		Assert.Equal("True", PlayerPrefs.GetString(SaveKeys.NA_MOTORCYCLE_STATUS + 1));
		Assert.True(game.shows("COINS: 50") && game.shows("btn_go") && !game.shows("btn_buy"), game.show());

		arrow(game, 1);
		game.tap("btn_buy");
		Assert.True(game.shows(NO_COINS), game.show());
		Assert.False(ProgressManager._motorcyclesStatus[2]);
		Assert.Equal(50, ProgressManager._coins);
		game.tap("btn_back");
		game.frames(20);
		Assert.True(game.shows(BIKE_TITLE) && game.shows("COST: 600"), game.show());

		// Bike 4 is unlocked but rides environment 1 only: greyed, marked, go disabled.
		arrow(game, 1);
		arrow(game, 1);
		Assert.Equal(4, Motorcycle._type);
		Assert.True(greyed(ml, 4));
		Assert.True(game.shows(NOT_AVAILABLE), game.show());
		Assert.Contains("button btn_go.png", UIHost.shown().Select(UIHost.describe));
		Assert.Empty(UIHost.findButtons("btn_go"));

		arrow(game, 0);
		arrow(game, 0);
		arrow(game, 0);
		Assert.Equal(1, Motorcycle._type);
		Assert.False(game.shows(NOT_AVAILABLE));
		game.tap("btn_go");
		Assert.Equal("Gameplay", Host.loadedLevelName);
		Assert.Equal(1, Motorcycle._type);
		Assert.Empty(Host.errors);
	}

	// Job 5: unpaid, the four buy buttons change nothing; when the store pays, coins are added, ads removed (banner off, button disabled) and the shop shows it.
	[Fact]
	public void shopBuysOnlyWhenTheStorePays() {
		Game game = Game.boot();
		Assert.True(Advertisement.Banner.isShown);
		game.tap("btn_shop");
		Assert.True(game.shows("SHOP") && game.shows("COINS: 0") && game.shows("REMOVE ADS") && game.shows("4500 COINS"), game.show());
		for (int k = 0; k < 4; k++) game.tap("btn_buy_clear", k);
		Assert.Equal(0, ProgressManager._coins);
		Assert.False(ProgressManager._adsRemoved);
		Assert.Equal(4, UIHost.findButtons("btn_buy_clear").Count);

		UnityPurchasing.testPays = true;
		for (int k = 1; k < 4; k++) game.tap("btn_buy_clear", k);
		Assert.Equal(6500, ProgressManager._coins);
		Assert.Equal(6500, ProgressManager._allTimeCoins);
		Assert.Equal(6500, PlayerPrefs.GetInt(SaveKeys.INT_COINS));
		Assert.True(game.shows("COINS: 6500"), game.show());
		game.tap("btn_buy_clear", 0);
		Assert.True(ProgressManager._adsRemoved);
		Assert.Equal("True", PlayerPrefs.GetString(SaveKeys.BOOL_ADS_REMOVED));
		Assert.False(Advertisement.Banner.isShown);
		Assert.Equal(3, UIHost.findButtons("btn_buy_clear").Count);
		Assert.Equal(6500, ProgressManager._coins);
		game.tap("btn_back");
		Assert.True(game.shows("btn_play"), game.show());
		Assert.False(Advertisement.Banner.isShown);
		Assert.Empty(Host.errors);
	}

	// Job 6 and MenuUI's previous layer: back from the message returns to its opener; buy opens the shop, whose back skips the message.
	[Fact]
	public void messageBackReturnsAndBuyOpensShop() {
		Game game = toEnvironmentSelect(0);
		arrow(game, 1);
		game.tap("btn_buy");
		Assert.True(game.shows(NO_COINS), game.show());
		game.tap("btn_back");
		Assert.True(game.shows(ENV_TITLE), game.show());
		Assert.False(game.shows(NO_COINS));

		arrow(game, 1);
		game.tap("btn_buy");
		game.tap("btn_buy");
		Assert.True(game.shows("SHOP") && !game.shows(NO_COINS), game.show());
		game.tap("btn_back");
		Assert.True(game.shows(ENV_TITLE), game.show());
		Assert.False(game.shows("SHOP"));
		Assert.Empty(Host.errors);
	}

	// Job 7: quality buttons switch the sun flare and the highlight, sound off mutes the music and on unmutes it, back returns to the main menu.
	[Fact]
	public void settingsSwitchQualityAndSound() {
		Game game = Game.boot();
		GameObject flare = menu().SunFlare;
		AudioSource music = AudioMusic.instance.GetComponent<AudioSource>();
		game.tap("btn_gear");
		Assert.True(game.shows("SETTINGS"), game.show());
		Assert.True(lit("MED"));
		game.tap("LOW");
		Assert.Equal(1, ProgressManager._quality);
		Assert.False(flare.activeSelf);
		Assert.True(lit("LOW"));
		Assert.False(lit("MED"));
		game.tap("HIGH");
		Assert.Equal(3, ProgressManager._quality);
		Assert.True(flare.activeSelf);
		Assert.True(lit("HIGH"));
		Assert.False(lit("LOW"));

		Assert.False(music.mute);
		game.tap("OFF");
		Assert.True(music.mute);
		Assert.False(ProgressManager.soundEnabled);
		Assert.True(lit("OFF"));
		Assert.False(lit("ON"));
		game.tap("ON");
		Assert.False(music.mute);
		Assert.True(ProgressManager.soundEnabled);

		game.tap("btn_back");
		Assert.True(game.shows("btn_play") && !game.shows("SETTINGS"), game.show());
		Assert.Empty(Host.errors);
	}

	// Job 8: credits show; the logo opens the studio site; back returns to the main menu.
	[Fact]
	public void creditsOpenTheSiteAndGoBack() {
		Game game = Game.boot();
		game.tap("btn_credits");
		Assert.True(game.shows("CREDITS") && !game.shows("btn_play"), game.show());
		game.tap("btn_fs");
		Assert.Equal(new[] { "http://www.studio.example" }, Host.openedUrls);
		game.tap("btn_back");
		Assert.True(game.shows("btn_play") && !game.shows("CREDITS"), game.show());
		Assert.Empty(Host.errors);
	}

	// Job 9: Escape goes back to the main menu, but from bike select to environment select.
	[Fact]
	public void escapeGoesBack() {
		Game game = toEnvironmentSelect(0);
		game.tap("btn_next");
		Assert.True(game.shows(BIKE_TITLE), game.show());
		Host.pressKey(KeyCode.Escape);
		game.frames(1);
		Assert.True(game.shows(ENV_TITLE) && !game.shows(BIKE_TITLE), game.show());
		Host.pressKey(KeyCode.Escape);
		game.frames(1);
		Assert.True(game.shows("btn_play") && !game.shows(ENV_TITLE), game.show());
		game.tap("btn_shop");
		Host.pressKey(KeyCode.Escape);
		game.frames(1);
		Assert.True(game.shows("btn_play") && !game.shows("SHOP"), game.show());
		Assert.Empty(Host.errors);
	}
}
