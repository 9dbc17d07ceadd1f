// Stand-in for the iOS native plugin's Game Center manager: the local player only; scores, achievement progress and requests are recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public enum GCBoardTimeSpan { GCBoardTimeSpanAllTime }

public enum GCCollectionType { GCCollectionTypeFriendsOnly, GCCollectionTypeGlonal }

public class GCScore
{
	public int rank;
	public int score;
}

public class GCLeaderBoard
{
	public string id;
	readonly List<GCScore> scores;

	public GCLeaderBoard(string id, List<GCScore> scores) { this.id = id; this.scores = scores; }

	/// <summary>The entry at a 1-based rank, or null if the board has none there.</summary>
	public GCScore GetScore(int rank, GCBoardTimeSpan timeSpan, GCCollectionType collection) => scores.FirstOrDefault(s => s.rank == rank);
}

public class AchievementTemplate
{
	public string id;
	public float progress;
}

public class LeaderBoardScoreData
{
	public string leaderboardId;
	/// <summary>The local player's entry, or null if no score was reported to the board.</summary>
	public GCScore score;
}

public static class GameCenterManager
{
	public static EventDispatcher dispatcher = new EventDispatcher();
	/// <summary>Every request in order, e.g. "reportScore 1234 board_id".</summary>
	public static List<string> Record = new List<string>();
	/// <summary>The scores reported, per leaderboard id, in order.</summary>
	public static Dictionary<string, List<int>> Scores = new Dictionary<string, List<int>>();
	/// <summary>The progress (0..100) per achievement id.</summary>
	public static Dictionary<string, float> Achievements = new Dictionary<string, float>();

	public static void registerAchievement(string id)
	{
		Record.Add("registerAchievement " + id);
		if (!Achievements.ContainsKey(id)) Achievements[id] = 0;
	}

	public static void init()
	{
		Record.Add("init");
		dispatcher.dispatchEvent("game_center_player_authenticated");
	}

	/// <summary>The board as the local player sees it: the player's best score at rank 1.</summary>
	public static GCLeaderBoard GetLeaderBoard(string id)
	{
		var list = new List<GCScore>();
		var best = Best(id);
		if (best != null) list.Add(best);
		return new GCLeaderBoard(id, list);
	}

	public static void loadScore(string id, int from, int to, GCBoardTimeSpan timeSpan, GCCollectionType collection)
	{
		Record.Add("loadScore " + id + " " + from + " " + to + " " + timeSpan + " " + collection);
	}

	public static void getScore(string id, GCBoardTimeSpan timeSpan, GCCollectionType collection)
	{
		Record.Add("getScore " + id + " " + timeSpan + " " + collection);
		dispatcher.dispatchEvent("game_center_leader_board_score_loaded", new LeaderBoardScoreData { leaderboardId = id, score = Best(id) });
	}

	public static void reportScore(int score, string id)
	{
		Record.Add("reportScore " + score + " " + id);
		if (!Scores.TryGetValue(id, out var list)) Scores[id] = list = new List<int>();
		list.Add(score);
	}

	public static void issueLeaderboardChallenge(string id, string message, string friendId)
	{
		Record.Add("issueLeaderboardChallenge " + id + " " + friendId + " " + message);
	}

	public static void issueAchievementChallenge(string id, string message, string friendId)
	{
		Record.Add("issueAchievementChallenge " + id + " " + friendId + " " + message);
	}

	/// <summary>The local player has no friends here: the (empty) list is loaded at once.</summary>
	public static void RetrieveFriends()
	{
		Record.Add("RetrieveFriends");
		dispatcher.dispatchEvent("game_center_friend_list_loaded");
	}

	public static void showLeaderBoards() => Show("showLeaderBoards");
	public static void showLeaderBoard(string id) => Show("showLeaderBoard " + id);
	public static void showAchievements() => Show("showAchievements");

	public static void resetAchievements()
	{
		Record.Add("resetAchievements");
		foreach (var id in Achievements.Keys.ToList()) Achievements[id] = 0;
		dispatcher.dispatchEvent("game_center_achievements_reset");
	}

	/// <summary>Progress is a percentage; it never goes down and stops at 100.</summary>
	public static void submitAchievement(float percent, string id, bool notifyComplete)
	{
		Record.Add("submitAchievement " + percent.ToString(CultureInfo.InvariantCulture) + " " + id + " " + notifyComplete);
		Achievements.TryGetValue(id, out var old);
		float progress = Math.Min(100f, Math.Max(old, percent));
		Achievements[id] = progress;
		dispatcher.dispatchEvent("game_center_achievement_progress", new AchievementTemplate { id = id, progress = progress });
	}

	static GCScore Best(string id) =>
		Scores.TryGetValue(id, out var list) && list.Count > 0 ? new GCScore { rank = 1, score = list.Max() } : null;

	static void Show(string request)
	{
		Record.Add(request);
		Debug.Log("[GameCenter] " + request);
	}
}
