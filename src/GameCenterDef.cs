/*
 * Translates game enums into leaderboard and achievement id strings and gives each achievement a
 * score multiplier.
 */
using UnityEngine;

public static class GameCenterDef
{
	private static string[] leaderboardsID = new string[]
	{
		"distance",
		"playcount",
		"reachvulcano",
		"maximus"
	};

	private static string[] achievementIDs = new string[]
	{
		"reach_vulcan",
		"max_upgrade",
		"kill_birds",
		"FS_JUMP_ON_BEACHBALL",
		"FS_PLAY100",
		"FS_1000stars",
		"FS_REACHSPEED",
		"FS_FIRSTJUMP",
		"FS_MYSTERYBOX",
		"FS_SURIVIVEVULCAN"
	};

	public static string getLeaderboardID(eLeaderBoard id)
	{
		// Enum value 1 maps to the first entry, so value 0 or a value past the array end throws
		// IndexOutOfRangeException.
		return GameCenterDef.leaderboardsID[(int)(id - 1)];
	}

	public static string getAchievementID(eAchievement id)
	{
		return GameCenterDef.achievementIDs[(int)(id - 1)];
	}

	public static float getAchievementMultiplier(eAchievement id)
	{
		// Only reach_vulcan and max_upgrade weigh 100; every other achievement gives 0.
		switch (id)
		{
		case eAchievement.reach_vulcan:
		case eAchievement.max_upgrade:
			return 100f;
		default:
			return 0f;
		}
	}
}
