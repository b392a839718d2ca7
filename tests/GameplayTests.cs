// Tests of a round in the Gameplay scene (issue 8, jobs 10 to 17): help, ride, nitro and brake, collisions, achievements,
// pause, crash and lose, rewarded video; through the example's scenes and the engine's frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameplayTests
{
	static GameLogic logic { get { return Game.find<GameLogic>(); } }
	static Motorcycle bike { get { return Game.find<Motorcycle>(); } }

	// The shown texts in creation order; on the HUD: score, coins, speed, then the achievement pop-up.
	static List<string> texts() { return UIHost.shown().OfType<UITextInstance>().Select(t => t.text).ToList(); }
	static int score() { return int.Parse(texts()[0]); }
	static int coins() { return int.Parse(texts()[1]); }
	static int speed() { return int.Parse(texts()[2]); }
	static float healthBar() { return UIHost.shown().OfType<UIProgressBar>().Single().value; }
	static bool sprite(string image) { return UIHost.shown().Any(o => UIHost.describe(o) == "sprite " + image); }
	static float bikeX() { return bike._container.transform.position.x; }

	// A pooled object GameLogic is not using, brought into the scene dx beside and dz ahead of the bike.
	static T ahead<T>(string pool, float dx, float dz, System.Func<T, bool> which = null) where T : MonoBehaviour, CollidingObject {
		IList list = (IList)typeof(GameLogic).GetField(pool, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(logic);
		T t = list.Cast<T>().First(o => !o.gameObject.activeSelf && (which == null || which(o)));
		t.gameObject.SetActiveRecursively(true);
		if (t is PowerUp p) p.showWithAlpha();
		Vector3 b = bike._container.transform.position;
		t.container.transform.position = new Vector3(b.x + dx, 0f, b.z + dz);
		return t;
	}

	// The farthest active object of a kind in the scene.
	static T farthest<T>() where T : MonoBehaviour, CollidingObject {
		return Host.sceneObjects().Select(g => g.GetComponent<T>()).Where(t => t != null).OrderBy(t => -t.container.transform.position.z).First();
	}

	// Frames on a cleared road, where traffic, roadside objects and pick-ups (all spawned at random) are not the subject.
	static void ride(Game game, int n) {
		for (int i = 0; i < n; i++) {
			foreach (GameObject g in Host.sceneObjects()) {
				if (g.GetComponent<Enemy>() || g.GetComponent<OtherEnvironmentObject>() || g.GetComponent<PowerUp>()) g.SetActiveRecursively(false);
			}
			game.frames(1);
		}
	}

	// Ends the round: health 0, then frames until the bike has slid to a stop.
	static void crash(Game game) {
		bike.health = 0f;
		game.frames(90);
		Assert.True(game.shows("BIKE CRASHED"), game.show());
	}

	// Job 10: the round opens on the HUD; on a first round the help overlay pauses it until a tap, which is saved for good.
	[Fact]
	public void firstRoundHelpPausesUntilTapped() {
		Game game = Game.startRound(helpViewed: false);
		Assert.Equal(1f, healthBar());
		Assert.Equal(new[] { "0", "0", "0" }, texts().Take(3));
		Assert.True(sprite("hud_help_tilt.png") && sprite("hud_help_nitro_2.png"));
		Assert.True(logic.isPaused);
		float distance = bike._coveredDistance;
		game.frames(30);
		Assert.Equal(distance, bike._coveredDistance);
		Assert.Empty(UIHost.findButtons("btn_pause"));

		game.tap("rew_1");
		game.frames(60);
		Assert.False(sprite("hud_help_tilt.png"));
		Assert.False(logic.isPaused);
		Assert.True(speed() > 0);
		Assert.Single(UIHost.findButtons("btn_pause"));

		// Saved at once: a relaunch keeps it, and the next round opens without it.
		game = Game.boot(keepProgress: true);
		Assert.True(ProgressManager._helpViewed);
		GameLogic._checkedForDailyRewardThisSession = true;
		game.tap("btn_play");
		game.tap("btn_next");
		game.frames(20);
		game.tap("btn_go");
		game.frames(2);
		Assert.Equal("Gameplay", Host.loadedLevelName);
		Assert.False(sprite("hud_help_tilt.png"));
		Assert.False(logic.isPaused);
		Assert.Empty(Host.errors);
	}

	// Job 11: riding raises speed, distance and score on the HUD; tilt steers across the lanes; traffic and scenery come and move.
	[Fact]
	public void rideSpeedsUpScoresAndSteersWithTilt() {
		Game game = Game.startRound();
		Assert.False(sprite("hud_help_tilt.png"));
		game.frames(240);
		Assert.InRange(speed(), 60, 80);
		Assert.True(score() >= 1);
		Assert.True(bike._coveredDistance > 50f);

		Enemy car = farthest<Enemy>();
		Palm palm = farthest<Palm>();
		Transform road = GameObject.Find("RoadTop1").transform;
		float carZ = car._container.transform.position.z, palmZ = palm._container.transform.position.z, roadZ = road.position.z;
		game.frames(30);
		Assert.NotEqual(roadZ, road.position.z);
		Assert.True(car._container.transform.position.z < carZ);
		Assert.True(palm._container.transform.position.z < palmZ - 10f);

		Host.setAcceleration(new Vector3(0.4f, 0f, 0f));
		game.frames(20);
		Assert.True(bikeX() >= CustomTerrain.getXPositionByLane(CustomTerrain.LANE_03), "x " + bikeX());
		Host.setAcceleration(new Vector3(-0.4f, 0f, 0f));
		game.frames(40);
		Assert.True(bikeX() < 0f, "x " + bikeX());
		Host.setAcceleration(Vector3.zero);
		game.frames(60);
		float x = bikeX();
		game.frames(10);
		Assert.Equal(x, bikeX(), 3);
		Assert.Empty(Host.errors);
	}

	// Job 12: nitro raises the speed and the score rate; the brake slows to its floor, then stays off for its 5 s delay.
	[Fact]
	public void nitroSpeedsUpAndBrakeWaitsItsDelay() {
		Game game = Game.startRound();
		ride(game, 120);
		// Below 0.6 the brake is dimmed and does nothing.
		Assert.Equal(0.2f, UIHost.findButtons("btn_up_big")[0].color.a, 2);
		int slow = speed();
		game.hold("btn_up_big");
		ride(game, 10);
		Assert.InRange(speed(), slow + 1, slow + 5);
		game.release("btn_up_big");

		ride(game, 180);
		int cruise = speed(), points = score();
		game.hold("rew_1");
		ride(game, 60);
		Assert.True(speed() > cruise + 30, speed() + " after " + cruise);
		Assert.True(score() >= points + 4, score() + " after " + points);
		game.release("rew_1");

		Assert.Equal(0.7f, UIHost.findButtons("btn_up_big")[0].color.a, 2);
		int fast = speed(), lowest = fast;
		game.hold("btn_up_big");
		for (int i = 0; i < 30; i++) {
			ride(game, 1);
			lowest = System.Math.Min(lowest, speed());
		}
		// The brake ends itself at 0.6 (75 on the speedometer), here above half the speed it started at.
		Assert.InRange(lowest, 70, 75);
		Assert.InRange(speed(), 75, 78);
		game.release("btn_up_big");
		Assert.Equal(0.2f, UIHost.findButtons("btn_up_big")[0].color.a, 2);

		ride(game, 100);
		int before = speed();
		game.hold("btn_up_big");
		ride(game, 10);
		game.release("btn_up_big");
		Assert.True(speed() >= before);

		ride(game, 50);
		Assert.Equal(0.7f, UIHost.findButtons("btn_up_big")[0].color.a, 2);
		before = speed();
		game.hold("btn_up_big");
		ride(game, 10);
		Assert.True(speed() < before);
		Assert.Empty(Host.errors);
	}

	// Job 13: a hit costs health, pushes the bike away and throws sparks that go; a coin adds 10 score and 1 coin; a pack adds 20 health (to 100, not to a wreck).
	[Fact]
	public void hitsCostHealthCoinsScoreAndPacksHeal() {
		Game game = Game.startRound();
		game.frames(60);
		int points = score();
		PowerUp coin = ahead<PowerUp>("_coinsPool", 0f, 0.5f);
		game.frames(1);
		Assert.False(coin.gameObject.activeSelf);
		Assert.InRange(score() - points, 10, 11);
		Assert.Equal(1, coins());

		// A car ahead on the right pushes the bike left, one on the left pushes it right.
		ahead<Enemy>("_enemiesPool", 0.5f, 3f, e => !e._isCop);
		game.frames(10);
		float hit = healthBar();
		Assert.True(hit < 1f);
		Assert.True(bikeX() < 0f, "x " + bikeX());
		float x = bikeX();
		ahead<Enemy>("_enemiesPool", -0.5f, 3f, e => !e._isCop);
		game.frames(10);
		Assert.True(healthBar() < hit);
		Assert.True(bikeX() > x, "x " + bikeX());

		bike.health = 50f;
		ahead<PowerUp>("_healthPacksPool", 0f, 0.5f);
		game.frames(2);
		Assert.Equal(0.7f, healthBar(), 2);
		// Health stops at 100.
		bike.health = 90f;
		ahead<PowerUp>("_healthPacksPool", 0f, 0.5f);
		game.frames(2);
		Assert.Equal(100f, bike.health);
		// A wrecked bike is not revived.
		bike.health = 0f;
		ahead<PowerUp>("_healthPacksPool", 0f, 0.5f);
		game.frames(1);
		Assert.Equal(0f, bike.health);
		// The sparks of the hits are gone 0.5 s after each.
		ride(game, 16);
		Assert.DoesNotContain(Host.sceneObjects(), g => g.name.StartsWith("SparksBurst"));
		Assert.Empty(Host.errors);
	}

	// Job 14: a met condition unlocks its achievement once and shows its pop-up; a crash shows FIRST BLOOD; both saved with the round.
	[Fact]
	public void achievementUnlocksOnceWithPopUp() {
		Game game = Game.startRound();
		ProgressManager._allTimeCoins = 495;
		logic._coinsCollected = 4;
		ride(game, 10);
		Assert.False(ProgressManager.getAchievementStatus(Achievement.ACHIEVEMENT_COLLECT_500_COINS));
		ahead<PowerUp>("_coinsPool", 0f, 0.5f);
		game.frames(2);
		Assert.True(ProgressManager.getAchievementStatus(Achievement.ACHIEVEMENT_COLLECT_500_COINS));
		Assert.True(game.shows("COLLECT\n500 COINS"), game.show());
		// Gone after about 3 s, and not shown again.
		ride(game, 150);
		Assert.False(game.shows("COLLECT\n500 COINS"));

		bike.health = 0f;
		game.frames(2);
		Assert.True(game.shows("FIRST BLOOD"), game.show());
		game.frames(90);
		Assert.True(game.shows("BIKE CRASHED"));
		Assert.Equal("True", PlayerPrefs.GetString(SaveKeys.NA_ACHIEVEMENT + Achievement.ACHIEVEMENT_COLLECT_500_COINS));
		Assert.Equal("True", PlayerPrefs.GetString(SaveKeys.NA_ACHIEVEMENT + Achievement.ACHIEVEMENT_FIRST_BLOOD));
		Assert.Equal("False", PlayerPrefs.GetString(SaveKeys.NA_ACHIEVEMENT + Achievement.ACHIEVEMENT_HIT_THE_COP));
		Assert.Empty(Host.errors);
	}

	// Job 15: the pause button, Escape and the background pause (frozen, muted, no hits); resume, restart and main menu work.
	[Fact]
	public void pauseResumeRestartAndMainMenu() {
		Game game = Game.startRound();
		ride(game, 30);
		AudioSource music = AudioMusic.instance.GetComponent<AudioSource>();
		game.tap("btn_pause");
		Assert.True(game.shows("GAME PAUSED"));
		Assert.Empty(UIHost.findButtons("btn_pause"));
		Assert.True(music.mute);
		float distance = bike._coveredDistance;
		ahead<Enemy>("_enemiesPool", 0f, 3f, e => !e._isCop);
		game.frames(30);
		Assert.Equal(distance, bike._coveredDistance);
		Assert.Equal(100f, bike.health);

		game.tap("btn_resume");
		Assert.False(game.shows("GAME PAUSED"));
		Assert.False(music.mute);
		Assert.True(bike.health < 100f);
		Assert.True(bike._coveredDistance > distance);

		Host.pressKey(KeyCode.Escape);
		game.frames(1);
		Assert.True(game.shows("GAME PAUSED"));
		Host.pressKey(KeyCode.Escape);
		game.frames(1);
		Assert.False(game.shows("GAME PAUSED"));
		Host.sendPause(true);
		Host.sendPause(false);
		game.frames(1);
		Assert.True(game.shows("GAME PAUSED"));

		GameLogic old = logic;
		game.tap("btn_restart");
		game.frames(1);
		Assert.Equal("Gameplay", Host.loadedLevelName);
		Assert.NotSame(old, logic);
		Assert.Equal(1f, healthBar());
		Assert.False(game.shows("GAME PAUSED"));

		// Main menu opens the main menu even after a change of bike earlier in the session.
		MenuLogic.isMainMenuSync = false;
		game.tap("btn_pause");
		game.tap("btn_main");
		game.frames(5);
		Assert.Equal("Menu", Host.loadedLevelName);
		Assert.True(game.shows("btn_play"), game.show());
		Assert.Empty(Host.errors);
	}

	// Job 16: health at 0 ends the round, once the bike stops, on the lose screen, saved once; restart, and change bike (to the selection).
	[Fact]
	public void crashEndsRoundOnLoseScreenSavedOnce() {
		Game game = Game.startRound();
		ProgressManager._coins = 100;
		ProgressManager._allTimeCoins = 100;
		ProgressManager._highScore = 500;
		ride(game, 200);
		logic._coinsCollected = 7;
		logic._score = 1234.5f;
		bike.health = 0f;
		game.frames(2);
		Assert.False(game.shows("BIKE CRASHED"));
		game.frames(60);
		Assert.True(game.shows("BIKE CRASHED"), game.show());
		Assert.Equal(new[] { "BIKE CRASHED", "COINS: 7", "TOTAL COINS: 107", "SCORE: 1234", "HIGH SCORE: 1234" }, texts().Take(5));
		Assert.Empty(UIHost.findButtons("btn_pause"));
		game.frames(30);
		Host.pressKey(KeyCode.Escape);
		Host.sendPause(true);
		game.frames(1);
		Assert.False(game.shows("GAME PAUSED"));
		Assert.Equal(107, ProgressManager._coins);
		Assert.Equal(107, PlayerPrefs.GetInt(SaveKeys.INT_COINS));
		Assert.Equal(107, PlayerPrefs.GetInt(SaveKeys.INT_ALL_TIME_COINS));
		Assert.Equal(1234, PlayerPrefs.GetInt(SaveKeys.INT_HIGH_SCORE));

		// A lower score keeps the high score.
		game.tap("btn_restart");
		game.frames(1);
		Assert.True(game.shows("0"));
		crash(game);
		Assert.Equal(new[] { "BIKE CRASHED", "COINS: 0", "TOTAL COINS: 107", "SCORE: 0", "HIGH SCORE: 1234" }, texts().Take(5));

		game.tap("btn_change");
		game.frames(30);
		Assert.Equal("Menu", Host.loadedLevelName);
		Assert.True(game.shows("CHOOSE YOUR\nENVIRONMENT"), game.show());
		Assert.Empty(Host.errors);
	}

	// Job 17: on the lose screen a finished rewarded video adds 50 coins, counted up on screen; a skipped one or none ready adds nothing.
	[Fact]
	public void rewardedVideoPaysOnlyWhenFinished() {
		Game game = Game.startRound();
		crash(game);
		Assert.True(game.shows("$"));
		game.tap("btn_tv");
		Assert.Equal(50, ProgressManager._coins);
		Assert.Equal(50, ProgressManager._allTimeCoins);
		Assert.Equal(50, PlayerPrefs.GetInt(SaveKeys.INT_COINS));
		game.frames(10);
		int shown = int.Parse(texts()[2].Substring("TOTAL COINS: ".Length));
		Assert.InRange(shown, 1, 49);
		game.frames(40);
		Assert.True(game.shows("TOTAL COINS: 50"), game.show());

		Advertisement.showResultForTests = ShowResult.Skipped;
		game.tap("btn_tv");
		game.frames(50);
		Assert.Equal(50, ProgressManager._coins);
		Assert.True(game.shows("TOTAL COINS: 50"));

		Advertisement.showResultForTests = ShowResult.Finished;
		Advertisement.isReadyForTests = false;
		game.tap("btn_tv");
		game.frames(50);
		Assert.Equal(50, ProgressManager._coins);
		Assert.False(game.shows("$"));
		Assert.Empty(Host.errors);
	}
}
