// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: the active social platform and the calls forwarded to it; by default a local one nobody signs in to.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadScores(string leaderboardID, Action<IScore[]> callback);
		void ShowLeaderboardUI();
	}

	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		string formattedValue { get; }
		string leaderboardID { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static ISocialPlatform active;

		public static ISocialPlatform Active
		{
			get
			{
				if (active == null)
				{
					// Unity's default local platform lets its user authenticate and keeps reported
					// scores; this one never authenticates and fails every report.
					active = new NoPlatform();
				}
				return active;
			}
			set
			{
				active = value;
			}
		}

		public static ILocalUser localUser
		{
			get
			{
				return Active.localUser;
			}
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			Active.LoadScores(leaderboardID, callback);
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		/// <summary>
		/// The platform before any is activated: its user never signs in, so every report fails and no scores load.
		/// </summary>
		private class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser
			{
				get
				{
					return this;
				}
			}

			public bool authenticated
			{
				get
				{
					return false;
				}
			}

			public string id
			{
				get
				{
					return "0";
				}
			}

			public string userName
			{
				get
				{
					return string.Empty;
				}
			}

			public void Authenticate(Action<bool> callback)
			{
				UnityEngine.Engine.Print("[Social] Authenticate: no social platform");
				if (callback != null)
				{
					callback(false);
				}
			}

			public void ReportScore(long score, string board, Action<bool> callback)
			{
				if (callback != null)
				{
					callback(false);
				}
			}

			public void ReportProgress(string achievementID, double progress, Action<bool> callback)
			{
				if (callback != null)
				{
					callback(false);
				}
			}

			public void LoadScores(string leaderboardID, Action<IScore[]> callback)
			{
				if (callback != null)
				{
					callback(new IScore[0]);
				}
			}

			public void ShowLeaderboardUI()
			{
				UnityEngine.Engine.Print("[Social] ShowLeaderboardUI: no social platform");
			}
		}
	}
}
