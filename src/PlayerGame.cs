/*
 * Tracks the in-game score, streak and multiplier, shows them, and at game end fills a summary and
 * records the results. Update eases the shown score toward the static score and raises multiplier
 * as streak grows, while a coroutine started in Start checks score and streak once a second for
 * achievements. FillEndGameWindow computes accuracy, saves totals and bests to PlayerPrefs,
 * reports leaderboards, and starts a coroutine that counts the summary figures up one after
 * another.
 */
using System.Collections;
using UnityEngine;

public class PlayerGame : MonoBehaviour
{

	#region var

	//Score
	public static int score = 0;
	public static int streak = 0;
	public static int higestStreak = 0;
	public static int multiplier = 1;
	
	/// <summary>
	/// Last multiplier value written to multiplayerText; Update rewrites the label only when
	/// multiplier differs from it.
	/// </summary>
	private int tempMultiplier = 1;
	
	//BlockCounter
	private int blockCorectCount; 
	private int blockFailedCount; 
	/// <summary>
	/// Per-color counts are summed for accuracy and added to lifetime PlayerPrefs totals in
	/// FillEndGameWindow; the failed counts also gate the perfect and color achievements.
	/// </summary>
	public static int blockCorectCountRed;  //For player prefs use
	public static int blockFailedCountRed;  //For player prefs use
	
	public static int blockCorectCountGreen;  //For player prefs use
	public static int blockFailedCountGreen;  //For player prefs use
	
	public static int blockCorectCountBlue;  //For player prefs use
	public static int blockFailedCountBlue;  //For player prefs use
	
	private int accuracy;
	
	//UI INGAME
	public tk2dTextMesh scoreText;
	public tk2dTextMesh multiplayerText;
	
	//UI ENDGAME
	public tk2dTextMesh endScoreText;
	public tk2dTextMesh endAccuracyText;
	public tk2dTextMesh endHigestStreakText;
	public tk2dUITextInput endPlayerNameInputText;
	public tk2dTextMesh endPlayerNameInputTextMesh;
	public tk2dTextMesh endPlayerNameEmptyInputText;
	 
	//CountEffect
	public float timeGap = 0.01f;
	private float countTime;
	public static int tempScore = 0;
	/// <summary>
	/// End-window counters start at -1 so that the first step shows 0, after a 1.5 s delay;
	/// ResetEndWindow restores these values.
	/// </summary>
	private int tempScore2 = -1;
	private int tempAccuracy = -1;
	private int tempHigestStreak = -1;
	private int tempStreak = 0;
	private float tempTime = 0f;
	private float timeGapEnum = 1.5f;

	#endregion

	// Use this for initialization (Unity function)
	void Start () {
		
		scoreText.text = "0";
		scoreText.Commit();
		
		//Welcome Player
		if(PlayerPrefs.GetString("playerName","NULL")=="NULL")
		{
			// Random.Range with ints excludes its upper bound, so generated names run from
			// Player100 to Player999.
			string playerName = "Player"+ Random.Range(100,1000);
			endPlayerNameInputText.emptyDisplayText = playerName;
			endPlayerNameEmptyInputText.text =playerName;
			endPlayerNameEmptyInputText.Commit();
			PlayerPrefs.SetString("playerName",playerName);
		}
		else{
			// A saved name becomes both the input's placeholder and the label shown when the field
			// is left empty.
			endPlayerNameEmptyInputText.text = endPlayerNameInputText.emptyDisplayText = PlayerPrefs.GetString("playerName");
			endPlayerNameEmptyInputText.Commit();
		}
		
		// Theme.theme is read as it stands when this Start runs; Theme.Start sets it from
		// PlayerPrefs, so script order decides which 1x label appears.
		if(Theme.theme==0){
			multiplayerText.text = "^C2F3837FF1x";
		}
		else if(Theme.theme==1){
			multiplayerText.text = "1x";
		}
		multiplayerText.Commit();
		
		StartCoroutine (CheckAchivements());
		
	}

