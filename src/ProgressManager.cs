/*
 * Keeps the player's lasting progress in static fields and mirrors it to PlayerPrefs. This covers
 * high score, coins, miles, bike and environment unlocks, achievements, daily reward state, ads,
 * quality and sound. initialize must run before any other member, because only loadValues or
 * initValues create the arrays. Purchases and in-app calls save at once. endOfRoundUpdate,
 * updateAchievements and applyDailyReward change memory only and rely on a later save. Costs and
 * rewards come from fixed tables indexed by type.
 */
using UnityEngine;

public class ProgressManager : MonoBehaviour
{
	/// <summary>
	/// Indexed by motorcycle type, so each type needs an entry here for getMotorcycleCost. Index 0
	/// costs nothing.
	/// </summary>
	private static int[] _motorcyclesCost = new int[] {0,300,600,800,800,1000,1200,1600,2000};
	private static int[] _environmentCost = new int[] {0,500,1000};
	
	/// <summary>
	/// One entry per day of a streak, picked by _rewardCounter. Day 1 gives 25 and day 8 gives
	/// 3200, after which the streak wraps back to 25.
	/// </summary>
	public static int[] _dailyRewards = new int[] {25,50,100,200,400,800,1600,3200};
	
	public static int _highScore;
	public static int _coins;
	public static int _allTimeCoins;
	public static float _milesDriven;
	public static bool _helpViewed;
	public static bool[] _motorcyclesStatus;
	public static bool[] _environmentStatus;
	public static Achievement[] _achievements;
	public static System.DateTime _lastRewardDate;
	public static int _rewardCounter;
	public static bool _adsRemoved;
	
	/// <summary>
	/// These defaults remain when no save exists, since initValues does not set quality or sound.
	/// </summary>
	public static int _quality = 2;
	public static bool soundEnabled = true;
	
	public static void initialize()
	{
		// A save counts only if all three keys exist. If any is missing, the save is replaced with
		// fresh values.
		bool existsGame = (PlayerPrefs.HasKey(SaveKeys.INT_HIGH_SCORE) && PlayerPrefs.HasKey(SaveKeys.INT_COINS) && PlayerPrefs.HasKey(SaveKeys.INT_ALL_TIME_COINS));
		if(existsGame)
		{
			loadValues();
		}
		else
		{
			initValues();
		}
		// Saving right after loading or creating writes every key, so the next loadValues finds
		// each key it reads.
		save();
	}
	
	private static void initValues()
	{
		_highScore = 0;
		_coins = 0;
		_allTimeCoins = 0;
		_milesDriven = 0f;
		_helpViewed = false;
		
		_motorcyclesStatus = new bool[Motorcycle.TOTAL_TYPES];
		for(int i = 0; i < Motorcycle.TOTAL_TYPES; i++)
		{
			// The scooter, the moped and the first snow bike start unlocked.
			if(i == Motorcycle.TYPE_SCOOTER || i == Motorcycle.TYPE_MOPED || i == Motorcycle.TYPE_SNOW1)
			{
				_motorcyclesStatus[i] = true;
			}
			else
			{
				_motorcyclesStatus[i] = false;
			}
		}
		
		
		_environmentStatus = new bool[CustomEnvironment.TOTAL_TYPES];
		for(int i = 0; i < CustomEnvironment.TOTAL_TYPES; i++)
		{
			if(i == CustomEnvironment.ENV_TYPE_FIELD)
			{
				_environmentStatus[i] = true;
			}
			else
			{
				_environmentStatus[i] = false;
			}
		}
		
		_achievements = new Achievement[Achievement.TOTAL_ACHIEVEMENTS];
		for(int i = 0; i < Achievement.TOTAL_ACHIEVEMENTS; i++)
		{
			_achievements[i] = new Achievement(i, false);
		}
		
		// Setting yesterday's date and a counter of -1 makes the first checkDailyReward see a
		// next-day visit. That visit raises the counter to 0, the first reward.
		_lastRewardDate = System.DateTime.Now.AddDays(-1);
		_rewardCounter = -1;
		
		_adsRemoved = false;
	}
	
