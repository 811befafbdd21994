/*
 * Buffers achievement progress and sends it to Google Play Games through Unity's Social API.
 * IncrementAchievement only sums steps per id in a static dictionary; FlushAchievements sends each
 * total and clears the buffer, but only while MainMenu.GooglePlayGamesAuthStatus is true,
 * otherwise it keeps them for a later flush. UnlockAchievement reports 100% at once and remembers
 * the id to skip repeats in the same run.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class GooglePlayGamesManager : MonoBehaviour
{
	private int HighestPostedScore = 0;

	private static Dictionary< string,bool > mUnlockedAchievements = new Dictionary< string,bool >();
	private static Dictionary< string,int > mPendingIncrements = new Dictionary< string,int >();

	public static void UnlockAchievement(string achId)
	{
		if (MainMenu.GooglePlayGamesAuthStatus == true && mUnlockedAchievements.ContainsKey(achId)==false)
		{
			Social.ReportProgress( achId, 100.0f, (bool success) => {});
			mUnlockedAchievements[achId] = true;
		}
	}

	public static void IncrementAchievement(string achId, int steps)
	{
		if (mPendingIncrements.ContainsKey(achId)==true)
		{
			steps += mPendingIncrements[achId];
		}
		mPendingIncrements[achId] = steps;
	}

	public static void FlushAchievements()
	{
		if (MainMenu.GooglePlayGamesAuthStatus == true)
		{
			foreach(string key in mPendingIncrements.Keys)
			{
                ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement(key, mPendingIncrements[key], (bool success) => { });
			}
			mPendingIncrements.Clear();
		}
	}
}
