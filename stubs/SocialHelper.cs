// Stand-in for the leaderboard and achievement service helper (SocialHelper), not the service: it
// keeps each board's best score and the unlocked achievements, and prints them when shown.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SocialHelper {
	public static Dictionary<string, long> Scores = new Dictionary<string, long>();
	public static HashSet<string> Achievements = new HashSet<string>();

	public static void ReportScore(string leaderboardId, long score, bool native) {
		long best;
		if (!Scores.TryGetValue(leaderboardId, out best) || score > best) Scores[leaderboardId] = score;
	}

	public static void UnlockAchievement(string achievementId, bool native) { Achievements.Add(achievementId); }

	public static void ShowLeaderboardUI(bool native) {
		Debug.Log("Leaderboards: " + string.Join(", ", Scores.Select(s => s.Key + " " + s.Value)));
	}

	public static void ShowAchievementUI(bool native) {
		Debug.Log("Achievements: " + string.Join(", ", Achievements));
	}

	internal static void Reset() {
		Scores.Clear();
		Achievements.Clear();
	}
}
