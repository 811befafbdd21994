/*
 * Drives the game's front-end menu. Tk2d button clicks and swipe gestures go to handlers that
 * switch between menu windows, and the start buttons pass the chosen mode and difficulty to the
 * game manager and then swap cameras. The menu also handles Google Play Games sign-in and the
 * pro-upgrade purchase. The static currentWindow records which window is showing, and both the
 * Escape handler in Update and the swipe handler dispatch on its GameObject name, so every
 * transition has to update it. Animated transitions slide windows with a coroutine that sets
 * animationRun while it runs, and each navigation handler skips its window change while that flag
 * is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MainMenu : MonoBehaviour
{
	
	public RateUs rateUsController;
	
	public _GameManager gameManager;
	
	
	public tk2dCamera menuCamera;
	public tk2dCamera gameCamera;
	
	public tk2dUIItem settingsBtn;
	public tk2dUIItem profileBtn;
	public tk2dUIItem startGameBtn;
	public tk2dUIItem exitBtn;
	public tk2dUIItem creditsBtn;
	public tk2dUIItem slidoProBtn;
	public tk2dUIItem slidoProUpgradeIAP;
	public tk2dUIItem slidoProRestoreIAP;

	public tk2dUIItem startGameStandardModeBtn;
	public tk2dUIItem startGameMelodyModeBtn;

	public tk2dUIItem difficultyUpBtn;
	public tk2dUIItem difficultyDownBtn;
	
	public tk2dUIItem credits2Btn;
	
	public tk2dUIItem backToMainMenuFromSettingsBtn;
	public tk2dUIItem backToMainMenuFromProfileBtn;
	public tk2dUIItem backToMainMenuFromExitBtn;
	public tk2dUIItem backToSettingsFromCreditsBtn;	
	public tk2dUIItem backToMainMenuFromSlidoProBtn;
	public tk2dUIItem backToMainMenuFromModeSelectBtn;
	public tk2dUIItem backToMainMenuFromCredits2Btn;
	
	
	public tk2dTextMesh accuracyRedText;
	public tk2dTextMesh accuracyGreenText;
	public tk2dTextMesh accuracyBlueText;
	public tk2dTextMesh accuracyOveralText;
	public tk2dTextMesh highestScoreText;
	public tk2dTextMesh highestStreakText;
	public tk2dTextMesh timeSpentText;
	public tk2dTextMesh difficultyLevelText;
	
	public tk2dUIItem PlayGamesSignInAndOffBtn;
	public tk2dSlicedSprite PlayGamesSignInAndOffSprite;
	public tk2dUIItem PlayGamesShowAchievementsUIBtn;
	public tk2dUIItem PlayGamesShowLeaderboardsUIBtn;
	
	
	public IAPManager iapManager;
	
	
	public GameObject windowMainMenu;
	public GameObject windowSettings;
	public GameObject windowProfile;
	public GameObject windowExit;
	public GameObject windowCredits;
	public GameObject windowCredits2;
	public GameObject windowSlidoPro;
	public GameObject windowModeSelect;

	
	public MiniGestureRecognizer gestureRocognition;

	public Transform highscoresTransform;
	public Transform profilContent;
	
	
	/// <summary>
	/// This is a static field, so every instance shares it. Update and WindowSwipeController switch
	/// on its GameObject name, so a window renamed in the scene stops responding to Escape and
	/// swipes.
	/// </summary>
	public static GameObject currentWindow;
	
	/// <summary>
	/// True while a slide coroutine runs, and navigation handlers check it so that no second
	/// transition starts mid-slide. Both windows in a transition use the same 0.8 s tween, so
	/// whichever finishes first clears the flag.
	/// </summary>
	private bool animationRun;
	private bool startOnMainMenu = true;
	/// <summary>
	/// Ranges from 0 to 2, shown as EASY, NORMAL and HARD, and starts at NORMAL. Only standard mode
	/// passes it to the game manager.
	/// </summary>
	private int difficultyLevel = 1;
	/// <summary>
	/// If this flag is set when Escape is pressed, the press only clears it and does no navigation,
	/// so that one back press is swallowed.
	/// </summary>
	public static bool changeWindowGame;
	
	/// <summary>
	/// Holds the result of the last authentication. It gates the achievements and leaderboard
	/// buttons and decides which sign-in or sign-off sprite is shown.
	/// </summary>
	public static bool GooglePlayGamesAuthStatus = false;
	
	private void Awake()
	{
		// Awake runs before OnEnable and Update, so currentWindow already points at the main menu
		// when the first Escape press or swipe is handled.
		currentWindow = windowMainMenu;
		changeWindowGame = false;
		slidoProRestoreIAP.gameObject.SetActive(false);
		ImmersiveMode.AddCurrentActivity();
		Debug.Log("IMMERSIVE MODE TEST: " + ImmersiveMode.AddCurrentActivity());
		
		//if there is internet connection
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			//login without throwing G+ UI only if player was logged before
			if (PlayerPrefs.GetInt("GooglePlayGamesLogged", 0) == 1)
			{
				// Silent sign-in happens only when the device reports some network reachability
				// and the stored flag says the last authentication succeeded. The sign-in
				// callbacks below write that flag.
				PlayGamesSignIn();
			}
		}
	}
	
	
	void OnEnable()
	{
		// Each += here has a matching -= in OnDisable. A new button needs both, or its handler
		// would be attached a second time each time the menu is re-enabled.
		startGameBtn.OnClick += GoToModeSelect;
		settingsBtn.OnClick += GoToSettings;
		profileBtn.OnClick += GoToProfile;
		exitBtn.OnClick += GoToExit;
		creditsBtn.OnClick += GoToCredits;
		credits2Btn.OnClick += GoToCredits2;
		slidoProBtn.OnClick += GoToSlidoPro;
		
		startGameStandardModeBtn.OnClick += StartGameStandard;
		startGameMelodyModeBtn.OnClick += StartGameMelody;
		
		difficultyUpBtn.OnClick += DifficultyChangeUp;
		difficultyDownBtn.OnClick += DifficultyChangeDown;
		
		PlayGamesSignInAndOffBtn.OnClick += PlayGamesSignInAndSignOut;
		PlayGamesShowAchievementsUIBtn.OnClick += PlayGamesShowAchievementsUI;
		PlayGamesShowLeaderboardsUIBtn.OnClick += PlayGamesShowLeaderboardUI; 

		
		backToMainMenuFromSettingsBtn.OnClick += GoToMainMenuFromSettings;
		backToMainMenuFromProfileBtn.OnClick += GoToMainMenuFromProfile;
		backToMainMenuFromExitBtn.OnClick += GoToMainMenuFromExit;
		backToSettingsFromCreditsBtn.OnClick += GoToSettingsFromCredits;
		backToMainMenuFromSlidoProBtn.OnClick += GoToMainMenuFromSlidoPro;
		backToMainMenuFromModeSelectBtn.OnClick += GoToMainMenuFromModeSelect;
		backToMainMenuFromCredits2Btn.OnClick += GoToMainMenuFromCredits2;
		
		slidoProRestoreIAP.OnClick += HandleSlidoProIAPRestore;
		// When pro is already owned, the button that opens the pro window is hidden and the
		// purchase handler is not attached. OnDisable checks the same flag, so the subscribe and
		// unsubscribe stay paired as long as the flag does not change in between.
		if (_GameManager.slidoPro)
		{
			slidoProBtn.gameObject.SetActive(false);
		}
		else
		{
			slidoProUpgradeIAP.OnClick += HandleSlidoProIAPPurchase;
		}
		
		
		// Swipes go to WindowSwipeController, which navigates the same way as the matching
		// buttons.
		gestureRocognition.Swipe += WindowSwipeController;
	}
	
	
	void OnDisable()
	{
		startGameBtn.OnClick -= GoToModeSelect;
		settingsBtn.OnClick -= GoToSettings;
		profileBtn.OnClick -= GoToProfile;
		exitBtn.OnClick -= GoToExit;
		creditsBtn.OnClick -= GoToCredits;
		credits2Btn.OnClick -= GoToCredits2;
		slidoProBtn.OnClick -= GoToSlidoPro;
		
		startGameStandardModeBtn.OnClick -= StartGameStandard;
		startGameMelodyModeBtn.OnClick -= StartGameMelody;
		
		difficultyUpBtn.OnClick -= DifficultyChangeUp;
		difficultyDownBtn.OnClick -= DifficultyChangeDown;
		
		PlayGamesSignInAndOffBtn.OnClick -= PlayGamesSignInAndSignOut;
		PlayGamesShowAchievementsUIBtn.OnClick -= PlayGamesShowAchievementsUI;
		PlayGamesShowLeaderboardsUIBtn.OnClick -= PlayGamesShowLeaderboardUI; 

		backToMainMenuFromSettingsBtn.OnClick -= GoToMainMenuFromSettings;
		backToMainMenuFromProfileBtn.OnClick -= GoToMainMenuFromProfile;
		backToMainMenuFromExitBtn.OnClick -= GoToMainMenuFromExit;
		backToSettingsFromCreditsBtn.OnClick -= GoToSettingsFromCredits;
		backToMainMenuFromSlidoProBtn.OnClick -= GoToMainMenuFromSlidoPro;
		backToMainMenuFromModeSelectBtn.OnClick -= GoToMainMenuFromModeSelect;
		backToMainMenuFromCredits2Btn.OnClick -= GoToMainMenuFromCredits2;
		
		slidoProRestoreIAP.OnClick -= HandleSlidoProIAPRestore;
		if (!_GameManager.slidoPro)
		{
			slidoProUpgradeIAP.OnClick -= HandleSlidoProIAPPurchase;
		}
		
		gestureRocognition.Swipe -= WindowSwipeController;
	}
	
	
	void Update()
	{
		// Unity also reports the Android back button as Escape, so this maps the hardware back key
		// onto the menu's back navigation.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Navigation runs only while the menu camera is active. Once StartGameStandard or
			// StartGameMelody turns that camera off, Escape here does nothing except clear
			// changeWindowGame.
			if (menuCamera.gameObject.activeSelf && changeWindowGame == false)
			{
				// check for current window
				switch (currentWindow.name)
				{
				case "windowExit":
					GoToMainMenuFromExit();
					break;
				case "windowSettings":
					GoToMainMenuFromSettings();
					break;
				case "windowCredits":
					GoToSettingsFromCredits();
					break;
				case "windowCredits2":
					GoToMainMenuFromCredits2();
					break;
				case "windowMainMenu":
					GoToExit();
					break;
				case "windowProfile":
					GoToMainMenuFromProfile();
					break;
				case "windowSlidoPro":
					GoToMainMenuFromSlidoPro();
					break;
				case "windowModeSelect":
					GoToMainMenuFromModeSelect();
					break;
				case "RateUsWindow":
					// Matches a window object named "RateUsWindow" and hands the dismissal to the
					// rate-us controller; this code does not change currentWindow here.
					rateUsController.DismissPopUp();
					break;
				}
			}
			else
			{
				if (changeWindowGame == true)
				{
					changeWindowGame = false;
				}
			}
		}
	}
	
	
	void WindowSwipeController(MiniGestureRecognizer.SwipeDirection direction)
	{
		// Only five windows react to swipes, and profile, mode select and the second credits
		// window ignore them. On the main menu, a left swipe opens settings and a right swipe
		// opens the exit window.
		switch (currentWindow.name)
		{
		case "windowExit":
			if (direction == MiniGestureRecognizer.SwipeDirection.Left)
			{
				GoToMainMenuFromExit();
			}
			
			break;
		case "windowMainMenu":
			if (direction == MiniGestureRecognizer.SwipeDirection.Left)
			{
				GoToSettings();
			}
			
			if (direction == MiniGestureRecognizer.SwipeDirection.Right)
			{
				GoToExit();
			}
			
			break;
		case "windowSettings":
			if (direction == MiniGestureRecognizer.SwipeDirection.Left)
			{
				GoToCredits();
			}
			
			if (direction == MiniGestureRecognizer.SwipeDirection.Right)
			{
				GoToMainMenuFromSettings();
			}
			
			break;
		case "windowCredits":
			if (direction == MiniGestureRecognizer.SwipeDirection.Right)
			{
				GoToSettingsFromCredits();
			}
			break;
		case "windowSlidoPro":
			if (direction == MiniGestureRecognizer.SwipeDirection.Right)
			{
				GoToMainMenuFromSlidoPro();
			}
			break;
		}
	}
	
	
	void StartGameStandard()
	{
		Analytics.changeScreen("Slido - Gameplay screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		// Asks the ad library to preload an interstitial for the "Default" location as play
		// begins.
		Chartboost.CBBinding.cacheInterstitial("Default");
		
		// Standard mode passes the selected difficulty (0–2), while melody mode below always
		// passes 0.
		gameManager.SetMode(GameMode.STANDARD, difficultyLevel);
		
		// Swapping cameras hides the menu and also turns off Escape navigation, because Update
		// checks whether the menu camera is active.
		menuCamera.gameObject.SetActive(false);
		gameCamera.gameObject.SetActive(true);
		
		Analytics.gua.sendEventHit("SlidoGameSettings",
		                      	"StandardGameMode; Difficulty: " + difficultyLevel);

	}
	
	void StartGameMelody()
	{
		Analytics.changeScreen("Slido - Gameplay screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		Chartboost.CBBinding.cacheInterstitial("Default");
		
		gameManager.SetMode(GameMode.MELODY, 0);
		
		menuCamera.gameObject.SetActive(false);
		gameCamera.gameObject.SetActive(true);
		
		Analytics.gua.sendEventHit("SlidoGameSettings",
		                      		"MelodyGameMode");
	}
	
	void DifficultyChangeUp()
	{
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		// Wraps forward: from 2 (HARD) the value becomes 3 and resets to 0 (EASY), so repeated
		// presses cycle EASY, NORMAL, HARD.
		difficultyLevel++;
		if(difficultyLevel > 2)
		{
			difficultyLevel = 0;
		}
		
		// The label is rewritten from the current value on each press. Nothing in this class sets
		// it before the first press.
		switch(difficultyLevel)
		{
			case 0:
				difficultyLevelText.text = "EASY";
				break;
			case 1:
				difficultyLevelText.text = "NORMAL";
				break;
			case 2:
				difficultyLevelText.text = "HARD";
				break;
		}
	}
	
	void DifficultyChangeDown()
	{
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		// Wraps backward: from 0 the value becomes -1 and resets to 2 (HARD).
		difficultyLevel--;
		if(difficultyLevel < 0)
		{
			difficultyLevel = 2;
		}
		
		switch(difficultyLevel)
		{
			case 0:
				difficultyLevelText.text = "EASY";
				break;
			case 1:
				difficultyLevelText.text = "NORMAL";
				break;
			case 2:
				difficultyLevelText.text = "HARD";
				break;
		}
	}
	
	void GoToSettingsFromCredits()
	{
		// The screen name and the sound are sent even when animationRun blocks the transition.
		Analytics.changeScreen("Slido - Settings screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");

		if (animationRun == false)
		{
			// Passing the same direction to HideWindow and ShowWindow makes both windows slide the
			// same way. With "left", the outgoing window moves from the centre to x = 1.5 while
			// the incoming one comes in from x = -1.5.
			HideWindow(windowCredits, "left");
			ShowWindow(windowSettings, "left");
			currentWindow = windowSettings;
		}
	}

	void GoToMainMenuFromCredits2()
	{
		Analytics.changeScreen("Slido - Main screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");

		if (animationRun == false)
		{
			// The second credits window and the mode select window switch with SetActive instead
			// of sliding. They start no coroutine and never set animationRun, although they still
			// wait for it to clear.
			HideWindowNoAnim(windowCredits2);
			ShowWindowNoAnim (windowMainMenu);
			currentWindow = windowMainMenu;
		}
	}

	void GoToMainMenuFromSettings()
	{
		Analytics.changeScreen("Slido - Main screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		if (animationRun == false)
		{
			HideWindow(windowSettings, "left");
			ShowWindow(windowMainMenu, "left");
			currentWindow = windowMainMenu;
		}
	}
	
	void GoToMainMenuFromProfile()
	{
		Analytics.changeScreen("Slido - Main screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		if (animationRun == false)
		{
			// With "down", the profile slides to y = -3.84 and the main menu drops in from y =
			// 3.84, which reverses the "up" pair used by GoToProfile.
			HideWindow(windowProfile, "down");
			ShowWindow(windowMainMenu, "down");
			currentWindow = windowMainMenu;
		}
	}
	
	void GoToMainMenuFromExit()
	{
		Analytics.changeScreen("Slido - Main screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		if (animationRun == false)
		{
			HideWindow(windowExit, "right");
			ShowWindow(windowMainMenu, "right");
			currentWindow = windowMainMenu;
		}
	}
	
	void GoToCredits()
	{
		Analytics.changeScreen("Slido - Google Play Games screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		if (animationRun == false)
		{
			if (currentWindow != windowCredits)
			{
				currentWindow = windowCredits;
			}
			
			HideWindow(windowSettings, "right");
			ShowWindow(windowCredits, "right");
		}
		
		// The sign-in sprite is refreshed here even when a running animation blocks the slide, so
		// it matches GooglePlayGamesAuthStatus after every call.
		if(GooglePlayGamesAuthStatus == false)
		{
			PlayGamesSignInAndOffSprite.SetSprite("SignInBtn");
		}
		else
		{
			PlayGamesSignInAndOffSprite.SetSprite("SignOffBtn");
		}
	}

	void GoToCredits2()
	{
		Analytics.changeScreen("Slido - Credits Screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");

		if (animationRun == false)
		{
			if(currentWindow != windowCredits2)
			{
				currentWindow = windowCredits2;
			}

			// The main menu is deactivated here rather than moved, and GoToMainMenuFromCredits2
			// activates it again.
			HideWindowNoAnim(windowMainMenu);
			ShowWindowNoAnim(windowCredits2);
		}
	}
	
	void GoToSettings()
	{
		Analytics.changeScreen("Slido - Settings screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		if (animationRun == false)
		{
			if (currentWindow != windowSettings)
			{
				currentWindow = windowSettings;
			}
			HideWindow(windowMainMenu, "right");
			ShowWindow(windowSettings, "right");
		}
	}
	
	void GoToProfile()
	{
		Analytics.changeScreen("Slido - Profile screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		if (animationRun == false)
		{
			// Puts the profile content back at its local origin with z at -0.1 before the stats
			// and highscores are refilled, so each visit opens in the same place.
			profilContent.localPosition = new Vector3(0, 0, -0.1f);
			FillProfileWindow();
			// Needs a Highscores component on highscoresTransform, because GetComponent returns
			// null when there is none.
			highscoresTransform.GetComponent<Highscores>().FillHighscores();
			if (currentWindow != windowProfile)
			{
				currentWindow = windowProfile;
			}
			HideWindow(windowMainMenu, "up");
			ShowWindow(windowProfile, "up");
		}
	}
	
	void GoToExit()
	{
		Analytics.changeScreen("Slido - Exit screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		if (animationRun == false)
		{
			if (currentWindow != windowExit)
			{
				currentWindow = windowExit;
			}
			HideWindow(windowMainMenu, "left");
			ShowWindow(windowExit, "left");
		}
	}
	
	void GoToSlidoPro()
	{
		Analytics.changeScreen("Slido - SlidoPro screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		if (animationRun == false)
		{
			if (currentWindow != windowSlidoPro)
			{
				currentWindow = windowSlidoPro;
			}
			HideWindow(windowMainMenu, "right");
			ShowWindow(windowSlidoPro, "right");
			currentWindow = windowSlidoPro;
		}
	}
	
	void GoToMainMenuFromSlidoPro()
	{
		Analytics.changeScreen("Slido - Main screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		
		if (animationRun == false)
		{
			HideWindow(windowSlidoPro, "left");
			ShowWindow(windowMainMenu, "left");
			currentWindow = windowMainMenu;
		}
	}
	
	void GoToModeSelect()
	{
		Analytics.changeScreen("Slido - Select mode screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");

		if (animationRun == false)
		{
			// Mode select appears without animation, and its start buttons then call
			// StartGameStandard or StartGameMelody.
			HideWindowNoAnim(windowMainMenu);
			ShowWindowNoAnim(windowModeSelect);
			currentWindow = windowModeSelect;
		}
	}
	
	void GoToMainMenuFromModeSelect()
	{
		Analytics.changeScreen("Slido - Main screen");
		MasterAudio.PlaySound("slido_blockTonesCorrect");

		if (animationRun == false)
		{
			HideWindowNoAnim(windowModeSelect);
			ShowWindowNoAnim(windowMainMenu);
			currentWindow = windowMainMenu;
		}
	}
	
	void PlayGamesSignIn()
	{
		try
		{
			// Authenticate reports its result through the callback, which may run after this
			// method returns, so the try/catch covers only exceptions thrown while starting the
			// request. A failure stores 0, so the next launch skips silent sign-in.
			Social.localUser.Authenticate((bool success) => {
				// handle success or failure
				if(success)
				{
					GooglePlayGamesAuthStatus = true;
					PlayGamesSignInAndOffSprite.SetSprite("SignOffBtn");
					PlayerPrefs.SetInt("GooglePlayGamesLogged", 1);
				}
				else
				{
					GooglePlayGamesAuthStatus = false;
					PlayerPrefs.SetInt("GooglePlayGamesLogged", 0);
				}
			});
		}
		catch(System.Exception e)
		{
			Debug.Log(e);
		}
	}
	
	void PlayGamesSignInAndSignOut()
	{
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		// Toggles based on the cached status rather than asking the platform. When signed out it
		// authenticates and logs an analytics event for either outcome, and otherwise it signs
		// out.
		if(GooglePlayGamesAuthStatus == false)
		{
			Social.localUser.Authenticate((bool success) => {
				// handle success or failure
				if(success)
				{
					GooglePlayGamesAuthStatus = true;
					PlayGamesSignInAndOffSprite.SetSprite("SignOffBtn");
					PlayerPrefs.SetInt("GooglePlayGamesLogged", 1);
					Analytics.gua.sendEventHit("GooglePlayGames",
					                      		"SignedIn");
				}
				else
				{
					GooglePlayGamesAuthStatus = false;
					PlayerPrefs.SetInt("GooglePlayGamesLogged", 0);
					Analytics.gua.sendEventHit("GooglePlayGames",
					                      		"SignedOut");
				}
			});
		}
		else
		{
			((GooglePlayGames.PlayGamesPlatform) Social.Active).SignOut();
			// The cast needs PlayGamesPlatform to be the active social platform. After signing
			// out, the sprite, the cached status and the stored flag are reset, so the next launch
			// does not attempt silent sign-in.
			PlayGamesSignInAndOffSprite.SetSprite("SignInBtn");
			GooglePlayGamesAuthStatus = false;
			PlayerPrefs.SetInt("GooglePlayGamesLogged", 0);
		}
	}
	
	void PlayGamesShowAchievementsUI()
	{
		Analytics.changeScreen("GooglePlayGames - Achievements");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		// When the player is not signed in the UI call is skipped, but the analytics screen and
		// the sound still fire.
		if (GooglePlayGamesAuthStatus == true)
		{
			Social.ShowAchievementsUI();
		}
	}

	public void PlayGamesShowLeaderboardUI()
	{
		Analytics.changeScreen("GooglePlayGames - Leaderboards");
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		if (GooglePlayGamesAuthStatus == true)
		{
			Social.ShowLeaderboardUI();
		}
	}
	
	public void HandleSlidoProIAPPurchase()
	{
		// Starts a non-consumable purchase through iapManager for this product id. This method
		// records only the click, not the result.
		iapManager.PurchaseNonConsumbleProduct("com.pellelix.slido_pro");
		Analytics.gua.sendEventHit("SlidoPro",
		                      		"ClickedBuyButton");
	}
	
	public void HandleSlidoProIAPRestore()
	{
		// Forwards to iapManager's iOS restore call. The button that triggers it is hidden in
		// Awake.
		iapManager.RestoreProductsIOS();
	}

	public void DisableIAPButton()
	{
		// Hides both the button that opens the pro window and the upgrade purchase button.
		slidoProBtn.gameObject.SetActive (false);
		slidoProUpgradeIAP.gameObject.SetActive(false);
	}
	
	void FillProfileWindow()
	{
		// These keys must match the ones written during gameplay, and a missing key reads as 0.
		int correctRedSum = PlayerPrefs.GetInt("blockCorectCountRed", 0);
		int correctGreenSum = PlayerPrefs.GetInt("blockCorectCountGreen", 0);
		int correctBlueSum = PlayerPrefs.GetInt("blockCorectCountBlue", 0);
		
		int incorrectRedSum = PlayerPrefs.GetInt("blockFailedCountRed", 0);
		int incorrectGreenSum = PlayerPrefs.GetInt("blockFailedCountGreen", 0);
		int incorrectBlueSum = PlayerPrefs.GetInt("blockFailedCountBlue", 0);
		
		int correctSum = correctRedSum + correctGreenSum + correctBlueSum;
		int incorrectSum = incorrectRedSum + incorrectGreenSum + incorrectBlueSum;
		
		int accuracyRed = 0;
		int accuracyGreen = 0;
		int accuracyBlue = 0;
		int accuracyOverall = 0;
		
		// Each accuracy is correct / (correct + failed) × 100, cast to int. It is skipped when a
		// colour has no attempts, so 0% shows instead of a division by zero. For example, 7
		// correct and 3 failed gives 70, and 2 correct and 1 failed gives 66.67, which shows as
		// 66.
		if (correctRedSum+incorrectRedSum > 0)
		{
			accuracyRed = (int)((float)correctRedSum / (correctRedSum + incorrectRedSum) * 100);			
		}
		
		if (correctGreenSum+incorrectGreenSum > 0)
		{
			accuracyGreen = (int)((float)correctGreenSum / (correctGreenSum + incorrectGreenSum) * 100);			
		}
		
		if (correctBlueSum+incorrectBlueSum > 0)
		{
			accuracyBlue = (int)((float)correctBlueSum / (correctBlueSum + incorrectBlueSum) * 100);			
		}
		
		// Overall accuracy pools all colours instead of averaging the three percentages. Red 9/10
		// and blue 1/10 with no green attempts gives 10/20 = 50.
		if (correctSum+incorrectSum > 0)
		{
			accuracyOverall = (int)((float)correctSum / (correctSum + incorrectSum) * 100);			
		}
		
		accuracyRedText.text = accuracyRed + "%";
		accuracyGreenText.text = accuracyGreen + "%";
		accuracyBlueText.text = accuracyBlue + "%";
		accuracyOveralText.text = accuracyOverall + "%";
		highestScoreText.text = "" + PlayerPrefs.GetInt("playerHighestScore", 0);
		highestStreakText.text = "" + PlayerPrefs.GetInt("higestStreak", 0);
		// The stored play time is a float number of seconds, and GetTime formats it as hours,
		// minutes and seconds.
		timeSpentText.text = GetTime(PlayerPrefs.GetFloat("gameTime", 0));
		timeSpentText.Commit();
	}
	
	
	
	
	/// <summary>
	/// Eases the transform from its current local position, scale and z rotation to the targets
	/// over the given time, keeping the x and y rotation from the start. Progress is sin(t/time ·
	/// π/2), an ease-out curve: with time 0.8 and t = 0.4, about 71% of the path is covered. Time
	/// advances by tk2dUITime.deltaTime after each frame.
	/// </summary>
	IEnumerator coTweenTransformTo( Transform transform,float	time,	Vector3	toPos, Vector3	toScale, float toRotation )
	{
		animationRun = true;
		
		Vector3 fromPos = transform.localPosition;
        Vector3 fromScale = transform.localScale;  
		Vector3 euler = transform.localEulerAngles;
		float fromRotation = euler.z;

        float t = 0.0f; 
        // If time is 0 or less, the loop body never runs and the transform jumps straight to the
        // targets.
        while (t < time)
        {
            float nt = Mathf.Clamp01(t / time);  
			nt = Mathf.Sin(nt * Mathf.PI * 0.5f);
            transform.localPosition = Vector3.Lerp(fromPos, toPos, nt); 
            transform.localScale = Vector3.Lerp(fromScale, toScale, nt); 
			euler.z = Mathf.Lerp(fromRotation, toRotation, nt);
			transform.localEulerAngles = euler;
			
			// Waits one frame before advancing t.
			yield return 0; 
            t += tk2dUITime.deltaTime;            
        }
		
		// The loop exits before nt reaches exactly 1, so these lines snap the transform onto its
		// final values.
		euler.z = toRotation;
		transform.localPosition = toPos;
		transform.localScale = toScale;
		transform.localEulerAngles = euler;
		
		animationRun = false;
	}
	
	void ShowWindow(GameObject window, string animDirection)
	{
		// If the direction string is not recognised, the start position stays at the origin with z
		// at 0.
		Vector3 startPositionOut = new Vector3(0, 0, 0);
				
		if(animDirection == "left")
		{
			// Off-screen start positions sit at x ±1.5 or y ±3.84 with z at 10. The resting
			// position (0, 0, 10) uses the same z, so windows slide within the plane they end in.
			startPositionOut = new Vector3(-1.5f, 0, 10);
		}
		else if(animDirection == "right")
		{
			startPositionOut = new Vector3(1.5f, 0, 10);
		}
		else if(animDirection == "up")
		{
			startPositionOut = new Vector3(0, -3.84f, 10);
		}
		else if(animDirection == "down")
		{
			startPositionOut = new Vector3(0, 3.84f, 10);
		}
		
		Transform tr = window.transform;
		tr.localPosition = startPositionOut;
		tr.localScale = Vector3.one;
		// The incoming window starts tilted 10 degrees around z and straightens to 0 as it slides
		// into place.
		tr.localEulerAngles = new Vector3(0, 0, 10);
		StartCoroutine(coTweenTransformTo(tr, 0.8f, new Vector3(0, 0, 10), Vector3.one, 0));
	}
	
	void HideWindow(GameObject window, string animDirection)
	{
		// End positions mirror ShowWindow's start positions: "left" exits to x = 1.5 while
		// ShowWindow("left") enters from x = -1.5. If the direction string is not recognised, the
		// window slides to the origin.
		Vector3 endPositionOut = new Vector3(0, 0, 0);
		Transform tr = window.transform;
		
		if(animDirection == "left")
		{
			endPositionOut = new Vector3(1.5f, 0, 10);
		}
		else if(animDirection == "right")
		{
			endPositionOut = new Vector3(-1.5f, 0, 10);
		}
		else if(animDirection == "up")
		{
			endPositionOut = new Vector3(0, 3.84f, 10);
		}
		else if(animDirection == "down")
		{
			endPositionOut = new Vector3(0, -3.84f, 10);
		}		

		// The window is only moved off-screen and stays active, unlike with the NoAnim helpers.
		StartCoroutine(coTweenTransformTo(tr, 0.8f, endPositionOut, Vector3.one, 0));
	}

	/// <summary>
	/// Shows or hides the whole object instantly, with no coroutine and no change to animationRun.
	/// </summary>
	protected void ShowWindowNoAnim(GameObject t)
	{
		t.gameObject.SetActive (true);
	}

	protected void HideWindowNoAnim(GameObject t)
	{
		t.gameObject.SetActive (false);
	}
	
	
	string GetTime(float time)
	{
	    // Truncates to whole seconds and then splits them up. For example, 3725.9 gives 3725 s,
	    // which is 1 hour, (3725 − 3600) / 60 = 2 minutes and 5 seconds, shown as "01:02:05". Each
	    // field has at least two digits, so 100 hours or more print in full.
	    int iSeconds = Mathf.FloorToInt(time);
	    int iHours = Mathf.FloorToInt(iSeconds / 3600f);
	    int iMins = Mathf.FloorToInt((iSeconds - iHours*(3600)) / 60f);
	    int iSecs = Mathf.FloorToInt(iSeconds - iHours*(3600) - iMins*(60));
	    return string.Format("{0:00}:{1:00}:{2:00}", iHours, iMins, iSecs);
	}	
	
	void Quit()
	{
		Debug.Log("Quiting...");
		// Application.Quit has no effect when running in the editor.
		Application.Quit();
	}
}