	/// <summary>
	/// Polls once per second and never stops on its own, since status stays true. Each switch
	/// checks one threshold per pass and then advances, so a score of 3500 at the first check takes
	/// four passes to unlock 500, 1500, 2000 and 3000. The steps are locals, so they restart only
	/// with a new Start.
	/// </summary>
	private IEnumerator CheckAchivements(){
		
		int stepScore = 0;
		int stepStreak = 0;
		
		bool status = true;
		
		while (status)
		{
		
		if(MainMenu.GooglePlayGamesAuthStatus){
			//Achievements scores
					switch (stepScore) {					
						case 0:
							if(score >= 500)
							{
								//500XP			
								GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_500XP");										
								stepScore = 1;
							}
						break;
						
						case 1:							
							if(score >= 1500)
							{								
								//1500XP Perfect
								if(blockFailedCountRed ==0 && blockFailedCountGreen ==0 && blockFailedCountBlue ==0){
									GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_1500XP_PERFECT");	
								}
									// The step advances even when blocks were missed, so the
									// perfect achievement is not checked again later in the same
									// run.
									stepScore = 2;
							}
						break;
						
						case 2:				
							if(score >= 2000)
							{	
								//Critical
								GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_2000_CRITICAL");	
									stepScore = 3;
							}
						break;
						
						case 3:	
							if(score >= 3000)
							{
								
								//3000Perfect
								if(blockFailedCountRed ==0 && blockFailedCountGreen ==0 && blockFailedCountBlue ==0){
									GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_3000XP_PERFECT");	
								}
								//Colors
								if(blockFailedCountRed == 0)
								{

									GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_3000XP_RED");	
								}

								if(blockFailedCountGreen == 0)
								{

									GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_3000XP_GREEN");	
								}

								if(blockFailedCountBlue == 0)
								{

									GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_3000XP_BLUE");	
								}
								
									stepScore = 4;
							}
						break;
							
						case 4:	
							if(score >= 5000)
							{	
								//5000XP
								GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_5000XP");
									stepScore = 5;
							}
						break;
							
						case 5:	
							if(score >= 9001)
							{	
								//About 9000
								GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_9000XP");
									stepScore = 6;
							}
						break;
						
						case 6:	
							if(score >= 20000)
							{	
								//20000
								GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_20000XP");
							}
						break;
					}
				
				//Streak
					switch (stepStreak) {					
						case 0:
							if(streak >= 50){
								//50Streak			
								GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_50_STREAK");										
									stepStreak = 1;
							}
						break;
						
						case 1:							
							if(streak >= 100){								
								//100Streak
								GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_100_STREAK");	
									stepStreak = 2;
							}
						break;
						
						case 2:				
							if(streak >= 200){	
								//200Streak
								GooglePlayGamesManager.UnlockAchievement ("ACHIEVEMENT_ID_200_STREAK");	
							}
						break;
					}
				}


		yield return new WaitForSeconds(1f);
		}
		
	}
	
