/*
 * Plays standard and melody rounds through the Game harness. Most tests call StartQuietRound to
 * stop the random spawner. They then place blocks with Game.Drop at x offsets chosen to land each
 * one in a known catcher: 0 for catcher 4, which is green, and 0.5 for catcher 5. Other tests let
 * the spawner play and use RunUntil until the time scale reaches 0, taken as the end of the round.
 * Checks read the PlayerGame statics, the catcher components, PlayerPrefs and the printed lines.
 * Count matches lines whole, so a sound's volume suffix must match too. Colours are 0 red, 1 green
 * and 2 blue, as the catcher sprites and counters here show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Both modes played through the player: spawning, catching, losing, pausing and the end of a round.</summary>
public class RoundTests
{
	static Catcher CatcherAt(int index)
	{
		return Game.Manager.allCatchers[index].GetComponent<Catcher>();
	}

	static int Count(string said, string line)
	{
		return said.Split('\n').Count(l => l == line);
	}

	/// <summary>Drops the greens caught, then three reds into the green catcher; the round ends and the ad is closed.</summary>
	static string LoseARound(Game game, int caught)
	{
		game.StartQuietRound();
		string said = "";
		// Each red into the green catcher costs one of its three lives, so the third red ends the
		// round. Waiting 0.6 s lets each block land before the next falls.
		for (int i = 0; i < caught + 3; i++)
		{
			Game.Drop(i < caught ? 1 : 0, 10, 0f);
			said += game.Run("wait 0.6");
		}
		// Waits up to 5 s for the end, then 4 s more so the interstitial shows. All printed text
		// is returned for the callers' checks.
		return said + game.RunUntil(() => Time.timeScale == 0f, 5f) + game.Run("wait 4");
	}

	[Fact]
	public void AStandardRoundSpawnsBlocksThatFallIntoTheCatchersUntilOneHasNoLives()
	{
		Game game = new Game();
		// Down from NORMAL gives EASY, where spawned blocks are worth 5 points. The score must
		// therefore be a multiple of 5.
		game.Run("tap startGameBtn", "tap difficultyDownBtn", "tap startGameStandardModeBtn");
		game.RunUntil(() => Time.timeScale == 0f, 180f);
		Assert.True(PlayerGame.blockCorectCountRed + PlayerGame.blockCorectCountGreen + PlayerGame.blockCorectCountBlue > 0);
		Assert.Contains(Game.Manager.allCatchers, c => c.GetComponent<Catcher>().liveOfCatcher == 0);
		Assert.True(PlayerGame.score > 0 && PlayerGame.score % 5 == 0);
		Assert.True(PlayerPrefs.GetFloat("gameTime") > 0f);
	}

	[Fact]
	public void OverALongRoundTheSpawnerMovesOnToPatternsAndPowerUps()
	{
		Game game = new Game();
		game.Run("tap startGameBtn", "tap startGameStandardModeBtn", "wait 2");
		// With every collider off, no catcher loses lives, so the round lasts long enough for
		// patterns and power-ups.
		foreach (Transform catcher in Game.Manager.allCatchers) catcher.collider.enabled = false;
		game.RunUntil(() => GameObject.Find("powerUpBlock(Clone)") != null, 200f);
		Assert.NotNull(GameObject.Find("powerUpBlock(Clone)"));
		Assert.Contains(game.Logged, line => line.StartsWith("level: 0 sequence: "));
	}

	[Fact]
	public void OnHardTheSpawnIntervalsShrinkWithoutABurstOfBlocks()
	{
		Game game = new Game();
		game.Run("tap startGameBtn", "tap difficultyUpBtn", "tap startGameStandardModeBtn", "wait 2");
		foreach (Transform catcher in Game.Manager.allCatchers) catcher.collider.enabled = false;
		HashSet<GameObject> seen = new HashSet<GameObject>();
		int most = 0;
		// Each step counts blocks seen for the first time that are still above y 0.8, and most
		// keeps the highest such count. A block first seen lower is never counted later. More than
		// 3 stops the run, and the assert allows 1 to 3.
		game.RunUntil(() => (most = Math.Max(most, GameObject.FindGameObjectsWithTag("Block").Count(b => seen.Add(b) && b.transform.position.y > 0.8f))) > 3, 800f);
		Assert.InRange(most, 1, 3);
	}

	/// <summary>
	/// Easy, normal and hard give 5, 10 and 20 points and powers 0.8, 1.4 and 1.85. The power is
	/// also the block's speed in the x-y plane.
	/// </summary>
	[Theory]
	[InlineData("difficultyDownBtn", 5, 0.8f)]
	[InlineData(null, 10, 1.4f)]
	[InlineData("difficultyUpBtn", 20, 1.85f)]
	public void TheSpawnersBlocksFollowTheDifficulty(string button, int points, float power)
	{
		Game game = new Game();
		game.Run("tap startGameBtn");
		if (button != null) game.Run("tap " + button);
		game.Run("tap startGameStandardModeBtn");
		game.RunUntil(() => GameObject.FindGameObjectsWithTag("Block").Length > 0, 10f);
		Block block = GameObject.FindGameObjectsWithTag("Block")[0].GetComponent<Block>();
		Assert.Equal(points, block.points);
		Assert.Equal(power, block.power, 3);
		Vector3 velocity = block.rigidbody.velocity;
		Assert.Equal(power, (float)Math.Sqrt(velocity.x * velocity.x + velocity.y * velocity.y), 3);
	}

	[Fact]
	public void ARightColourScoresTimesTheMultiplierBuildsTheStreakAndRaisesTheMultiplierEveryTen()
	{
		Game game = new Game();
		game.StartQuietRound();
		string said = "";
		for (int i = 0; i < 11; i++)
		{
			Game.Drop(1, 10, 0f);
			said += game.Run("wait 0.6");
		}
		// The first ten greens score 10 each at multiplier 1, giving 100. The tenth raises the
		// multiplier to 2, so the eleventh adds 20, for 120.
		Assert.Equal(120, PlayerGame.score);
		Assert.Equal(11, PlayerGame.higestStreak);
		Assert.Equal(2, PlayerGame.multiplier);
		Assert.Contains("text multiplayerText: 2x", game.Show());
		Assert.Equal(11, Count(said, "[sound] slido_blockTonesCorrect 1"));
		Assert.Equal("ScoreAnimation", CatcherAt(4).scoreAnimation.animation.playing);
		// The score text only shows 120 after a further second.
		Assert.Contains("text scoreText: 120", game.Run("wait 1", "show"));
	}

	[Fact]
	public void AWrongColourCostsALifeDropsTheCatcherAndItsBackgroundLowersTheMultiplierAndVibrates()
	{
		Game game = new Game();
		game.StartQuietRound();
		// A raised multiplier and streak make the loss visible in both.
		PlayerGame.multiplier = 2;
		PlayerGame.streak = 5;
		Catcher green = CatcherAt(4);
		Game.Drop(0, 10, 0f);
		string said = game.Run("wait 0.5");
		// The wrong sound is printed, then the vibration line right after it.
		Assert.Contains("[sound] slido_tones_wrong 1\n[vibrate]", said);
		Assert.NotNull(GameObject.Find("redParticles(Clone)"));
		Assert.Equal(2, green.liveOfCatcher);
		Assert.Equal(0, PlayerGame.streak);
		Assert.Equal(1, PlayerGame.multiplier);
		Assert.Equal(1, PlayerGame.blockFailedCountGreen);
		game.Run("wait 1.5");
		BackGroundCatcher background = green.backGroundCatcher.GetComponent<BackGroundCatcher>();
		// With 2 lives the catcher and its background sit at 0.04. The energy test shows 0.24 at 3
		// lives.
		Assert.Equal(0.04f, green.transform.localPosition.y, 3);
		Assert.Equal(2, background.liveOfCatcher);
		Assert.Equal(0.04f, background.transform.localPosition.y, 3);
		Assert.Null(GameObject.Find("redParticles(Clone)"));

		_GameManager.vibration = false;
		Game.Drop(0, 10, 0f);
		Assert.DoesNotContain("[vibrate]", game.Run("wait 0.8"));
		// The multiplier cannot drop below 1.
		Assert.Equal(1, green.liveOfCatcher);
		Assert.Equal(1, PlayerGame.multiplier);
		Game.Drop(0, 10, 0f);
		// The last red lands at x 0.1, still in catcher 4, which takes its third loss and ends the
		// round.
		Game.Drop(0, 10, 0.1f);
		game.RunUntil(() => Time.timeScale == 0f, 5f);
		Assert.Equal(0, green.liveOfCatcher);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void AShieldAbsorbsOneLossAndDoesNotStack()
	{
		Game game = new Game();
		game.StartQuietRound();
		Catcher green = CatcherAt(4);
		Game.Drop(-2, -2, 0f);
		Assert.Contains("[sound] shield", game.Run("wait 0.6"));
		Game.Drop(-2, -2, 0f);
		// Both shields print their sound, but only one loss is absorbed: the first red costs
		// nothing and the second costs a life.
		Assert.Contains("[sound] shield", game.Run("wait 0.6"));
		Assert.True(green.shieldActive && green.shieldAnimation.gameObject.activeSelf);
		Game.Drop(0, 10, 0f);
		Assert.DoesNotContain("[vibrate]", game.Run("wait 0.6"));
		Assert.Equal(3, green.liveOfCatcher);
		Assert.False(green.shieldActive);
		Game.Drop(0, 10, 0f);
		game.Run("wait 0.6");
		Assert.Equal(2, green.liveOfCatcher);
	}

	[Fact]
	public void EnergyRestoresALifeOnlyBelowThreeLives()
	{
		Game game = new Game();
		game.StartQuietRound();
		Catcher green = CatcherAt(4);
		Game.Drop(-1, -1, 0f);
		// At full lives, energy plays no sound and changes nothing.
		Assert.DoesNotContain("[sound] powerup", game.Run("wait 0.6"));
		Assert.Equal(3, green.liveOfCatcher);
		Game.Drop(0, 10, 0f);
		game.Run("wait 0.6");
		Game.Drop(-1, -1, 0f);
		Assert.Contains("[sound] powerup", game.Run("wait 0.6"));
		Assert.Equal(3, green.liveOfCatcher);
		game.Run("wait 2");
		// The background catcher follows the restored life 2 s later, back at 0.24.
		Assert.Equal(3, green.backGroundCatcher.GetComponent<BackGroundCatcher>().liveOfCatcher);
		Assert.Equal(0.24f, green.transform.localPosition.y, 3);
	}

	[Fact]
	public void AColouringBlockRecoloursACatcherOfAnotherColourUnlessAShieldTakesItAndScoresOnItsOwn()
	{
		Game game = new Game();
		game.StartQuietRound();
		// The colouring block at x 0 turns green catcher 4 red. The shield at 0.5 is taken by
		// catcher 5.
		Game.Drop(-10, -10, 0f);
		Game.Drop(-2, -2, 0.5f);
		game.Run("wait 0.6");
		Game.Drop(-10, -10, 0.5f);
		game.Run("wait 0.6");
		Assert.Equal(0, CatcherAt(4).colorOfCatcher);
		Assert.Contains("sprite catcher4: catcherRed", game.Show());
		// The shield takes the colouring block, so catcher 5 keeps colour 2 and loses its shield.
		Assert.Equal(2, CatcherAt(5).colorOfCatcher);
		Assert.False(CatcherAt(5).shieldActive);
		Game.Drop(-10, -10, 0f);
		game.Run("wait 0.6");
		// Into the now-red catcher, a colouring block counts as a correct red, giving streak 1 and
		// 10 points though its own points are -10.
		Assert.Equal(1, PlayerGame.blockCorectCountRed);
		Assert.Equal(1, PlayerGame.streak);
		Assert.Equal(10, PlayerGame.score);
	}

	/// <summary>
	/// A block at 0.74 tilted 30 degrees gets a copy 1.5 to the other side, as does its mirror
	/// case. The upright block at 0.76 gets neither a copy nor a change to its points.
	/// </summary>
	[Theory]
	[InlineData(0.74f, 30f, -1.5f)]
	[InlineData(-0.74f, -30f, 1.5f)]
	[InlineData(0.76f, 0f, 0f)]
	public void TheWallsCopyATiltedBlockToTheOtherSide(float x, float rotationZ, float shift)
	{
		Game game = new Game();
		game.StartQuietRound();
		Block original = Game.Drop(1, 10, x, rotationZ);
		game.Run("wait 0.1");
		GameObject[] blocks = GameObject.FindGameObjectsWithTag("Block");
		Assert.Equal(shift == 0f ? 1 : 2, blocks.Length);
		// The original gives up its points and collider to the copy, so the block is counted once.
		Assert.Equal(shift == 0f ? 10 : 0, original.points);
		if (shift == 0f) return;
		Block copy = blocks.Single(b => b != original.gameObject).GetComponent<Block>();
		Assert.False(original.collider.enabled);
		Assert.Equal(10, copy.points);
		Assert.Equal(1, copy.color);
		Assert.Equal(original.transform.eulerAngles.z, copy.transform.eulerAngles.z, 3);
		Assert.Equal(original.transform.position.x + shift, copy.transform.position.x, 3);
		// Drop's velocity is (0, -1.5) turned by the tilt. At +30 degrees x is 1.5 times sin 30,
		// which is 0.75, positive, so the sign follows the tilt.
		Assert.Equal(Math.Sign(rotationZ), Math.Sign(copy.rigidbody.velocity.x));
	}

	[Fact]
	public void ABlockThatPassesEveryCatcherBreaksTheStreakButCostsNoLife()
	{
		Game game = new Game();
		game.StartQuietRound();
		PlayerGame.streak = 5;
		// At -0.25 the block passes between the catchers.
		Game.Drop(1, 10, -0.25f);
		Assert.Contains("[sound] slido_tones_wrong", game.Run("wait 1.5"));
		Assert.Equal(0, PlayerGame.streak);
		Assert.All(Game.Manager.allCatchers, c => Assert.Equal(3, c.GetComponent<Catcher>().liveOfCatcher));
	}

	[Fact]
	public void DragSlidesTheRowOfCatchersWithinItsLength()
	{
		Game game = new Game();
		game.StartQuietRound();
		game.Run("drag 0.5");
		string shown = game.Show();
		// After a drag of 0.5, catcher 2 (blue) comes into view and catcher 5 leaves it. A block
		// at -0.5 then falls into blue.
		Assert.Contains("sprite catcher2: catcherBlue", shown);
		Assert.DoesNotContain("catcher5", shown);
		Game.Drop(2, 10, -0.5f);
		game.Run("wait 0.6");
		Assert.Equal(1, PlayerGame.blockCorectCountBlue);
		game.Run("drag 10");
		// The row's x is held between -3 and 0 whatever the drag.
		Assert.Equal(0f, Game.Manager.contentOfCatchers.localPosition.x);
		game.Run("drag -10");
		Assert.Equal(-3f, Game.Manager.contentOfCatchers.localPosition.x);
	}

	[Fact]
	public void ARoundEndsWhenACatcherHasNoLivesWithItsCountersSavedTotalsAndTheInterstitial()
	{
		Game game = new Game();
		string said = LoseARound(game, 2);
		Assert.Contains("[ad] interstitial shown", said);
		Assert.True(Game.Manager.maskChartboost.gameObject.activeSelf);
		string shown = game.Show();
		// 2 greens at 10 make 20. Accuracy is 2 of 5, 40, and the streak is 2.
		foreach (string text in new string[] { "endScoreText: 20", "endAccuracyText: 40", "endHigestStreakText: 2" })
			Assert.Contains("text " + text + "\n", shown);
		// When not signed in, the achievements button stays hidden.
		Assert.DoesNotContain("button achievementsBtn", shown);
		Assert.Equal(20, PlayerPrefs.GetInt("playerHighestScore"));
		Assert.Equal(2, PlayerPrefs.GetInt("higestStreak"));
		Assert.Equal(2, PlayerPrefs.GetInt("blockCorectCountGreen"));
		Assert.Equal(3, PlayerPrefs.GetInt("blockFailedCountGreen"));
		// Escape first closes the ad, then a second Escape leaves the end window.
		Assert.Contains("[ad] interstitial closed", game.Run("key Escape"));
		Assert.False(Game.Manager.maskChartboost.gameObject.activeSelf);
		Assert.Contains("window windowEndGame", game.Show());
		game.Run("key Escape", "wait 1");
		Assert.Contains("camera menuCamera", game.Show());
	}

	[Fact]
	public void WhenSignedInTheRoundsScoreAndAchievementsAreSentAndTheirButtonsShow()
	{
		Game game = new Game();
		// Sign in through credits, then two Escapes return to the main menu before the round.
		game.Run("tap settingsBtn", "wait 1", "tap creditsBtn", "wait 1", "tap PlayGamesSignInAndOffBtn", "key Escape", "wait 1", "key Escape", "wait 1");
		LoseARound(game, 1);
		game.Run("key Escape");
		Assert.Contains("button leaderboardsBtn", game.Show());
		Assert.Contains("[play games] leaderboards: LEADERBOARD_ID 10", game.Run("tap leaderboardsBtn"));
		Assert.Contains("ACHIEVEMENT_ID_BLOCKS_A 1 steps", game.Run("tap achievementsBtn"));
	}

	[Theory]
	[InlineData("restartBtn2", "Zed")]
	[InlineData("backToMainToMenuBtn2", null)]
	public void LeavingTheEndWindowPutsTheScoreInTheTopTenUnderThePlayersName(string leave, string typed)
	{
		Game game = new Game();
		LoseARound(game, 1);
		game.Run("key Escape");
		if (typed != null) game.Run("type " + typed);
		game.Run("tap " + leave, "wait 1");
		Assert.Equal(10, PlayerPrefs.GetInt("HISCORE1"));
		// With nothing typed, the name must be Player followed by three digits, 100 to 999.
		Assert.Matches(typed ?? "^Player[1-9][0-9][0-9]$", PlayerPrefs.GetString("WHOHISCORE1"));
		Assert.DoesNotContain("window windowEndGame", game.Show());
	}

	[Fact]
	public void AHighscoreGoesBelowTheEqualOnesAndTheLastDropsOut()
	{
		new Game();
		for (int i = 1; i <= 10; i++)
		{
			// Slot i holds 110 minus 10i, from 100 down to 10.
			PlayerPrefs.SetInt("HISCORE" + i, 110 - 10 * i);
			PlayerPrefs.SetString("WHOHISCORE" + i, "P" + i);
		}
		PlayerPrefs.SetString("playerName", "New");
		Highscores table = Game.Manager.highscores.GetComponent<Highscores>();
		table.FillHighscores();
		Assert.True(table.TryAddHighscore(90));
		string table2 = string.Join(" ", Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetString("WHOHISCORE" + i) + PlayerPrefs.GetInt("HISCORE" + i)));
		// The new 90 goes below the equal P2, and P10 with 10 drops out.
		Assert.Equal("P1100 P290 New90 P380 P470 P560 P650 P740 P830 P920", table2);
		// The last score is now 20, and an equal score would fall below it, so it is refused.
		Assert.False(table.TryAddHighscore(20));
	}

	[Fact]
	public void ARoundPausesByItsButtonByEscapeAndInTheBackgroundResumesRestartsAndGoesBackToTheMenu()
	{
		Game game = new Game();
		game.StartQuietRound();
		Block block = Game.Drop(1, 10, 0.5f);
		game.Run("tap onScreenPauseBtn", "wait 1");
		Assert.Contains("window windowPause", game.Show());
		float y = block.transform.position.y;
		game.Run("wait 1");
		// While paused, a falling block must not move.
		Assert.Equal(y, block.transform.position.y);
		game.Run("tap resumeBtn", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("window windowPause", game.Show());
		// Escape and a trip to the background each pause the round, and Escape resumes it.
		foreach (string[] pause in new string[][] { new string[] { "key Escape" }, new string[] { "background on", "background off" } })
		{
			game.Run(pause);
			game.Run("wait 1");
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("window windowPause", game.Show());
			game.Run("key Escape", "wait 1");
			Assert.Equal(1f, Time.timeScale);
		}
		// A non-zero score shows that restart resets it.
		PlayerGame.score = 50;
		game.Run("tap onScreenPauseBtn", "wait 1", "tap restartBtn", "wait 1");
		Assert.Equal(0, PlayerGame.score);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Block"));
		Assert.Equal(1f, Time.timeScale);
		game.Run("tap onScreenPauseBtn", "wait 1", "tap backToMainToMenuBtn", "wait 1");
		Assert.Contains("camera menuCamera", game.Show());
	}

	[Fact]
	public void TheMelodyPlaysItsTuneThroughToItsEndWithTheTempoRising()
	{
		Game game = new Game();
		// Melody mode pauses the music, and the tune opens on E4 at full volume.
		string said = game.Run("tap startGameBtn", "tap startGameMelodyModeBtn", "wait 4");
		Assert.Contains("[music] paused", said);
		Assert.Contains("[sound] piano_E4 1", said);
		said += game.RunUntil(() => Time.timeScale == 0f, 60f);
		Assert.Equal(58, MusicSpawner.instace.tempo);
		// All 12 blocks of the tune must end up counted.
		Assert.Equal(12, PlayerGame.blockCorectCountRed + PlayerGame.blockCorectCountGreen + PlayerGame.blockCorectCountBlue + PlayerGame.blockFailedCountRed);
		Assert.Contains("[sound] piano_D4 0.5", said);
		Assert.Contains("window windowEndGame", game.Run("wait 1", "show"));
	}

	static Note Chord(params string[] tones)
	{
		return new Note { tone = tones.Select(t => new Tone { tone = t, measure = Tone.measureEnum.quarter }).ToArray() };
	}

	[Theory]
	[InlineData(1, "C4 1")]
	[InlineData(2, "C4 1,F4 0.5")]
	[InlineData(3, "C4 1,D4 0.55,F4 0.5")]
	[InlineData(4, "C4 1,E4 1,D4 0.55,F4 0.5")]
	public void ACaughtMusicBlockPlaysAsManyOfItsNotesAsTheMultiplierGives(int multiplier, string heard)
	{
		Game game = new Game();
		game.Run("tap startGameBtn", "tap startGameMelodyModeBtn", "wait 1.5");
		// With the spawner stopped, only this block falls.
		Game.Manager.musicSpawner.enabled = false;
		PlayerGame.multiplier = multiplier;
		GameObject block = (GameObject)Object.Instantiate(Game.Manager.musicSpawner.musicBlock, new Vector3(100f, 0.2f, 0f), Quaternion.Euler(0f, 0f, 0f));
		MusicBlock music = block.GetComponent<MusicBlock>();
		music.color = 1;
		music.points = 10;
		// Three notes, the first a two-tone chord, so the multiplier decides how many tones sound.
		music.notes = new Note[] { Chord("C4", "E4"), Chord("D4"), Chord("F4") };
		block.rigidbody.velocity = new Vector3(0f, -1.5f, 0f);
		string said = game.Run("wait 5");
		// Substring(14) removes the 14 characters of "[sound] piano_". With multiplier 2, C4 and
		// then F4 at half volume are heard. With 4, every tone is heard, the chord's E4 included.
		Assert.Equal(heard, string.Join(",", said.Split('\n').Where(l => l.StartsWith("[sound] piano_")).Select(l => l.Substring(14))));
	}

	[Fact]
	public void AMelodyRestartedInItsFirstOrLastSecondsStartsOnceAndPlaysOn()
	{
		Game game = new Game();
		string said = game.Run("tap startGameBtn", "tap startGameMelodyModeBtn", "wait 0.5", "tap onScreenPauseBtn", "wait 1", "tap restartBtn", "wait 6");
		// A restart 0.5 s in must not play the opening E4 twice in the next 6 s.
		Assert.Equal(1, Count(said, "[sound] piano_E4 1"));
		game.RunUntil(() => game.Logged.Contains("endGame"), 60f);
		// A restart just after endGame is logged must not bring up the end window.
		game.Run("tap onScreenPauseBtn", "wait 1", "tap restartBtn", "wait 3");
		Assert.DoesNotContain("window windowEndGame", game.Show());
	}

	[Fact]
	public void AMelodyLeftForTheMenuStartsAgainAtTheNextMelody()
	{
		Game game = new Game();
		game.Run("tap startGameBtn", "tap startGameMelodyModeBtn", "wait 8", "tap onScreenPauseBtn", "wait 1", "tap backToMainToMenuBtn", "wait 1");
		// Returning to the menu leaves the mode select window open, so the mode button can be
		// tapped straight away. The tune must start again from E4.
		Assert.Contains("[sound] piano_E4 1", game.Run("tap startGameMelodyModeBtn", "wait 6"));
	}
}
