// Tests of the rules the jobs rest on: progress, environments, lanes, difficulty, the bike, hits, traffic, achievements and ads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RuleTests
{
	// Active scene objects carrying a T (pooled objects show up once the game has spawned them).
	static List<T> active<T>() where T : Component {
		return Host.sceneObjects().Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
	}

	static object priv(object o, string name) {
		return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	static string flags(bool[] a) { return string.Concat(a.Select(b => b ? "1" : "0")); }
	static string achievements() { return flags(ProgressManager._achievements.Select(a => a._unlocked).ToArray()); }

	// Lets the game spawn one more car in traffic (the distance gap is passed) and returns it.
	static Enemy spawnEnemy(Game game, Motorcycle moto) {
		List<Enemy> before = active<Enemy>();
		for (int i = 0; i < 10; i++) {
			moto._coveredDistance += 40f;
			game.frames(1);
			Enemy e = active<Enemy>().FirstOrDefault(x => !before.Contains(x));
			if (e != null) return e;
		}
		throw new Exception("no car spawned");
	}

	static void place(Enemy e, int lane, float z) {
		e.lane = lane;
		e._container.transform.position = new Vector3(e._container.transform.position.x, 0f, z);
	}

	// ProgressManager: what the first-launch job does not check (high score, totals, help, achievements, reward date
	// and day, ads, sound) comes back on the next launch, also when the device's regional format changed between the
	// two; an older save without quality and sound loads with their defaults; a save missing one of the three
	// deciding keys counts as no save.
	[Fact]
	public void progressSaveAndLoadRoundTrip() {
		Game.boot();
		ProgressManager._highScore = 1234;
		ProgressManager._allTimeCoins = 789;
		ProgressManager._milesDriven = 12.5f;
		ProgressManager._helpViewed = true;
		ProgressManager._achievements[6]._unlocked = true;
		DateTime date = new DateTime(2026, 11, 28, 17, 30, 0);
		ProgressManager._lastRewardDate = date;
		ProgressManager._rewardCounter = 5;
		ProgressManager._adsRemoved = true;
		ProgressManager.soundEnabled = false;
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		ProgressManager.save();

		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		try {
			Game.boot(keepProgress: true);
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal(1234, ProgressManager._highScore);
		Assert.Equal(789, ProgressManager._allTimeCoins);
		Assert.Equal(12.5f, ProgressManager._milesDriven);
		Assert.True(ProgressManager._helpViewed);
		Assert.Equal("00000010", achievements());
		Assert.Equal(date.ToString(), ProgressManager._lastRewardDate.ToString());
		Assert.Equal(5, ProgressManager._rewardCounter);
		Assert.True(ProgressManager._adsRemoved);
		Assert.False(ProgressManager.soundEnabled);

		PlayerPrefs.DeleteKey(SaveKeys.INT_QUALITY);
		PlayerPrefs.DeleteKey(SaveKeys.BOOL_SOUND);
		Game.boot(keepProgress: true);
		Assert.Empty(Host.errors);
		Assert.Equal(1234, ProgressManager._highScore);
		Assert.Equal(2, ProgressManager._quality);
		Assert.True(ProgressManager.soundEnabled);

		PlayerPrefs.DeleteKey(SaveKeys.INT_ALL_TIME_COINS);
		Game.boot(keepProgress: true);
		Assert.Equal(0, ProgressManager._highScore);
		Assert.False(ProgressManager._adsRemoved);
	}

	// ProgressManager: a save from the 7-bike version keeps its unlocks, old 0-2 at 0-2, old 3-4 at 4-5, old 5-6 at 7-8,
	// the two new bikes locked; the next launch reads the 9-slot save it wrote.
	[Fact]
	public void sevenSlotBikeSaveIsRemapped() {
		Game.boot();
		string old = "0110101";
		for (int i = 0; i < 7; i++) PlayerPrefs.SetString(SaveKeys.NA_MOTORCYCLE_STATUS + i, (old[i] == '1').ToString());
		PlayerPrefs.DeleteKey(SaveKeys.NA_MOTORCYCLE_STATUS + 7);
		PlayerPrefs.DeleteKey(SaveKeys.NA_MOTORCYCLE_STATUS + 8);

		Game.boot(keepProgress: true);
		Assert.Equal("011001001", flags(ProgressManager._motorcyclesStatus));

		Game.boot(keepProgress: true);
		Assert.Equal("011001001", flags(ProgressManager._motorcyclesStatus));
	}

	// ProgressManager daily reward (taken today: the daily reward job): the next day moves the streak on and pays that
	// day's coins; a missed day starts over at 25; after the eighth day (3200) the streak wraps to the first.
	[Fact]
	public void dailyRewardStreak() {
		Game.boot();
		ProgressManager._lastRewardDate = DateTime.Now.AddDays(-1);
		ProgressManager._rewardCounter = 3;
		Assert.Equal(1, ProgressManager.checkDailyReward(null));
		ProgressManager.applyDailyReward();
		Assert.Equal(4, ProgressManager._rewardCounter);
		Assert.Equal(400, ProgressManager._coins);
		Assert.Equal(400, ProgressManager._allTimeCoins);

		ProgressManager._lastRewardDate = DateTime.Now.AddDays(-2);
		Assert.Equal(0, ProgressManager.checkDailyReward(null));
		Assert.Equal(0, ProgressManager._rewardCounter);

		ProgressManager._lastRewardDate = DateTime.Now.AddDays(-1);
		ProgressManager._rewardCounter = 7;
		Assert.Equal(1, ProgressManager.checkDailyReward(null));
		ProgressManager.applyDailyReward();
		Assert.Equal(0, ProgressManager._rewardCounter);
		Assert.Equal(425, ProgressManager._coins);
	}

	// ProgressManager purchases: exactly enough coins buys; a second buy of the same bike or environment charges nothing.
	[Fact]
	public void buyingTwiceNeverChargesTwice() {
		Game.boot();
		ProgressManager._coins = 300;
		Assert.True(ProgressManager.buyMotorcycle(1));
		Assert.Equal(0, ProgressManager._coins);
		ProgressManager._coins = 1000;
		Assert.False(ProgressManager.buyMotorcycle(1));
		Assert.True(ProgressManager.buyEnvironment(1));
		Assert.False(ProgressManager.buyEnvironment(1));
		Assert.Equal(500, ProgressManager._coins);
		Assert.Equal("110010010", flags(ProgressManager._motorcyclesStatus));
		Assert.Equal("110", flags(ProgressManager._environmentStatus));
	}

	// CustomEnvironment availability (greyed bikes: the environment select job): switching environment keeps a bike
	// available there, and otherwise falls back to that environment's first bike, 0, 4 or 7.
	[Fact]
	public void environmentSwitchKeepsOrResetsBike() {
		Game game = Game.boot();
		GameLogic._checkedForDailyRewardThisSession = true;
		game.tap("btn_play");
		Motorcycle._type = 5;
		int[] after = { 5, 7, 4, 0 };
		int[] button = { 1, 1, 0, 0 };
		for (int i = 0; i < 4; i++) {
			game.tap("btn_arrow_select_moto", button[i]);
			game.frames(10);
			Assert.Equal(after[i], Motorcycle._type);
		}
	}

	// CustomTerrain lanes: lane centres and back, other unknown values to lane 1 / x 1; another lane is never the same
	// lane; the nearest other lane of a side lane is the middle one.
	[Fact]
	public void terrainLanes() {
		Game.boot(seed: 3);
		Assert.Equal(new float[] { 1f, -3f, 0f, 3f, 1f }, Enumerable.Range(0, 5).Select(CustomTerrain.getXPositionByLane).ToArray());
		Assert.Equal(new int[] { 1, 1, 2, 2, 3, 1, 1 }, new float[] { -3.4f, -2.6f, -0.4f, 0.4f, 2.6f, -1.6f, 1.4f }.Select(CustomTerrain.getLaneByXPosition).ToArray());
		Assert.Equal(2, CustomTerrain.getOtherNearestLane(1));
		Assert.Equal(2, CustomTerrain.getOtherNearestLane(3));
		for (int lane = 1; lane <= 3; lane++) {
			int l = lane;
			HashSet<int> other = new HashSet<int>(Enumerable.Range(0, 40).Select(_ => CustomTerrain.getOtherLane(l)));
			Assert.Equal(new int[] { 1, 2, 3 }.Where(x => x != l), other.OrderBy(x => x));
		}
		Assert.Equal(new int[] { 1, 3 }, new HashSet<int>(Enumerable.Range(0, 40).Select(_ => CustomTerrain.getOtherNearestLane(2))).OrderBy(x => x));
		HashSet<int> random = new HashSet<int>(Enumerable.Range(0, 200).Select(_ => CustomTerrain.getRandomLane()));
		Assert.Superset(new HashSet<int> { 1, 2, 3 }, random);
		Assert.Subset(new HashSet<int> { 0, 1, 2, 3 }, random);
	}

	// GameLogic difficulty: the level is the highest checkpoint reached (at it, not only past it), may jump several
	// steps in one frame, and never goes down.
	[Fact]
	public void difficultyCheckpoints() {
		Game game = Game.startRound();
		GameLogic logic = Game.find<GameLogic>();
		Motorcycle moto = logic._motorcycle;
		float[] distance = { 49.9f, 50f, 520f, 100f, 20000f };
		int[] level = { 0, 1, 4, 4, 19 };
		for (int i = 0; i < distance.Length; i++) {
			moto._coveredDistance = distance[i];
			game.frames(1);
			Assert.Equal(level[i], (int)priv(logic, "_difficultyLevel"));
		}
	}

	// Motorcycle health clamp (at 100: the collisions job): draining off road stops at 0, not below.
	[Fact]
	public void motorcycleHealthClamp() {
		Game game = Game.startRound();
		Motorcycle moto = Game.find<GameLogic>()._motorcycle;
		Vector3 p0 = moto._container.transform.position;
		moto._container.transform.position = new Vector3(6.5f, p0.y, p0.z);
		moto.health = 0.05f;
		moto._speed = 0.9f;
		game.frames(2); // the first frame finds the bike off road, the second drains 0.09
		Assert.Equal(0f, moto.health);
	}

	// Motorcycle brake (slower than 0.6, the 0.6 floor and the delay: the nitro and brake job): ignored at exactly 0.6;
	// once it runs, letting go does not stop it; it stops itself at half the speed it started at; it is ignored
	// until 5 s have passed, and not longer.
	[Fact]
	public void motorcycleBrakeRules() {
		Game game = Game.startRound();
		Motorcycle moto = Game.find<GameLogic>()._motorcycle;
		moto._speed = 0.6f;
		game.hold("btn_up_big");
		Assert.False(moto.brake);
		game.release("btn_up_big");

		moto._speed = 1.5f;
		game.hold("btn_up_big");
		game.frames(1);
		game.release("btn_up_big");
		Assert.True(moto.brake);
		for (int i = 0; i < 40 && moto.brake; i++) game.frames(1);
		Assert.False(moto.brake);
		Assert.Equal(0.75f, moto._speed);

		// 148 frames (4.93 s) after the brake ended it is still ignored, 3 frames later (5.03 s) it works; the bike
		// waits slowly so that it stays behind the traffic. That brake, at 0.7, slows from there: the floor is half
		// of its own speed, not of the first brake's.
		moto._speed = 0f;
		game.frames(148);
		moto._speed = 1.5f;
		game.hold("btn_up_big");
		Assert.False(moto.brake);
		game.release("btn_up_big");
		game.frames(3);
		moto._speed = 0.7f;
		game.hold("btn_up_big");
		Assert.True(moto.brake);
		game.frames(1);
		Assert.True(moto._speed < 0.7f, "speed " + moto._speed);
	}

	// MotorcycleCollider damage (push and pause: the collisions and pause jobs): power sqrt(|speed diff| * |mass diff|
	// * 0.00005) costs power * 50 * hit ratio a frame; the hit restarts the no-hit distance and a cop counts for its
	// achievement; equal speeds do no harm; a fatal hit marks the heavy crash sound.
	[Fact]
	public void collisionDamage() {
		Game game = Game.startRound();
		GameLogic logic = Game.find<GameLogic>();
		Motorcycle moto = logic._motorcycle;
		Enemy car = spawnEnemy(game, moto);
		car._isCop = false;
		car._mass = 1250f;
		car._speed = 0.2f;
		game.frames(1);
		float hitAt = 0f;
		Action<float, float> hit = (x, bikeSpeed) => {
			moto._container.transform.position = new Vector3(0f, 0f, 0f);
			car._container.transform.position = new Vector3(x, 0f, 0f);
			moto._speed = bikeSpeed;
			hitAt = moto._coveredDistance;
			game.frames(1);
			car._container.transform.position = new Vector3(x, 0f, 40f);
		};

		moto.health = 100f;
		hit(1f, 1.0f);
		Assert.Equal(80f, moto.health, 3);
		Assert.Equal(hitAt, logic._lastHitMile);
		Assert.False(logic._hitTheCop);

		car._isCop = true;
		hit(1f, 1.0f);
		Assert.Equal(60f, moto.health, 3);
		Assert.True(logic._hitTheCop);

		hit(1f, 0.2f);
		Assert.Equal(60f, moto.health, 3);

		moto.health = 10f;
		Assert.False(moto._advancedHitPlay);
		hit(1f, 1.0f);
		Assert.Equal(0f, moto.health);
		Assert.True(moto._advancedHitPlay);
	}

	// Enemy lane changes: a slower car less than 15 ahead sends a car to the nearest free lane (from the middle,
	// the other side when the one drawn is taken; a pit ahead does the same); a lane with a car less than 15 ahead
	// or behind is not free, and with no free lane the car slows to the one ahead; a slower car 16 ahead or a
	// faster one 10 ahead changes nothing.
	[Fact]
	public void trafficLaneChanges() {
		Game game = Game.startRound(seed: 2);
		Motorcycle moto = Game.find<GameLogic>()._motorcycle;
		Enemy a = spawnEnemy(game, moto), b = spawnEnemy(game, moto), c = spawnEnemy(game, moto);
		a._speed = 0.5f;
		b._speed = 0.3f;
		c._speed = 0.5f;
		void setup(int la, float za, int lb, float zb, int lc, float zc, int seed = 1) {
			place(a, 3, 30f);
			place(b, 2, 30f);
			place(c, 1, 30f);
			moto._speed = 0.5f;
			game.frames(1);
			place(a, la, za);
			place(b, lb, zb);
			place(c, lc, zc);
			moto._speed = 0.5f;
			Host.seedRandom(seed);
			game.frames(1);
		}

		setup(1, 30f, 1, 40f, 3, 60f);
		Assert.Equal(2, a.lane);
		Assert.Equal(0f, a._container.transform.position.x);

		// Seed 2 makes the middle car draw lane 1 first, which is taken.
		setup(2, 30f, 2, 40f, 1, 32f, 2);
		Assert.Equal(3, a.lane);

		setup(1, 30f, 1, 40f, 2, 26f);
		Assert.Equal(1, a.lane);
		Assert.Equal(b.speed, a.speed);

		setup(1, 30f, 1, 46f, 3, 60f);
		Assert.Equal(1, a.lane);
		Assert.Equal(0.5f, a.speed);

		b._speed = 0.7f;
		setup(1, 30f, 1, 40f, 3, 60f);
		Assert.Equal(1, a.lane);

		List<OtherEnvironmentObject> scenery = (List<OtherEnvironmentObject>)priv(Game.find<GameLogic>(), "_otherEnvironmentObjectsPool");
		OtherEnvironmentObject pit = scenery.First(o => o._isPit);
		pit.gameObject.SetActiveRecursively(true);
		pit.lane = 1;
		pit._container.transform.position = new Vector3(pit._container.transform.position.x, 0f, 40f);
		setup(1, 30f, 2, 60f, 3, 60f);
		Assert.Equal(2, a.lane);
	}

	// Achievement conditions (500 coins and the crash: the achievements job): saved plus this round's coins reach
	// 1000, 2000; saved plus this round's miles reach 100, 300; 2 miles since the last hit; hitting the cop.
	[Fact]
	public void achievementConditions() {
		Game game = Game.startRound();
		GameLogic logic = Game.find<GameLogic>();
		Motorcycle moto = logic._motorcycle;
		Action<string> step = expected => {
			game.frames(1);
			Assert.Equal(expected, achievements());
		};
		ProgressManager._allTimeCoins = 990;
		logic._coinsCollected = 9;
		step("01000000");
		logic._coinsCollected = 10;
		step("01100000");
		ProgressManager._allTimeCoins = 1990;
		step("01110000");

		ProgressManager._milesDriven = 99.9f;
		moto._coveredDistance = 70f;
		step("01110000");
		moto._coveredDistance = 90f;
		step("01110100");

		logic._lastHitMile = 1000f;
		moto._coveredDistance = 2590f;
		step("01110100");
		moto._coveredDistance = 2610f;
		step("01110101");
		ProgressManager._milesDriven = 296.7f;
		step("01110101");
		ProgressManager._milesDriven = 296.8f;
		step("01110111");

		logic._hitTheCop = true;
		step("11110111");
	}

	// Ads once removed (in the menu: the shop job): the banner stays hidden in the ride and on the lose screen, and no
	// interstitial comes on play or on losing even with more than 600 coins in total.
	[Fact]
	public void noAdsOnceRemoved() {
		Game game = Game.boot(seed: 4);
		ProgressManager._adsRemoved = true;
		ProgressManager._allTimeCoins = 1000;
		ProgressManager._helpViewed = true;
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			GameLogic._checkedForDailyRewardThisSession = true;
			game.tap("btn_play");
			game.tap("btn_next");
			game.frames(20);
			game.tap("btn_go");
			game.frames(5);
			Assert.False(Advertisement.Banner.isShown);
			Game.find<GameLogic>()._motorcycle.health = 0f;
			game.frames(3);
		} finally {
			Console.SetOut(console);
		}
		Assert.True(Game.find<GameLogic>().lose);
		Assert.False(Advertisement.Banner.isShown);
		Assert.DoesNotContain("interstitial", printed.ToString());
	}
}