	private static void loadValues()
	{
		_highScore = PlayerPrefs.GetInt(SaveKeys.INT_HIGH_SCORE);
		_coins = PlayerPrefs.GetInt(SaveKeys.INT_COINS);
		_allTimeCoins = PlayerPrefs.GetInt(SaveKeys.INT_ALL_TIME_COINS);
		_milesDriven = PlayerPrefs.GetFloat(SaveKeys.FLOAT_MILES_DRIVEN);
		// Booleans are stored as the text from bool.ToString and read back with Convert.ToBoolean.
		_helpViewed = System.Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.BOOL_HELP_VIEWED));
		
		
		//Motorcycles will retain unlocking data even after new bike indexes were made
		_motorcyclesStatus = new bool[Motorcycle.TOTAL_TYPES];
		//if new bikes are already added
		if(PlayerPrefs.HasKey(SaveKeys.NA_MOTORCYCLE_STATUS+(Motorcycle.TOTAL_TYPES - 1)))
		{
			// A key for the last index exists, so the save was written with the current bike count
			// and each index reads its own key.
			for(int i = 0; i < Motorcycle.TOTAL_TYPES; i++)
			{
				_motorcyclesStatus[i] = System.Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_MOTORCYCLE_STATUS+i));
			}
		}
		else
		{
			
			// A save with two fewer bike keys is remapped as follows. Saved indexes 0 to 2 stay
			// put, saved 3 and 4 go to 4 and 5, and saved 5 and 6 go to 7 and 8. Indexes 3 and 6
			// start locked.
			for(int i = 0; i < Motorcycle.TOTAL_TYPES; i++)
			{
				//Old bikes
				if(i < 3)
				{
					_motorcyclesStatus[i] = System.Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_MOTORCYCLE_STATUS+i));
				}
				
				//First new bike
				else if(i == 3)
				{
					_motorcyclesStatus[i] = false;
				}
				
				//Old bikes have to shift back by 1 index
				else if(i > 3 && i < 6)
				{
					_motorcyclesStatus[i] = System.Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_MOTORCYCLE_STATUS+(i-1)));
				}
				
				//Second new bike
				else if(i == 6)
				{
					_motorcyclesStatus[i] = false;
				}
				
				//Old bikes have to shift back by 2 index
				else if(i > 6)
				{
					_motorcyclesStatus[i] = System.Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_MOTORCYCLE_STATUS+(i-2)));
				}
			}
		}
		
		_environmentStatus = new bool[CustomEnvironment.TOTAL_TYPES];
		for(int i = 0; i < CustomEnvironment.TOTAL_TYPES; i++)
		{
			// Environments have no remapping, so each index reads the key with its own number.
			_environmentStatus[i] = System.Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_ENVIRONMENT_STATUS+i));
		}
		
		_achievements = new Achievement[Achievement.TOTAL_ACHIEVEMENTS];
		for(int i = 0; i < Achievement.TOTAL_ACHIEVEMENTS; i++)
		{
			_achievements[i] = new Achievement(i, System.Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.NA_ACHIEVEMENT+i)));
		}
		
		// The date is written in the round-trip format, which reads the same under any culture; a
		// save from before holds the device culture's ToString and is read with Parse.
		string lastRewardDate = PlayerPrefs.GetString(SaveKeys.DATE_LAST_REWARD_DATE);
		if(!System.DateTime.TryParseExact(lastRewardDate, "o", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out _lastRewardDate))
		{
			_lastRewardDate = System.DateTime.Parse(lastRewardDate);
		}
		_rewardCounter = PlayerPrefs.GetInt(SaveKeys.INT_REWARD_COUNTER);
		
		_adsRemoved = System.Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.BOOL_ADS_REMOVED));
		
		// Quality and sound may be missing from a save, so they fall back to 2 and enabled.
		if(PlayerPrefs.HasKey(SaveKeys.INT_QUALITY))
		{
			_quality = PlayerPrefs.GetInt(SaveKeys.INT_QUALITY);
		}
		else
		{
			_quality = 2;
		}
		
		if(PlayerPrefs.HasKey(SaveKeys.BOOL_SOUND))
		{
			soundEnabled = System.Convert.ToBoolean(PlayerPrefs.GetString(SaveKeys.BOOL_SOUND));
		}
		else
		{
			soundEnabled = true;
		}
	}
	
	/// <summary>
	/// Writes every field, so the three arrays must already exist. PlayerPrefs.Save is not called
	/// here, and Unity writes prefs to disk on its own, for example on a normal quit.
	/// </summary>
	public static void save()
	{
		PlayerPrefs.SetInt(SaveKeys.INT_HIGH_SCORE, _highScore);
		PlayerPrefs.SetInt(SaveKeys.INT_COINS, _coins);
		PlayerPrefs.SetInt(SaveKeys.INT_ALL_TIME_COINS, _allTimeCoins);
		PlayerPrefs.SetFloat(SaveKeys.FLOAT_MILES_DRIVEN, _milesDriven);
		PlayerPrefs.SetString(SaveKeys.BOOL_HELP_VIEWED, _helpViewed.ToString());
		for(int i = 0; i < Motorcycle.TOTAL_TYPES; i++)
		{
			PlayerPrefs.SetString(SaveKeys.NA_MOTORCYCLE_STATUS+i, _motorcyclesStatus[i].ToString());
		}
		for(int i = 0; i < CustomEnvironment.TOTAL_TYPES; i++)
		{
			PlayerPrefs.SetString(SaveKeys.NA_ENVIRONMENT_STATUS+i, _environmentStatus[i].ToString());
		}
		for(int i = 0; i < Achievement.TOTAL_ACHIEVEMENTS; i++)
		{
			PlayerPrefs.SetString(SaveKeys.NA_ACHIEVEMENT+i, _achievements[i]._unlocked.ToString());
		}
		PlayerPrefs.SetString(SaveKeys.DATE_LAST_REWARD_DATE, _lastRewardDate.ToString("o"));
		PlayerPrefs.SetInt(SaveKeys.INT_REWARD_COUNTER, _rewardCounter);
		PlayerPrefs.SetString(SaveKeys.BOOL_ADS_REMOVED, _adsRemoved.ToString());
		PlayerPrefs.SetInt(SaveKeys.INT_QUALITY, _quality);
		PlayerPrefs.SetString(SaveKeys.BOOL_SOUND, soundEnabled.ToString());
	}
	
	public static bool getAchievementStatus(int type)
	{
		// type must be from 0 to TOTAL_ACHIEVEMENTS minus one, or the array access throws
		// IndexOutOfRangeException.
		return _achievements[type]._unlocked;
	}
	
	public static int getMotorcycleCost(int type)
	{
		return _motorcyclesCost[type];
	}
	
	public static bool buyMotorcycle(int type)
	{
		// The bike must be affordable and still locked. Asking to buy one already owned returns
		// false and takes no coins.
		if( ableToBuyMotorcycle(type) == true && _motorcyclesStatus[type] == false )
		{
			_motorcyclesStatus[type] = true;
			_coins -= getMotorcycleCost(type);
			save();
			return true;
		}
		return false;
	}
	
	public static bool ableToBuyMotorcycle(int type)
	{
		// Having exactly the price is enough. 600 coins buy a 600-coin bike and leave 0.
		return (_coins - getMotorcycleCost(type) >= 0);
	}
	
	public static bool getMotorcycleUnlockedStatus(int type)
	{
		return _motorcyclesStatus[type];
	}
	
	public static bool newBikeAvailable()
	{
		// Returns true at the first locked bike whose cost is no more than the current coins.
		for(int i = 0; i < Motorcycle.TOTAL_TYPES; i++)
		{
			if(getMotorcycleUnlockedStatus(i) == false && ableToBuyMotorcycle(i) == true)
			{
				return true;
			}
		}
		return false;
	}
	
	
	
	
	public static int getEnvironmentCost(int type)
	{
		return _environmentCost[type];
	}
	
	public static bool buyEnvironment(int type)
	{
		// Same rules as buyMotorcycle, applied to the environment tables.
		if( ableToBuyEnvironment(type) == true && _environmentStatus[type] == false )
		{
			_environmentStatus[type] = true;
			_coins -= getEnvironmentCost(type);
			save();
			return true;
		}
		return false;
	}
	
	public static bool ableToBuyEnvironment(int type)
	{
		return (_coins - getEnvironmentCost(type) >= 0);
	}
	
	public static bool getEnvironmentUnlockedStatus(int type)
	{
		return _environmentStatus[type];
	}
	
	
	
	/// <summary>
	/// Compares calendar days in local time as long-date strings, so the time of day does not
	/// matter. It returns -1 if today's reward was already taken, 1 for a visit the day after the
	/// last reward, and 0 after any other gap. A last date later than tomorrow, as after a clock
	/// change, also resets the streak.
	/// </summary>
	public static int checkDailyReward(MenuLogic menuLogic)
	{
		//Award already got today
		if(_lastRewardDate.ToLongDateString() == System.DateTime.Now.ToLongDateString())
		{
			print("ALREADY GOT AWARD TODAY");
			return -1;
		}
		//Come in second day
		else if(_lastRewardDate.AddDays(1).ToLongDateString() == System.DateTime.Now.ToLongDateString())
		{
			print("COUNTER INCREASED! COME AGAIN");
			// At 7, the last entry worth 3200, another next-day visit wraps the counter to 0.
			if(_rewardCounter < _dailyRewards.Length-1)
			{
				_rewardCounter++;
			}
			else
			{
				_rewardCounter = 0;
			}
			return 1;
		}
		//Come after second day
		else if(_lastRewardDate.AddDays(1).ToLongDateString() != System.DateTime.Now.ToLongDateString())
		{
			print("COUNTER RESETED. COME EVERYDAY TO GET BONUSES");
			_rewardCounter = 0;
			return 0;
		}
		return -1;
	}
	
	public static void applyDailyReward()
	{
		// checkDailyReward must run first so _rewardCounter lies in 0 to 7. Storing now as the
		// last date makes any later check on the same day return -1.
		_allTimeCoins += _dailyRewards[_rewardCounter];
		_coins += _dailyRewards[_rewardCounter];
		_lastRewardDate = System.DateTime.Now;
	}
	
	
	public static void endOfRoundUpdate(int score, int coinsCollected, float milesDriven)
	{
		// The high score only ever rises. Coins and miles from the round are added to both the
		// spendable and lifetime totals.
		if(_highScore < score)
		{
			_highScore = score;
		}
		_coins += coinsCollected;
		_allTimeCoins += coinsCollected;
		_milesDriven += milesDriven;
	}
	
	/// <summary>
	/// The round's coins and miles are added to the saved totals, which grow only at the end of
	/// the round. Nothing is saved here.
	/// </summary>
	public static void updateAchievements(bool hitTheCop, int currentCoinsCollected, bool motorcycleIsDead, float currentMilesDriven, float milesWithoutHit, GameLogic gameLogic)
	{
		unlockAchievement(Achievement.ACHIEVEMENT_HIT_THE_COP, hitTheCop, gameLogic);
		// Lifetime coins plus this round's count toward the threshold. With 450 saved and 60
		// collected now, the sum is 510, which unlocks the 500-coin achievement.
		unlockAchievement(Achievement.ACHIEVEMENT_COLLECT_500_COINS, _allTimeCoins + currentCoinsCollected >= 500, gameLogic);
		unlockAchievement(Achievement.ACHIEVEMENT_COLLECT_1000_COINS, _allTimeCoins + currentCoinsCollected >= 1000, gameLogic);
		unlockAchievement(Achievement.ACHIEVEMENT_COLLECT_2000_COINS, _allTimeCoins + currentCoinsCollected >= 2000, gameLogic);
		unlockAchievement(Achievement.ACHIEVEMENT_FIRST_BLOOD, motorcycleIsDead, gameLogic);
		unlockAchievement(Achievement.ACHIEVEMENT_DRIVE_100_MILES, _milesDriven + currentMilesDriven >= 100f, gameLogic);
		unlockAchievement(Achievement.ACHIEVEMENT_DRIVE_300_MILES, _milesDriven + currentMilesDriven >= 300f, gameLogic);
		// Only the current hit-free distance counts here, with no saved total added.
		unlockAchievement(Achievement.ACHIEVEMENT_TWO_MILES_WITHOUT_HIT, milesWithoutHit >= 2f, gameLogic);
	}
	
	/// <summary>
	/// A locked achievement whose condition holds is unlocked and announced; an unlocked one is
	/// never announced again.
	/// </summary>
	private static void unlockAchievement(int type, bool conditionHolds, GameLogic gameLogic)
	{
		if(conditionHolds && !_achievements[type]._unlocked)
		{
			_achievements[type]._unlocked = true;
			gameLogic.activateAchievement(type);
		}
	}
	
	
	public static void inAppRemoveAds()
	{
		_adsRemoved = true;
		save();
	}
	
	public static void inAppCoinsPurchase(int coins)
	{
		// Bought coins also raise the lifetime total, so they count toward the coin achievements.
		_coins += coins;
		_allTimeCoins += coins;
		save();
	}
}
