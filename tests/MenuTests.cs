/*
 * Plays the Loader, Help, menu windows, settings, profile, Play Games, billing, rate window and
 * screenshots through the Game harness. Each test builds a fresh Game, which resets every static
 * field, seeds random numbers and loads a level before the test goes on. A fresh Game either
 * starts with empty PlayerPrefs marked as not a first run or reads them from a file. Tests send
 * player commands (tap, swipe, key, wait, type) and check the printed show output, the loaded
 * level, PlayerPrefs and the game's statics. Where a test hands a second Game the same temp prefs
 * file, it checks what survives a restart. Parallel test runs are turned off for the assembly
 * because all of this state is static.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start, Help and the menu's jobs, played through the player.</summary>
public class MenuTests
{
	[Fact]
	public void AFirstRunShowsHelpALaterRunTheMenuAndPlayGamesIsActivated()
	{
		// TempFile deletes the file it makes, so the first Game finds no prefs and starts as a
		// first run. The second Game reaching MainMenu on the same path shows the first run stored
		// its prefs there.
		string prefs = Game.TempFile();
		new Game(prefs);
		Assert.Equal("Help", Application.loadedLevelName);
		// Loading installs the Play Games platform as Social.Active.
		Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
		new Game(prefs);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	/// <summary>
	/// 720 wide gives 4x while 768 wide gives 2x, so the platform is not chosen by width alone.
	/// </summary>
	[Theory]
	[InlineData(384, 512, "1x")]
	[InlineData(768, 1024, "2x")]
	[InlineData(720, 1280, "4x")]
	public void TheToolkitsPlatformFollowsTheScreenSize(int width, int height, string platform)
	{
		new Game(null, width, height);
		Assert.Equal(platform, tk2dSystem.CurrentPlatform);
	}

	[Fact]
	public void AStartThatSkipsTheLoaderIsSentBackToIt()
	{
		Game game = new Game();
		// A false flag stands for a start that skipped the Loader. One 0.1 s step after Help
		// loads, the test expects the game back in the Loader.
		Init.initiation = false;
		EngineLoop.LoadLevel("Help");
		game.Run("wait 0.1");
		Assert.Equal("Loader", Application.loadedLevelName);
	}

	[Fact]
	public void HelpPagesByButtonsSwipesAndEscapeSavesTheThemeSignsInAndGoesOnToTheMenu()
	{
		// A fresh temp file makes this a first run, so Help opens.
		Game game = new Game(Game.TempFile());
		game.Run("tap goToWindow2Btn", "wait 1", "tap lightTheme");
		Assert.Contains("text textTheme: LIGHT", game.Show());
		// Swipe left moves on from window2, and Escape must page back to it.
		game.Run("swipe left", "wait 1", "key Escape", "wait 1");
		Assert.Contains("window window2", game.Show());
		game.Run("tap goToWindow3Btn", "wait 1");
		Assert.Contains("[play games] signed in", game.Run("tap googlePlayGamesSigninBtn"));
		// The first swipe right goes from window3 to window2, the second to window1.
		game.Run("swipe right", "wait 1", "swipe right", "wait 1");
		Assert.Contains("window window1", game.Show());
		game.Run("tap goToWindow2Btn", "wait 1", "tap goToWindow3Btn", "wait 1", "tap loadMenuBtn", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(MainMenu.GooglePlayGamesAuthStatus);
		game.Run("tap settingsBtn", "wait 1");
		Assert.Contains("toggle lightTheme: on", game.Show());
		// The light theme is stored as 0.
		Assert.Equal(0, Theme.theme);
	}

	[Theory]
	[InlineData("settingsBtn", "windowSettings", "backToMainMenuFromSettingsBtn")]
	[InlineData("profileBtn", "windowProfile", "backToMainMenuFromProfileBtn")]
	[InlineData("exitBtn", "windowExit", "backToMainMenuFromExitBtn")]
	[InlineData("slidoProBtn", "windowSlidoPro", "backToMainMenuFromSlidoProBtn")]
	[InlineData("startGameBtn", "windowModeSelect", "backToMainMenuFromModeSelectBtn")]
	[InlineData("credits2Btn", "windowCredits2", "backToMainMenuFromCredits2Btn")]
	public void EachMenuWindowOpensByItsButtonAndClosesByItsBackButtonAndByEscape(string open, string window, string back)
	{
		Game game = new Game();
		game.Run("tap " + open, "wait 1");
		// While a menu window is open, the main menu window must be hidden.
		Assert.Contains("window " + window, game.Show());
		Assert.DoesNotContain("window windowMainMenu", game.Show());
		game.Run("tap " + back, "wait 1");
		Assert.Contains("window windowMainMenu", game.Show());
		Assert.DoesNotContain("window " + window, game.Show());
		// Escape is the third way out, after the back button.
		game.Run("tap " + open, "wait 1", "key Escape", "wait 1");
		Assert.Contains("window windowMainMenu", game.Show());
		Assert.DoesNotContain("window " + window, game.Show());
	}

	[Fact]
	public void SwipesMoveBetweenTheWindowsThatListThem()
	{
		Game game = new Game();
		// Pairs of a command and the window expected after it. Swipe up does nothing on the main
		// menu, and swipe left stops at credits. Swipe right from the main menu reaches the exit
		// window, SlidoPro swipes right back to the menu, and the profile ignores swipe down.
		string[] steps = { "swipe up", "windowMainMenu", "swipe left", "windowSettings", "swipe left", "windowCredits",
			"swipe left", "windowCredits", "swipe right", "windowSettings", "swipe right", "windowMainMenu",
			"swipe right", "windowExit", "swipe left", "windowMainMenu", "tap slidoProBtn", "windowSlidoPro",
			"swipe right", "windowMainMenu", "tap profileBtn", "windowProfile", "swipe down", "windowProfile" };
		for (int i = 0; i < steps.Length; i += 2)
		{
			game.Run(steps[i], "wait 1");
			// The newline makes the match exact, so windowCredits cannot match windowCredits2.
			Assert.Contains("window " + steps[i + 1] + "\n", game.Show());
		}
	}

	[Fact]
	public void TheExitWindowsConfirmButtonQuits()
	{
		Game game = new Game();
		game.Run("key Escape", "wait 1");
		// Escape on the main menu does not quit by itself. Only quitBtn sets EngineLoop.quit.
		Assert.False(EngineLoop.quit);
		game.Run("tap quitBtn");
		Assert.True(EngineLoop.quit);
	}

	[Fact]
	public void DifficultyWrapsThroughEasyNormalAndHardAndReachesTheGame()
	{
		Game game = new Game();
		game.Run("tap startGameBtn");
		string seen = "";
		foreach (string button in new string[] { "difficultyUpBtn", "difficultyUpBtn", "difficultyDownBtn", "difficultyDownBtn", "difficultyDownBtn" })
		{
			game.Run("tap " + button);
			seen += Game.Find<tk2dTextMesh>("difficultyLevelText").text + " ";
		}
		// The label starts at NORMAL and wraps both ways: up gives HARD then EASY, and down gives
		// HARD, NORMAL, EASY.
		Assert.Equal("HARD EASY HARD NORMAL EASY ", seen);
		game.Run("tap startGameStandardModeBtn");
		// EASY is stored as difficulty 0.
		Assert.Equal(0, _GameManager.gameDifficulty);
	}

	[Fact]
	public void SettingsApplyAndAllButTheGraphicsQualityAreRememberedAtTheNextStart()
	{
		string prefs = Game.TempFile();
		Game game = new Game(prefs);
		// A new prefs file starts in Help, so Escape and a short wait reach the menu before
		// settings can be tapped.
		game.Run("key Escape", "wait 0.1", "tap settingsBtn", "wait 1");
		// Each tap flips one setting from its default. The asserts below check each effect: volume
		// 0, vibration and immersive mode off, the catchers' colliders handed to the background
		// catchers, the light theme, and quality low (0).
		string said = game.Run("tap checkboxMusic", "tap checkboxVibration", "tap checkboxImmersiveMode", "tap checkboxCatcherBackground", "tap lightTheme", "tap low");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("[sound] slido_blockTonesCorrect 0", said);
		Assert.False(_GameManager.vibration);
		Assert.Contains("[immersive] off", said);
		Assert.False(Game.Manager.allCatchers[0].collider.enabled);
		Assert.True(Game.Manager.settingsScript.BackGroundCatcher[0].collider.enabled);
		Assert.Equal(0, Theme.theme);
		Assert.Equal(0, QualitySettings.GetQualityLevel());

		// After the restart on the same prefs, every setting is read back except quality. Quality
		// returns to high (2), and its toggle shows that.
		game = new Game(prefs);
		game.Run("tap settingsBtn", "wait 1");
		string shown = game.Show();
		foreach (string toggle in new string[] { "checkboxMusic: off", "checkboxVibration: off", "checkboxImmersiveMode: off", "checkboxCatcherBackground: on", "lightTheme: on", "low: off", "high: on" })
			Assert.Contains("toggle " + toggle, shown);
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(_GameManager.vibration || _GameManager.immersiveMode);
		Assert.True(Game.Manager.settingsScript.BackGroundCatcher[0].collider.enabled);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void TogglesReadTheirStateFromBeforeTheTapAndGroupsKeepOneOn()
	{
		Game game = new Game();
		// tk2dUIItem.Click runs the handlers and the message before it flips the checkbox, so the
		// game reads the state from before each tap. Two taps must end where they began, at off.
		game.Run("tap settingsBtn", "wait 1", "tap checkboxCatcherBackground", "tap checkboxCatcherBackground");
		Assert.Contains("toggle checkboxCatcherBackground: off", game.Show());
		Assert.Equal(0, PlayerPrefs.GetInt("CatcherBackground"));
		Assert.True(Game.Manager.allCatchers[8].collider.enabled);
		Assert.False(Game.Manager.settingsScript.BackGroundCatcher[8].collider.enabled);
		// Turning on one toggle in a group turns its partners off: dark clears light, and medium
		// clears high. Medium is quality level 1.
		game.Run("tap darkTheme", "tap medium");
		string shown = game.Show();
		Assert.Contains("toggle darkTheme: on", shown);
		Assert.Contains("toggle lightTheme: off", shown);
		Assert.Contains("toggle high: off", shown);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void TheProfileShowsAccuracyPerColourAndOverallBestsTimePlayedAndTheTopTen()
	{
		Game game = new Game();
		// These prefs are set after start but before the profile opens, so the profile must read
		// them when it is shown.
		PlayerPrefs.SetInt("blockCorectCountRed", 7);
		PlayerPrefs.SetInt("blockFailedCountRed", 2);
		PlayerPrefs.SetInt("blockCorectCountBlue", 1);
		PlayerPrefs.SetInt("blockFailedCountBlue", 3);
		PlayerPrefs.SetInt("playerHighestScore", 1234);
		PlayerPrefs.SetInt("higestStreak", 56);
		PlayerPrefs.SetFloat("gameTime", 3725.9f);
		PlayerPrefs.SetInt("HISCORE1", 500);
		PlayerPrefs.SetString("WHOHISCORE1", "Ann");
		game.Run("tap profileBtn", "wait 1");
		string shown = game.Show();
		// Red 7 caught of 9 is 77.7, shown as 77%. Green with no blocks is 0%, not an error. Blue
		// is 1 of 4, 25%. All colours give 8 of 13, 61.5, shown as 61%. 3725.9 s is 1 h 2 min 5 s,
		// so the fraction is dropped. Slot 2 has no prefs, so it shows the defaults Player and 0.
		foreach (string text in new string[] { "accuracyRedText: 77%", "accuracyGreenText: 0%", "accuracyBlueText: 25%", "accuracyOveralText: 61%",
			"highestScoreText: 1234", "highestStreakText: 56", "timeSpentText: 01:02:05",
			"playerNamesText1: Ann", "scoresText1: 500", "playerNamesText2: Player", "scoresText2: 0" })
			Assert.Contains("text " + text + "\n", shown);
	}

	[Fact]
	public void PlayGamesSignsInAndOutByTheButtonShowsItsScreensAndSignsInSilentlyAtTheNextStart()
	{
		string prefs = Game.TempFile();
		Game game = new Game(prefs);
		// A new prefs file starts in Help, so Escape leads to the menu first. The Play Games
		// buttons sit in the credits window under settings.
		game.Run("key Escape", "wait 0.1", "tap settingsBtn", "wait 1", "tap creditsBtn", "wait 1");
		Assert.Contains("sprite PlayGamesSignInAndOffBtn: SignInBtn", game.Show());
		// While signed out, the achievements button prints nothing.
		Assert.DoesNotContain("[play games]", game.Run("tap PlayGamesShowAchievementsUIBtn"));
		game.Run("tap PlayGamesSignInAndOffBtn");
		Assert.Contains("sprite PlayGamesSignInAndOffBtn: SignOffBtn", game.Show());
		Assert.Contains("[play games] achievements:", game.Run("tap PlayGamesShowAchievementsUIBtn"));
		Assert.Contains("[play games] leaderboards:", game.Run("tap PlayGamesShowLeaderboardsUIBtn"));

		game = new Game(prefs);
		// Because the first game stored the sign-in, the restart signs in silently while the
		// Loader runs.
		Assert.Contains("[play games] signed in", game.Started);
		game.Run("tap settingsBtn", "wait 1", "tap creditsBtn", "wait 1");
		Assert.Contains("[play games] signed out", game.Run("tap PlayGamesSignInAndOffBtn"));
		Assert.Contains("sprite PlayGamesSignInAndOffBtn: SignInBtn", game.Show());
		Assert.False(MainMenu.GooglePlayGamesAuthStatus);
		Assert.Equal(0, PlayerPrefs.GetInt("GooglePlayGamesLogged"));
	}

	[Fact]
	public void AnUnpaidUpgradeChangesNothing()
	{
		Game game = new Game();
		// The billing inventory is queried during start.
		Assert.Contains("[billing] inventory: 0 owned", game.Started);
		Assert.Contains("[billing] purchase of " + Scenes.ProProductId + " declined", game.Run("tap slidoProBtn", "wait 1", "tap slidoProUpgradeIAP"));
		Assert.False(_GameManager.slidoPro);
		Assert.Contains("button slidoProUpgradeIAP", game.Show());
	}

	[Fact]
	public void AfterATestsOwnPurchaseTheButtonsHideAndNoAdStarts()
	{
		Game game = new Game();
		// testOwnProduct marks the product as owned, so the following purchase succeeds instead of
		// being declined.
		Prime31.IAP.testOwnProduct(Scenes.ProProductId);
		game.Run("tap slidoProBtn", "wait 1", "tap slidoProUpgradeIAP");
		Assert.True(_GameManager.slidoPro);
		Assert.Equal(1, PlayerPrefs.GetInt(Scenes.ProProductId));
		Assert.DoesNotContain("button slidoProUpgradeIAP", game.Show());
		game.Run("tap backToMainMenuFromSlidoProBtn", "wait 1");
		Assert.DoesNotContain("button slidoProBtn", game.Show());
		string said = game.Run("tap startGameBtn", "tap startGameStandardModeBtn");
		// Waits up to 120 s for the time scale to reach 0, which ends the round. The extra second
		// lets the end window appear.
		said += game.RunUntil(() => Time.timeScale == 0f, 120f) + game.Run("wait 1");
		Assert.Contains("window windowEndGame", game.Show());
		Assert.DoesNotContain("[ad]", said);
	}

	[Fact]
	public void TheInventoryQueryAtStartRestoresAnOwnedUpgrade()
	{
		Game game = new Game();
		Prime31.IAP.testOwnProduct(Scenes.ProProductId);
		// Reloading MainMenu runs the inventory query again, and it now finds the product owned.
		EngineLoop.LoadLevel("MainMenu");
		Assert.Contains("[billing] inventory: 1 owned", game.Run("wait 0.1"));
		Assert.True(_GameManager.slidoPro);
		Assert.DoesNotContain("button slidoProBtn", game.Show());
	}

	/// <summary>
	/// Expects the mode select window to be open. Returning to the menu leaves it open again, so
	/// callers can repeat this without reopening it.
	/// </summary>
	static void BackFromAGame(Game game)
	{
		game.Run("tap startGameStandardModeBtn", "tap onScreenPauseBtn", "wait 1", "tap backToMainToMenuBtn", "wait 1");
	}

	[Fact]
	public void TheRateWindowComesAtEveryThirdReturnFromAGameUntilItsCheckboxStopsIt()
	{
		Game game = new Game();
		game.Run("tap startGameBtn");
		for (int i = 1; i <= 3; i++)
		{
			BackFromAGame(game);
			// Only the third return shows the window.
			Assert.Equal(i == 3, game.Show().Contains("window RateUsWindow"));
		}
		game.Run("tap checkboxDisablePopUp", "tap dismissBtn");
		Assert.DoesNotContain("window RateUsWindow", game.Show());
		for (int i = 1; i <= 3; i++) BackFromAGame(game);
		Assert.DoesNotContain("window RateUsWindow", game.Show());
		// After three more returns with the window turned off, the count stays at 3, so it no
		// longer advances.
		Assert.Equal(3, PlayerPrefs.GetInt("showMenuWindowCount"));
	}

	[Fact]
	public void TheRateWindowClosesByEscapeAndItsRateButtonOpensTheStorePage()
	{
		Game game = new Game();
		// A count of 2 makes the next return the third, so the window shows.
		PlayerPrefs.SetInt("showMenuWindowCount", 2);
		game.Run("tap startGameBtn");
		BackFromAGame(game);
		game.Run("key Escape");
		Assert.DoesNotContain("window RateUsWindow", game.Show());
		// A further Escape must leave the main menu showing and not open the exit window.
		game.Run("key Escape", "wait 1");
		string shown = game.Show();
		Assert.Contains("window windowMainMenu", shown);
		Assert.DoesNotContain("window windowExit", shown);
		// 5 makes the next return the sixth, a multiple of three, so the window comes again.
		PlayerPrefs.SetInt("showMenuWindowCount", 5);
		game.Run("tap startGameBtn");
		BackFromAGame(game);
		Assert.Contains("[url] https://play.google.com/store/apps/details?id=GOOGLE_PLAY_PACKAGE_ID", game.Run("tap rateBtn"));
		// The default of 1 tells a missing key apart from the 0 stored after rating.
		Assert.Equal(0, PlayerPrefs.GetInt("RateUsOn", 1));
	}

	[Fact]
	public void KAndF9EachWriteANewScreenshot()
	{
		// The temp path is made a directory and made the working directory, so the screenshots
		// land there. The finally block restores the working directory, which is shared by the
		// whole process.
		string folder = Game.TempFile(), before = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		try
		{
			// A screenshot1.png already there must be left alone, so numbering goes on at 2.
			File.WriteAllText("screenshot1.png", "kept");
			Game game = new Game();
			game.Run("key k", "key F9", "wait 0.1", "key k", "key F9", "wait 0.1");
			Assert.Equal("kept", File.ReadAllText("screenshot1.png"));
			foreach (string file in new string[] { "testscreen-0.png", "testscreen-1.png", "screenshot2.png", "screenshot3.png" })
			{
				byte[] png = File.ReadAllBytes(file);
				// The first four bytes of every PNG signature: 137 then P, N, G.
				Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[0..4]);
				// Bytes 16 to 19 hold the PNG width, big-endian. 16 and 17 are taken as zero, so
				// 18*256+19 must equal the 720-pixel screen width.
				Assert.Equal(720, png[18] * 256 + png[19]);
			}
		}
		finally
		{
			Directory.SetCurrentDirectory(before);
		}
	}
}