	// Update is called once per frame (Unity function)
	void Update()
	{

		//Score += animation
		if(tempScore< score)
		{
			// The shown score moves one step per timeGap seconds: by 6 while more than 10 behind,
			// then by 1. From 0 toward 20 it shows 6, 12, then 13 to 20. Counting down always goes
			// by 1.
			if(Time.time > countTime)
			{
				if((score - tempScore) >10)
				{
					tempScore+=6;
				}
				else
				{
					tempScore++;
				}
				countTime = Time.time +timeGap;
				scoreText.text = ""+tempScore;
				scoreText.Commit();
			}
		}
		else if(tempScore > score)
		{
			if(Time.time > countTime)
			{
				tempScore--;
				countTime = Time.time +timeGap;
				scoreText.text = ""+tempScore;
				scoreText.Commit();
			}
		}
		//Multiplier Add streak
		if(streak != tempStreak){
			if(tempStreak < streak){
				if(_GameManager.gameMode == GameMode.STANDARD){
					if(streak %10 ==0 && multiplier <4 ){
							multiplier++;
					}
				}
				else if(streak %4 ==0 && multiplier <4 ){
							multiplier++;
					}
			}
			tempStreak = streak;
		}
		//Multiplier Text
		if(multiplier != tempMultiplier){
			if(multiplier ==1){
				if(Theme.theme==0){
					multiplayerText.text = "^C2F3837FF1x";
				}
				else if(Theme.theme==1){
					multiplayerText.text = "1x";
				}
			}else if(multiplier ==2){
				multiplayerText.text = "^CD04142FF2x";
			}else if(multiplier ==3){
				multiplayerText.text = "^CA4DA2EFF3x";
			}else if(multiplier ==4){
				multiplayerText.text = "^C47CAD8FF4x";
			}
			multiplayerText.Commit();
			tempMultiplier = multiplier;
		}
	}
	
	/// <summary>
	/// Meant to run once per game: each call adds the per-color counts to the lifetime PlayerPrefs
	/// totals and increments the four block achievements.
	/// </summary>
	public void FillEndGameWindow()
	{
		ResetEndWindow();
		blockCorectCount = blockCorectCountRed + blockCorectCountGreen + blockCorectCountBlue;
		blockFailedCount = blockFailedCountRed + blockFailedCountGreen + blockFailedCountBlue;
		// Integer percent, truncated: 45 correct of 50 gives 90, and 2 of 3 gives 66.
		accuracy = (int)((float)blockCorectCount/(blockCorectCount + blockFailedCount)*100);
		print("accu: "+accuracy);
		
		// Adds this game's BlockSpawner.gameTime to the stored running total before the total is
		// compared with the achievement threshold.
		PlayerPrefs.SetFloat("gameTime",PlayerPrefs.GetFloat("gameTime",0f)+BlockSpawner.gameTime);
		if(PlayerPrefs.GetFloat("gameTime",0f) >=5587){
			GooglePlayGamesManager.UnlockAchievement("ACHIEVEMENT_ID_GAME_TIME");	
		}
			
		// Started by name, so the string must match the coroutine's method name.
		StartCoroutine("fillEndGameWindow");
		
		if(MainMenu.GooglePlayGamesAuthStatus){		
		//REPORT SCORE	
			if(_GameManager.gameMode == GameMode.STANDARD){
				// Difficulties 0, 1 and 2 each map to their own board; any other value reports
				// nothing.
				switch (_GameManager.gameDifficulty)
				{
					case 0:
						Social.ReportScore(score, GameIds.LeaderboardIdEasy, success => { });
					break;
					case 1:
						Social.ReportScore(score, GameIds.LeaderboardId, success => { });
					break;	
					case 2:
						Social.ReportScore(score, GameIds.LeaderboardIdHard, success => { });	
					break;	
				}
			}else if(_GameManager.gameMode == GameMode.MELODY){
				Social.ReportScore(score, GameIds.LeaderboardIdMelody, success => { });
			}

		}
		
		//REPORT SCORE Slido Pro
		if (_GameManager.slidoPro && MainMenu.GooglePlayGamesAuthStatus)
		{
			// Checked separately from the mode branch, so a pro game can also be reported to its
			// mode's board.
			Social.ReportScore(score, GameIds.LeaderboardIdSlidoPro, success => { });
		}
		//POINTS
		if(PlayerPrefs.GetInt("playerHighestScore",0) < score)
		{
			// Best score and best streak are overwritten only when this game beats them.
			PlayerPrefs.SetInt ("playerHighestScore", score);
		}
		if(PlayerPrefs.GetInt ("higestStreak",0) < higestStreak)
		{
			PlayerPrefs.SetInt("higestStreak", higestStreak);
		}
		
		//BLOCK COUNTER SAVE
		PlayerPrefs.SetInt("blockCorectCountRed",PlayerPrefs.GetInt("blockCorectCountRed",0)+blockCorectCountRed);
		PlayerPrefs.SetInt("blockCorectCountGreen",PlayerPrefs.GetInt("blockCorectCountGreen",0)+blockCorectCountGreen);
		PlayerPrefs.SetInt("blockCorectCountBlue",PlayerPrefs.GetInt("blockCorectCountBlue",0)+blockCorectCountBlue);
		PlayerPrefs.SetInt("blockFailedCountRed",PlayerPrefs.GetInt("blockFailedCountRed",0)+blockFailedCountRed);
		PlayerPrefs.SetInt("blockFailedCountGreen",PlayerPrefs.GetInt("blockFailedCountGreen",0)+blockFailedCountGreen);
		PlayerPrefs.SetInt("blockFailedCountBlue",PlayerPrefs.GetInt("blockFailedCountBlue",0)+blockFailedCountBlue);
		
		
		//Play games services blocks
		GooglePlayGamesManager.IncrementAchievement ("ACHIEVEMENT_ID_BLOCKS_A", 1);											
		GooglePlayGamesManager.IncrementAchievement ("ACHIEVEMENT_ID_BLOCKS_B", 1);	
		GooglePlayGamesManager.IncrementAchievement ("ACHIEVEMENT_ID_BLOCKS_C", 1);	
		GooglePlayGamesManager.IncrementAchievement ("ACHIEVEMENT_ID_BLOCKS_D", 1);	
			
		GooglePlayGamesManager.FlushAchievements ();
		
	}
	
