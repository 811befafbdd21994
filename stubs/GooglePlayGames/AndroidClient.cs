// Stand-in for the Play Games plug-in's device client (a sign-in service): the player signs in,
// and the unlocked achievements, increments and best scores are kept in memory and shown on the
// achievements and leaderboard screens, which are reported.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames.Android
{
	public class AndroidClient : IPlayGamesClient
	{
		bool signedIn;
		List<string> unlocked = new List<string>();
		SortedDictionary<string, int> steps = new SortedDictionary<string, int>();
		SortedDictionary<string, long> best = new SortedDictionary<string, long>();

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			Debug.Log("[play games] signed in");
			callback(true);
		}

		public void SignOut()
		{
			signedIn = false;
			Debug.Log("[play games] signed out");
		}

		public void UnlockAchievement(string achievementID, Action<bool> callback)
		{
			if (signedIn && !unlocked.Contains(achievementID))
			{
				unlocked.Add(achievementID);
				Debug.Log("[play games] achievement unlocked: " + achievementID);
			}
			callback(signedIn);
		}

		public void IncrementAchievement(string achievementID, int count, Action<bool> callback)
		{
			if (signedIn) steps[achievementID] = (steps.ContainsKey(achievementID) ? steps[achievementID] : 0) + count;
			callback(signedIn);
		}

		public void SubmitScore(string board, long score, Action<bool> callback)
		{
			if (signedIn && (!best.ContainsKey(board) || best[board] < score)) best[board] = score;
			callback(signedIn);
		}

		public void ShowAchievementsUI()
		{
			List<string> shown = new List<string>(unlocked);
			foreach (KeyValuePair<string, int> s in steps) shown.Add(s.Key + " " + s.Value + " steps");
			Debug.Log("[play games] achievements: " + string.Join(", ", shown));
		}

		public void ShowLeaderboardUI()
		{
			List<string> shown = new List<string>();
			foreach (KeyValuePair<string, long> b in best) shown.Add(b.Key + " " + b.Value);
			Debug.Log("[play games] leaderboards: " + string.Join(", ", shown));
		}
	}
}
