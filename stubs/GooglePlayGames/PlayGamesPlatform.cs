// Stand-in for Google Play Games' PlayGamesPlatform and client configuration: a local player signs in; achievements and scores are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

	public class PlayGamesClientConfiguration
	{
		internal bool savedGames;

		public class Builder
		{
			readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
			public Builder EnableSavedGames() { config.savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() { return config; }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public string userName { get { return "Local Player"; } }
			public bool authenticated { get; set; }
			/// <summary>
			/// Sign-in always succeeds here and calls back at once, unlike Play Games, where it
			/// runs asynchronously and can fail or be refused.
			/// </summary>
			public void Authenticate(Action<bool> callback) { authenticated = true; Debug.Log("Play Games: signed in as " + userName); callback?.Invoke(true); }
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100.0; } }
			public DateTime lastReportedDate { get; set; }
		}

		static PlayGamesPlatform instance;
		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		readonly SavedGameClient savedGames;
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();

		PlayGamesPlatform() { savedGames = new SavedGameClient(user); }

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.config = configuration; }

		public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

		public ILocalUser localUser { get { return user; } }

		public ISavedGameClient SavedGame { get { return config.savedGames ? savedGames : null; } }

		public void SignOut() { user.authenticated = false; Debug.Log("Play Games: signed out"); }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated)
			{
				achievements.TryGetValue(achievementID, out Achievement a);
				achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = Math.Max(progress, a == null ? 0 : a.percentCompleted), lastReportedDate = DateTime.Now };
				Debug.Log("Play Games: achievement " + achievementID + " at " + progress + "%");
			}
			callback?.Invoke(user.authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				bestScores.TryGetValue(board, out long best);
				bestScores[board] = Math.Max(best, score);
				Debug.Log("Play Games: score " + score + " on " + board);
			}
			callback?.Invoke(user.authenticated);
		}

		/// <summary>
		/// Only achievements reported in this session are returned, whereas Play Games returns
		/// every achievement defined for the game, locked ones included.
		/// </summary>
		public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(achievements.Values.ToArray<IAchievement>()); }

		/// <summary>
		/// Both UI calls only log in this stub, where Play Games opens its achievements or
		/// leaderboard screen.
		/// </summary>
		public void ShowAchievementsUI() { Debug.Log("Play Games: achievements UI (" + achievements.Count + " unlocked or in progress)"); }

		public void ShowLeaderboardUI(string leaderboardId)
		{
			bestScores.TryGetValue(leaderboardId ?? "", out long best);
			Debug.Log("Play Games: leaderboard UI for " + leaderboardId + " (best " + best + ")");
		}
	}
}
