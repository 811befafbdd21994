/*
 * Runs the in-game screen flow: it switches between gameplay, a pause window and an end-of-game
 * window, freezes and unfreezes play through Time.timeScale, and hands control back to the menu
 * camera. Static flags such as gameEnded are shared with other scripts; Update polls gameEnded
 * each frame to open the end window, and RestartGame resets the shared PlayerGame counters,
 * catchers and spawners. Window moves go through ShowWindow and HideWindow, which start
 * coTweenTransformTo; while it runs, isAnimated blocks further window changes, and when it ends it
 * restores timeScale to 1 only if gameplay is the current window. Ad setup, interstitials and the
 * ad mask are skipped when the pro flag in PlayerPrefs is set.
 */
using UnityEngine;
using System.Collections;

public class _GameManager : MonoBehaviour {

    public MainMenu mainMenuController;
    public Settings settingsScript;
    public static bool slidoPro;

    public tk2dCamera menuCamera, gameCamera;

    public Transform player, mask, maskChartboost, contentOfCatchers, highscores, rateUs;

    public BlockSpawner blockSpawner;

    public MusicSpawner musicSpawner;

    /// <summary>
    /// Written by SetMode; RestartGame reads gameMode to pick which spawner to reset.
    /// </summary>
    public static int gameMode = GameMode.MELODY;
    public static int gameDifficulty = 1;

    public Transform[] allCatchers;

    GameObject[] allBlocks;

    public static bool vibration;
    public static bool music;
    public static bool immersiveMode;

    /// <summary>
    /// gameEnded is raised outside this class and cleared by Update after one pass, so the end-game
    /// setup runs once per game over.
    /// </summary>
    public static bool startGame, gameEnded;

    public tk2dUIItem resumeBtn, restartBtn, backToMainToMenuBtn, onScreenPauseBtn, restartBtn2, backToMainToMenuBtn2, achievementsBtn, leaderboardsBtn;
    public tk2dSprite PGSsprite;

    public GameObject windowGame, windowPause, windowEndGame;

    bool windowPauseIsShowed = false;
    bool windowEndGameIsShowed = false;
    /// <summary>
    /// The window logically on top; the Escape handler, ResumeGame and GoToMainMenu branch on it,
    /// and the tween checks it to decide whether to unfreeze time.
    /// </summary>
    GameObject currentWindow;

    bool gamePaused = false;

    /// <summary>
    /// When false, Awake opens the pause window at once.
    /// </summary>
    bool startOnGame = true;

    /// <summary>
    /// True while a window tween runs; GoToPause, GoToEndGame, ResumeGame and the Escape handler do
    /// nothing while it is set, so two tweens never drive a window at the same time.
    /// </summary>
    bool isAnimated = false;

    void Awake() {
        if (PlayerPrefs.GetInt("com.pellelix.slido_pro", 0) == 1) {
            slidoPro = true;
            
        }
        else {
            slidoPro = false;
        }

        if (startOnGame == false) {
            GoToPause();
        }
        currentWindow = windowGame;
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (gameCamera.gameObject.activeSelf == true) {
                // A true result ends handling here, so the key press does nothing else this frame.
                if (Chartboost.CBBinding.onBackPressed()) {
                    return;
                }
                else {
                    if (isAnimated == false) {
                        if (currentWindow == windowGame || currentWindow == windowPause) {
                            // Escape toggles: the first press pauses and freezes time, the next
                            // resumes; time returns to 1 only when the resume tween finishes.
                            if (gamePaused == false) {
                                GoToPause();
                                gamePaused = true;
                                Time.timeScale = 0f;
                            } else {
                                ResumeGame();
                            }
                        }

                        if (currentWindow == windowEndGame) {
                            // On the end window, Escape leaves for the menu only while no ad
                            // impression is on screen.
                            if (Chartboost.CBBinding.isImpressionVisible() == false) {
                                GoToMainMenu();
                                MainMenu.changeWindowGame = true;
                            }
                        }
                    }
                }
            }
        }