	void SetPlayerName()
	{
		PlayerPrefs.SetString("playerName", endPlayerNameInputTextMesh.text);
	}
	
	void ResetEndWindow()
	{
		// Puts the end-window counters back to their start values and zeroes the labels, so each
		// summary animates from 0.
		tempTime = 0f;
		tempScore2  = -1;
		tempAccuracy = -1;
		tempHigestStreak = -1;
		timeGapEnum = 1.5f;
		
		endScoreText.text = ""+0;
		endScoreText.Commit();
		
		endAccuracyText.text = ""+0;
		endAccuracyText.Commit();
	
		endHigestStreakText.text = ""+0;
		endHigestStreakText.Commit();
	}
	
	//Animate END WINDOW SCORE
	IEnumerator fillEndGameWindow() {
		
		while(true)
		{
			// Phases run in turn: score first, then accuracy every 0.02 s, then highest streak
			// every 0.03 s; the loop ends once all three match.
			tempTime += tk2dUITime.deltaTime ;
			if(tempTime > timeGapEnum)
			{
				if(tempScore2 < score)
				{
					// Jumps stack within one step, and together they stay below the remaining gap,
					// so the count never passes score. From -1 toward 5000, +1000, +100, +10 and
					// +1 give 1110.
					if((score - tempScore2)> 4000)
					{
						tempScore2+=1000;
					}
					if((score - tempScore2)> 1000)
					{
						tempScore2+=100;
					}
					if((score - tempScore2)>60)
					{
						tempScore2+=10;
					}
					tempScore2++;
					
					
					endScoreText.text = ""+ tempScore2;
					endScoreText.Commit();
					tempTime = 0;
					timeGapEnum = 0.01f;
				}			
				else if(tempAccuracy < accuracy)
				{
					tempAccuracy++;
					endAccuracyText.text = ""+ tempAccuracy;
					endAccuracyText.Commit();
					tempTime = 0;
					timeGapEnum = 0.02f;
				}
				else if(tempHigestStreak < higestStreak)
				{
					tempHigestStreak++;
					endHigestStreakText.text = ""+ tempHigestStreak;
					endHigestStreakText.Commit();
					tempTime = 0;
					timeGapEnum = 0.03f;
				}
				else 
				{
					print("koniec");
					break;	
				}
			}
			yield return 0; 
		} 
		yield return 0;
	}
}
