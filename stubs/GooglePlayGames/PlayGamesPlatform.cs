// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform): a local player signs in; scores and achievement progress are kept here and shown as text.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum SignInStatus
	{
		NotAttempted,
		Success
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform instance;

		private PlayGamesLocalUser user = new PlayGamesLocalUser();
		// Leaderboard id to the best score of each user id, in the order first reported.
		private Dictionary<string, Dictionary<string, long>> scores = new Dictionary<string, Dictionary<string, long>>();
		private Dictionary<string, double> achievements = new Dictionary<string, double>();

		private PlayGamesPlatform()
		{
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get
			{
				return user;
			}
		}

		/// <summary>
		/// Keeps the best score of the signed-in player on that board.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			// Scores stay in memory on this machine, and the callback runs before the method
			// returns, whereas the real plugin submits them to the Play Games service.
			bool success = user.authenticated;
			if (success)
			{
				Dictionary<string, long> boardScores;
				if (!scores.TryGetValue(board, out boardScores))
				{
					boardScores = new Dictionary<string, long>();
					scores[board] = boardScores;
				}
				long best;
				if (!boardScores.TryGetValue(user.id, out best) || score > best)
				{
					boardScores[user.id] = score;
				}
			}
			UnityEngine.Engine.Print("[Play Games] ReportScore " + score + " to " + board + (success ? "" : ": not signed in"));
			if (callback != null)
			{
				callback(success);
			}
		}

		/// <summary>
		/// Keeps the highest progress reported for the achievement; 100 unlocks it.
		/// </summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool success = user.authenticated;
			if (success)
			{
				double kept;
				if (!achievements.TryGetValue(achievementID, out kept) || progress > kept)
				{
					achievements[achievementID] = progress;
				}
			}
			UnityEngine.Engine.Print("[Play Games] ReportProgress " + achievementID + " " + progress + (success ? "" : ": not signed in"));
			if (callback != null)
			{
				callback(success);
			}
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			List<IScore> loaded = new List<IScore>();
			Dictionary<string, long> boardScores;
			if (scores.TryGetValue(leaderboardID, out boardScores))
			{
				foreach (KeyValuePair<string, long> entry in boardScores)
				{
					loaded.Add(new PlayGamesScore(leaderboardID, entry.Key, entry.Value));
				}
			}
			if (callback != null)
			{
				callback(loaded.ToArray());
			}
		}

		/// <summary>
		/// Boards, and achievements below, are printed as lines of text instead of opening the Play
		/// Games screens.
		/// </summary>
		public void ShowLeaderboardUI()
		{
			if (scores.Count == 0)
			{
				UnityEngine.Engine.Print("[Play Games] leaderboards: no scores");
			}
			foreach (string board in scores.Keys)
			{
				ShowLeaderboardUI(board);
			}
		}

		public void ShowLeaderboardUI(string leaderboardID)
		{
			Dictionary<string, long> boardScores;
			if (!scores.TryGetValue(leaderboardID, out boardScores) || boardScores.Count == 0)
			{
				UnityEngine.Engine.Print("[Play Games] leaderboard " + leaderboardID + ": no scores");
				return;
			}
			foreach (KeyValuePair<string, long> entry in boardScores)
			{
				UnityEngine.Engine.Print("[Play Games] leaderboard " + leaderboardID + ": " + entry.Key + " " + entry.Value);
			}
		}

		public void ShowAchievementsUI()
		{
			if (achievements.Count == 0)
			{
				UnityEngine.Engine.Print("[Play Games] achievements: none");
			}
			foreach (KeyValuePair<string, double> entry in achievements)
			{
				UnityEngine.Engine.Print("[Play Games] achievement " + entry.Key + ": " + entry.Value + "%");
			}
		}

		private class PlayGamesLocalUser : ILocalUser
		{
			private SignInStatus status = SignInStatus.NotAttempted;

			public bool authenticated
			{
				get
				{
					return status == SignInStatus.Success;
				}
			}

			public string id
			{
				get
				{
					return authenticated ? "local_player" : "0";
				}
			}

			public string userName
			{
				get
				{
					return authenticated ? "Local Player" : string.Empty;
				}
			}

			public void Authenticate(Action<bool> callback)
			{
				// Sign-in always succeeds at once here, with no account prompt and no network,
				// unlike the real plugin, where it can fail or be cancelled.
				status = SignInStatus.Success;
				UnityEngine.Engine.Print("[Play Games] Authenticate: " + status + (authenticated ? " as " + userName : ""));
				if (callback != null)
				{
					callback(authenticated);
				}
			}
		}

		private class PlayGamesScore : IScore
		{
			private string board;
			private string user;
			private long score;

			public PlayGamesScore(string leaderboardID, string userID, long value)
			{
				board = leaderboardID;
				user = userID;
				score = value;
			}

			public string userID
			{
				get
				{
					return user;
				}
			}

			public long value
			{
				get
				{
					return score;
				}
			}

			public string formattedValue
			{
				get
				{
					return score.ToString();
				}
			}

			public string leaderboardID
			{
				get
				{
					return board;
				}
			}
		}
	}
}