        // Freeze time, open the end window, clear the flag so this block runs once, fill in the
        // results, then show an interstitial unless the pro flag is set.
        if (gameEnded) {
            Time.timeScale = 0f;
            GoToEndGame();
            gameEnded = false;

            player.GetComponent<PlayerGame>().FillEndGameWindow();

            if (!slidoPro) {
                Chartboost.CBBinding.showInterstitial("Default");
            }
        }
    }

    /// <summary>
    /// STANDARD runs the block spawner and keeps the playlist playing; MELODY runs the music
    /// spawner and pauses the playlist. Any other mode value matches neither case, leaving gameMode
    /// unchanged, though the difficulty is still stored.
    /// </summary>
    public void SetMode(int mode, int difficulty) {

        switch (mode) {
            case GameMode.STANDARD:
                settingsScript.SetBackGroundCatchers(false);
                gameMode = mode;
                musicSpawner.enabled = false;
                blockSpawner.enabled = true;
                MasterAudio.ResumePlaylist();
                break;
            case GameMode.MELODY:
                settingsScript.SetBackGroundCatchers(true);
                gameMode = mode;
                musicSpawner.enabled = true;
                blockSpawner.enabled = false;
                MasterAudio.PausePlaylist();
                break;
        }

        gameDifficulty = difficulty;
    }

    /// <summary>
    /// Used by the on-screen pause button and when the app is backgrounded; acts only in gameplay
    /// and when not already paused, and unlike GoToPause it ignores isAnimated and sends no
    /// analytics.
    /// </summary>
    void Pause() {
        if (gameCamera.gameObject.activeSelf) {
            if (currentWindow == windowGame) {
                if (!gamePaused) {
                    currentWindow = windowPause;
                    mask.gameObject.SetActive(true);
                    ShowWindow(windowPause, "right");
                    gamePaused = true;
                    Time.timeScale = 0f;
                }
            }
        }
    }

    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus == true) {
            Pause();
        }
        // The ad SDK gets the pause state on both pause and resume.
        Chartboost.CBBinding.pause(pauseStatus);
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable, so re-enabling the component does not
    /// subscribe it twice.
    /// </summary>
    void OnEnable() {
        resumeBtn.OnClick += ResumeGame;
        restartBtn.OnClick += RestartGame;
        backToMainToMenuBtn.OnClick += GoToMainMenu;
        backToMainToMenuBtn2.OnClick += GoToMainMenu;
        restartBtn2.OnClick += RestartGame;

        // The ad mask is shown while an interstitial is up; closing or clicking it hides the mask.
        Chartboost.CBManager.didCloseInterstitialEvent	+=	HideMask;
        Chartboost.CBManager.didShowInterstitialEvent	+=  ShowMask;
        Chartboost.CBManager.didClickInterstitialEvent	+=	HideMask;


        achievementsBtn.OnClick += PlayGamesShowAchievementsUI;
        leaderboardsBtn.OnClick += PlayGamesShowLeaderboardUI;

        onScreenPauseBtn.OnClick += Pause;

        if (!slidoPro) {
            Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");

        }
    }

    void OnDisable() {
        resumeBtn.OnClick -= ResumeGame;
        restartBtn.OnClick -= RestartGame;
        backToMainToMenuBtn.OnClick -= GoToMainMenu;
        backToMainToMenuBtn2.OnClick -= GoToMainMenu;
        restartBtn2.OnClick -= RestartGame;

        Chartboost.CBManager.didCloseInterstitialEvent -= HideMask;
        Chartboost.CBManager.didShowInterstitialEvent -= ShowMask;
        Chartboost.CBManager.didClickInterstitialEvent -= HideMask;

        achievementsBtn.OnClick -= PlayGamesShowAchievementsUI;
        leaderboardsBtn.OnClick -= PlayGamesShowLeaderboardUI;

        onScreenPauseBtn.OnClick -= Pause;

        if (!slidoPro) {
            Chartboost.CBBinding.destroy();
        }
    }

    void GoToPause() {
        Analytics.gua.sendEventHit("Slido game", "Pause");

        MasterAudio.PlaySound("slido_blockTonesCorrect");
        if (isAnimated == false) {
            if (currentWindow != windowPause) {
                currentWindow = windowPause;
            }
            // The mask sits behind the pause window until ResumeGame hides it.
            mask.gameObject.SetActive(true);
            ShowWindow(windowPause, "right");
        }
    }

    void GoToEndGame() {
        Analytics.changeScreen("Slido - EndGame screen");

        // The Play Games buttons and icon appear only when MainMenu reports a signed-in state.
        if (MainMenu.GooglePlayGamesAuthStatus) {
            achievementsBtn.gameObject.SetActive(true);
            leaderboardsBtn.gameObject.SetActive(true);
            PGSsprite.gameObject.SetActive(true);
        }
        else {
            achievementsBtn.gameObject.SetActive(false);
            leaderboardsBtn.gameObject.SetActive(false);
            PGSsprite.gameObject.SetActive(false);
        }

        MasterAudio.PlaySound("slido_blockTonesCorrect");
        if (isAnimated == false) {
            if (currentWindow != windowEndGame) {
                // MainMenu keeps its own static record of the current window, so both are set
                // together.
                MainMenu.currentWindow = windowEndGame;
                currentWindow = windowEndGame;
            }
            ShowWindow(windowEndGame, "down");
        }
    }

    void ResumeGame() {
        Analytics.gua.sendEventHit("Slido game", "Resume");

        MasterAudio.PlaySound("slido_blockTonesCorrect");

        // Slides whichever overlay is open out of view; from the end window it first offers
        // PlayerGame.score to the highscore table. currentWindow becomes windowGame before the
        // tween ends, so the tween restores timeScale to 1.
        if (isAnimated == false) {
            if (currentWindow == windowPause) {
                HideWindow(windowPause, "left", 0.2f);
            } else if (currentWindow == windowEndGame) {
                HideWindow(windowEndGame, "up", 0.2f);
                highscores.GetComponent<Highscores>().TryAddHighscore(PlayerGame.score);
            }

            gamePaused = false;
            currentWindow = windowGame;
            mask.gameObject.SetActive(false);
        }
    }

    void RestartGame() {
        Analytics.gua.sendEventHit("Slido game", "Restart");
        Analytics.changeScreen("Slido - Gameplay screen");

        Chartboost.CBBinding.cacheInterstitial("Default");
        // ResumeGame runs before the counters are zeroed below, so a restart from the end window
        // records the finished score first.
        ResumeGame();

        startGame = false;
        gameEnded = false;

        PlayerGame.multiplier = 1;

        // Puts the catcher row back at its starting local position.
        contentOfCatchers.localPosition = new Vector3(-1.5f, 0, -0.1f);

        if (gameMode == GameMode.STANDARD) {
            blockSpawner.ResetVeriables();
        } else {
            musicSpawner.ResetVeriables();
        }

        // Resets the first nine catchers, so allCatchers must hold at least nine entries.
        for (int i = 0; i < 9; ++i) {
            allCatchers[i].GetComponent<Catcher>().ResetCatcher();
        }

        PlayerGame.blockCorectCountRed = 0;
        PlayerGame.blockCorectCountGreen = 0;
        PlayerGame.blockCorectCountBlue = 0;

        PlayerGame.blockFailedCountRed = 0;
        PlayerGame.blockFailedCountGreen = 0;
        PlayerGame.blockFailedCountBlue = 0;

        PlayerGame.score = 0;
        PlayerGame.tempScore = -1;

        PlayerGame.higestStreak = 0;
        PlayerGame.streak = 0;

        // Every object tagged Block in the scene is removed, whichever spawner made it.
        allBlocks = GameObject.FindGameObjectsWithTag("Block");

        foreach (GameObject block in allBlocks) {
            Destroy(block);
        }
    }

    public void GoToMainMenu() {
        Analytics.gua.sendEventHit("Slido game", "BackToMenu");
        MasterAudio.ResumePlaylist();
        MainMenu.currentWindow = mainMenuController.windowModeSelect;

        // While RateUsOn is 1 (its default), each return to the menu adds one to a stored counter
        // and the rate window opens on counts 3, 6, 9 and so on.
        if (PlayerPrefs.GetInt("RateUsOn", 1) == 1) {
            PlayerPrefs.SetInt("showMenuWindowCount", (PlayerPrefs.GetInt("showMenuWindowCount", 0)) + 1);

            if (PlayerPrefs.GetInt("showMenuWindowCount") % 3 == 0) {
                rateUs.GetComponent<RateUs>().SetActiveRateWindow(); 
            }
        }

        gameCamera.gameObject.SetActive(false);
        menuCamera.gameObject.SetActive(true);

        RestartGame();

        // RestartGame's ResumeGame already hides the open window and sets currentWindow to
        // windowGame; this branch is reached only when a running tween made ResumeGame skip that
        // work.
        if (currentWindow == windowPause) {
            HideWindow(windowPause, "left", 0.2f);
        } else if (currentWindow == windowEndGame) {
            HideWindow(windowEndGame, "up", 0.2f);
        }
    }

    void PlayGamesShowAchievementsUI() {
        Analytics.changeScreen("GooglePlayGames - Achievements");
        Social.ShowAchievementsUI();
    }

    public void PlayGamesShowLeaderboardUI() {
        Analytics.changeScreen("GooglePlayGames - Leaderboards");
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Eases with a sine curve, fast at the start and slow at the end: with time 0.2 and t 0.1, nt
    /// is 0.5 and sin(0.25π) is about 0.707, so the window is about 71% of the way there. t
    /// advances by tk2dUITime.deltaTime, not Time.deltaTime.
    /// </summary>
    IEnumerator coTweenTransformTo(Transform transform, float time, Vector3 toPos, Vector3 toScale, float toRotation) {
        Vector3 fromPos = transform.localPosition;
        Vector3 fromScale = transform.localScale;

        Vector3 euler = transform.localEulerAngles;
        float fromRotation = euler.z;

        isAnimated = true;

        float t = 0f;

        while (t < time) {
            float nt = Mathf.Clamp01(t / time);
            nt = Mathf.Sin(nt * Mathf.PI * 0.5f);

            transform.localPosition = Vector3.Lerp(fromPos, toPos, nt);
            transform.localScale = Vector3.Lerp(fromScale, toScale, nt);

            euler.z = Mathf.Lerp(fromRotation, toRotation, nt);
            transform.localEulerAngles = euler;

            yield return 0;
            t += tk2dUITime.deltaTime;
        }

        // Pause and end-game tweens leave timeScale at 0; only a move back to gameplay unfreezes
        // the game.
        if (currentWindow == windowGame) {
            Time.timeScale = 1f;
        }
        isAnimated = false;

        // The loop exits before nt reaches 1, so the final pose is set exactly here.
        euler.z = toRotation;
        transform.localPosition = toPos;
        transform.localScale = toScale;
        transform.localEulerAngles = euler;
    }

    /// <summary>
    /// Places the window offset in the given direction and tilted 10 degrees, then tweens it
    /// upright to (0, 0, -1) over 0.8 seconds by default. "right" starts at x 1.5; an unknown
    /// direction starts at the origin.
    /// </summary>
    void ShowWindow(GameObject window, string animDirection, float time = 0.8f) {
        Vector3 animLocation = new Vector3(0, 0, 0);

        switch (animDirection) {
            case "left":
                animLocation = new Vector3(-1.5f, 0, -1);
                break;
            case "right":
                animLocation = new Vector3(1.5f, 0, -1);
                break;
            case "up":
                animLocation = new Vector3(0, -3.84f, -1);
                break;
            case "down":
                animLocation = new Vector3(0, 3.84f, -1);
                break;
        }

        Transform t = window.transform;
        t.localPosition = animLocation;
        t.localScale = Vector3.one;
        t.localEulerAngles = new Vector3(0, 0, 10);

        StartCoroutine(coTweenTransformTo(t, time, new Vector3(0, 0, -1), Vector3.one, 0f));
    }

    /// <summary>
    /// Tweens from the current pose to an off-screen point and zero rotation; "left" ends at x 1.5,
    /// the side ShowWindow's "right" enters from, so the pause window leaves the way it came. An
    /// unknown direction tweens to (0, 0, 0), and "stay" keeps the centre.
    /// </summary>
    void HideWindow(GameObject window, string animDirection, float time = 0.8f) {
        Vector3 animLocation = new Vector3(0, 0, 0);

        Transform t = window.transform;

        switch (animDirection) {
            case "left":
                animLocation = new Vector3(1.5f, 0, -1);
                break;
            case "right":
                animLocation = new Vector3(-1.5f, 0, -1);
                break;
            case "up":
                animLocation = new Vector3(0, 3.84f, -1);
                break;
            case "down":
                animLocation = new Vector3(0, -3.84f, -1);
                break;
            case "stay":
                animLocation = new Vector3(0, 0, -1);
                break;
        }

        StartCoroutine(coTweenTransformTo(t, time, animLocation, Vector3.one, 0f));
    }

	/// <summary>
	/// The string argument only matches the ad event's handler signature and is not read.
	/// </summary>
	void ShowMask(string s){	
        maskChartboost.gameObject.SetActive(true);
	}
	
	void HideMask(string s){
        maskChartboost.gameObject.SetActive(false);
	}
}
