// Stand-in for the Play Games plug-in (a sign-in service): the platform that Social forwards to,
// over the client that PlayGamesClientFactory picks.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		IPlayGamesClient client;

		PlayGamesPlatform(IPlayGamesClient client)
		{
			this.client = client;
		}

		public static void Activate()
		{
			Social.Active = new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient());
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			client.Authenticate(callback);
		}

		public void SignOut()
		{
			client.SignOut();
		}

		/// <summary>A progress of 100 unlocks the achievement.</summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			// Below 100, this stub only answers false; the plug-in's own platform reveals an
			// achievement reported at 0 and turns a percentage into steps for an incremental one.
			if (progress >= 100.0) client.UnlockAchievement(achievementID, callback);
			else callback(false);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			client.IncrementAchievement(achievementID, steps, callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			client.SubmitScore(board, score, callback);
		}

		public void ShowAchievementsUI()
		{
			client.ShowAchievementsUI();
		}

		public void ShowLeaderboardUI()
		{
			client.ShowLeaderboardUI();
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
		void Authenticate(Action<bool> callback);
		void SignOut();
		void UnlockAchievement(string achievementID, Action<bool> callback);
		void IncrementAchievement(string achievementID, int steps, Action<bool> callback);
		void SubmitScore(string board, long score, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	/// <summary>The editor's client: Play Games is not there, so sign-in is refused and nothing is kept.</summary>
	public class DummyClient : IPlayGamesClient
	{
		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("[play games] not available");
			callback(false);
		}

		public void SignOut() { }
		public void UnlockAchievement(string achievementID, Action<bool> callback) { callback(false); }
		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) { callback(false); }
		public void SubmitScore(string board, long score, Action<bool> callback) { callback(false); }
		public void ShowAchievementsUI() { }
		public void ShowLeaderboardUI() { }
	}
}
