// Stands in for the Heyzap SDK (achievements, leaderboard scores, interstitial ads); no server behind it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logs each call and keeps the achievements and scores it was given.
/// </summary>
public static class HeyzapLib
{
	public static readonly List<string> UnlockedAchievements = new List<string>();
	public static readonly List<(string leaderboardId, string score, string displayScore)> SubmittedScores = new List<(string, string, string)>();
	public static int InterstitialsShown;
	public static bool AdsEnabled;

	public static void unlockAchievement(string id)
	{
		Debug.Log("HeyzapLib.unlockAchievement " + id);
		UnlockedAchievements.Add(id);
	}

	public static void submitScore(string score, string displayScore, string leaderboardId)
	{
		Debug.Log("HeyzapLib.submitScore " + leaderboardId + " " + score + " (" + displayScore + ")");
		SubmittedScores.Add((leaderboardId, score, displayScore));
	}

	public static void showInterstitialAd()
	{
		Debug.Log("HeyzapLib.showInterstitialAd");
		InterstitialsShown++;
	}

	public static void load(bool showPopup)
	{
		Debug.Log("HeyzapLib.load " + showPopup);
	}

	public static void enableAds()
	{
		Debug.Log("HeyzapLib.enableAds");
		AdsEnabled = true;
	}

	public static bool isSupported()
	{
		return false;
	}

	public static void checkin()
	{
		Debug.Log("HeyzapLib.checkin");
	}

	/// <summary>
	/// Test/host hook: forgets everything kept.
	/// </summary>
	public static void Reset()
	{
		UnlockedAchievements.Clear();
		SubmittedScores.Clear();
		InterstitialsShown = 0;
		AdsEnabled = false;
	}
}
