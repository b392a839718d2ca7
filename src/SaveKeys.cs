/*
 * Names the PlayerPrefs keys for ProgressManager. The prefix tells the stored type, and NA_ keys
 * get an index appended, one key per bike, environment or achievement. Renaming a key leaves
 * existing saves stored under the old name.
 */
using UnityEngine;

public class SaveKeys
{
	public const string INT_HIGH_SCORE = "highScore";
	public const string INT_COINS = "coins";
	public const string INT_ALL_TIME_COINS = "allTimeCoins";
	public const string FLOAT_MILES_DRIVEN = "milesDriven";
	public const string BOOL_HELP_VIEWED = "helpViewed";
	public const string NA_MOTORCYCLE_STATUS = "motorcycleStatus";
	public const string NA_ENVIRONMENT_STATUS = "environmentStatus";
	public const string NA_ACHIEVEMENT = "achievement";
	
	/// <summary>
	/// Holds the date as a string in round-trip format.
	/// </summary>
	public const string DATE_LAST_REWARD_DATE = "lastRewardDate";
	public const string INT_REWARD_COUNTER = "rewardCounter";
	
	public const string BOOL_ADS_REMOVED = "adsRemoved";
	
	public const string INT_QUALITY = "quality";
	public const string BOOL_SOUND = "sound";
}
