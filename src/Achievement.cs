/*
 * Holds one achievement as its index, from the constants below in the range 0 to
 * TOTAL_ACHIEVEMENTS minus one, plus whether the player has unlocked it.
 */
using UnityEngine;

public class Achievement
{
	/// <summary>
	/// Arrays and loops in ProgressManager are sized by this count, so a new constant needs this
	/// raised to match.
	/// </summary>
	public const int TOTAL_ACHIEVEMENTS = 8;
	
	public const int ACHIEVEMENT_HIT_THE_COP = 0;
	public const int ACHIEVEMENT_COLLECT_500_COINS = 1;
	public const int ACHIEVEMENT_COLLECT_1000_COINS = 2;
	public const int ACHIEVEMENT_COLLECT_2000_COINS = 3;
	public const int ACHIEVEMENT_FIRST_BLOOD = 4;
	public const int ACHIEVEMENT_DRIVE_100_MILES = 5;
	public const int ACHIEVEMENT_DRIVE_300_MILES = 6;
	public const int ACHIEVEMENT_TWO_MILES_WITHOUT_HIT = 7;
	
	public int _type;
	public bool _unlocked;
	
	public Achievement(int type, bool unlocked)
	{
		_type = type;
		_unlocked = unlocked;
	}
}
