/*
 * Keeps a top-10 table of scores and player names in PlayerPrefs under 1-based keys HISCORE1..10
 * and WHOHISCORE1..10 and shows it in tk2d text meshes. Start loads the table, TryAddHighscore
 * inserts a score and shifts lower entries down, and FillHighscores reloads from PlayerPrefs
 * before painting the rows.
 */
using UnityEngine;

public class Highscores : MonoBehaviour
{
	/// <summary>
	/// Table size; both text mesh arrays need at least this many entries.
	/// </summary>
	private int maxHighscores = 10;
	private int[] scores;
	private string[] playerNames;
	
	public tk2dTextMesh[] scoresText;
	public tk2dTextMesh[] playerNamesText;
	
	// Use this for initialization
	void Start () {
		scores = new int[maxHighscores];
		playerNames = new string[maxHighscores];
		InitHighscores();
	}
	
	/// <summary>
	/// Inserts before the first strictly lower score, so a tie goes below existing entries.
	/// Example: with 50, 30, 10 at the top, a score of 30 lands at index 2 and the 10 moves to
	/// index 3. Returns false when no entry is lower.
	/// </summary>
	public bool TryAddHighscore(int score)
	{
		bool added = false;
		int lastScore = 0;
		string lastPlayerName = null;
		string tempPlayerName = null;
		int tempScore = 0;
        Debug.Log("Score " + score);
		for (int i = 0; i < maxHighscores; i++) 
		{
			// Once the new score is placed, each later slot takes the entry displaced from the one
			// above, so the tail moves down one and the old tenth entry is lost.
			if (added) 
			{
				tempScore = scores[i];
				tempPlayerName = playerNames[i];
				scores[i] = lastScore;
				playerNames[i] = lastPlayerName;
				
				PlayerPrefs.SetInt("HISCORE"+(i+1), scores[i]);
				PlayerPrefs.SetString("WHOHISCORE" + (i+1), playerNames[i]);
				lastScore = tempScore;
				lastPlayerName = tempPlayerName;
			} 
			else if (scores[i] < score)
			{
				
				lastScore = scores[i];
				lastPlayerName = playerNames[i];

				scores[i] = score;
				playerNames[i] = PlayerPrefs.GetString("playerName");
				
				PlayerPrefs.SetInt("HISCORE"+(i+1), score);
				PlayerPrefs.SetString("WHOHISCORE" + (i+1), playerNames[i]);
				added = true;
			}
		}
		return added;
	}
	
	void InitHighscores() 
	{
		for (int i = 0; i < maxHighscores; i++) 
		{
			scores[i] = PlayerPrefs.GetInt ("HISCORE"+(i+1), 0);
			playerNames[i] = PlayerPrefs.GetString ("WHOHISCORE" + (i+1), ("Player"));
		}
	}
	
	public void FillHighscores()
	{
		InitHighscores();
		
		for (int i = 0; i < maxHighscores; i++) 
		{
			// Even and odd rows get different tk2d inline color prefixes; Commit is needed for
			// each mesh to show its new text.
			if (i%2 == 0) 
			{
				scoresText[i].text = "^C2F3837FF" + scores[i];
				playerNamesText[i].text = "^C2F3837FF" + playerNames[i];
			}
			else
			{
				scoresText[i].text = "^CFFC861FF" + scores[i];
				playerNamesText[i].text = "^CFFC861FF" + playerNames[i];
			}
			scoresText[i].Commit();
			playerNamesText[i].Commit();
		}
	}
}
