// The three scenes the scripts expect (Loader, Help, MainMenu), built in code as the engine would
// load them from their scene files: every object, component, field value and reference that the
// scripts use, and the messages that the scene sets on buttons and toggles. Objects are named after
// the fields the scripts hold them in. The screen is 1.5 wide and 2 high; the game camera looks at
// a playing field centred at x = 100.
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The store product id of the pro upgrade; the MainMenu builder hands it to the IAP manager as
	/// its only Android SKU and its only iOS product id.
	/// </summary>
	public const string ProProductId = "com.pellelix.slido_pro";

	/// <summary>
	/// Maps each scene name to the method that builds it, so EngineLoop.LoadLevel can find the
	/// builder by name; Player's constructor calls this before it loads Loader, and a name left out
	/// here has no builder to run.
	/// </summary>
	public static void Register()
	{
		EngineLoop.scenes["Loader"] = Loader;
		EngineLoop.scenes["Help"] = Help;
		EngineLoop.scenes["MainMenu"] = MainMenu;
	}

	static void Loader()
	{
		Obj("Init", null).AddComponent<Init>();
	}

	/// <summary>
	/// Builds the how-to-play scene. Only window1 starts inside Player.InView's half-width of 0.75;
	/// windows 2 and 3 both wait one screen width to the right, at x 1.5.
	/// </summary>
	static void Help()
	{
		Obj("ForceSetupFromLoader", null).AddComponent<ForceSetupFromLoader>();
		HowToPlay help = Obj("HowToPlay", null).AddComponent<HowToPlay>();
		help.gestureRocognition = Obj("gestureRocognition", null).AddComponent<MiniGestureRecognizer>();
		GameObject camera = Obj("howToPlayCamera", null);
		help.howToPlayCamera = camera.AddComponent<tk2dCamera>();
		help.window1 = Obj("window1", camera, 0f, 0f, 10f);
		help.window2 = Obj("window2", camera, 1.5f, 0f, 10f);
		help.window3 = Obj("window3", camera, 1.5f, 0f, 10f);
		help.goToWindow2Btn = Button("goToWindow2Btn", help.window1);
		help.backToWindow1Btn = Button("backToWindow1Btn", help.window2);
		help.goToWindow3Btn = Button("goToWindow3Btn", help.window2);
		help.textTheme = Text("textTheme", help.window2, "");
		// The group is made before its toggles because Toggle needs it; its toggles array can only
		// be filled once both toggles exist.
		help.themeSelector = Obj("themeSelector", help.window2).AddComponent<tk2dUIToggleButtonGroup>();
		help.lightTheme = Toggle("lightTheme", help.themeSelector, help.gameObject, "CheckLightTheme");
		help.darkTheme = Toggle("darkTheme", help.themeSelector, help.gameObject, "CheckDarkTheme");
		help.themeSelector.toggles = new tk2dUIToggleButton[] { help.lightTheme, help.darkTheme };
		// Dark is the theme the scene starts with switched on.
		help.darkTheme.IsOn = true;
		help.backToWindow2Btn = Button("backToWindow2Btn", help.window3);
		help.googlePlayGamesSigninBtn = Button("googlePlayGamesSigninBtn", help.window3);
		help.loadMenuBtn = Button("loadMenuBtn", help.window3);
	}

	/// <summary>
	/// Builds the menu and game scene: manager objects at the root, the menu camera with its
	/// windows, then the game camera with its windows and the playing field, wired as the scripts
	/// expect.
	/// </summary>
	static void MainMenu()
	{
		Obj("ForceSetupFromLoader", null).AddComponent<ForceSetupFromLoader>();
		// The managers sit on objects that stay active; the game manager updates before the menu.
		_GameManager manager = Obj("GameManager", null).AddComponent<_GameManager>();
		// Each manager sits on a root object of its own, named after the field that holds it.
		MainMenu menu = Obj("MainMenu", null).AddComponent<MainMenu>();
		PlayerGame player = Obj("player", null).AddComponent<PlayerGame>();
		Settings settings = Obj("Settings", null).AddComponent<Settings>();
		Theme theme = Obj("Theme", null).AddComponent<Theme>();
		IAPManager iap = Obj("IAPManager", null).AddComponent<IAPManager>();
		GraphicsSettings graphics = Obj("GraphicsSettings", null).AddComponent<GraphicsSettings>();
		menu.gestureRocognition = Obj("gestureRocognition", null).AddComponent<MiniGestureRecognizer>();
		Obj("ScreenShot", null).AddComponent<ScreenShot>();
		Obj("TakeScreenshot", null).AddComponent<TakeScreenshot>();
		// Cross references between the managers: each pair is set in both directions where the
		// scripts read it both ways.
		manager.mainMenuController = menu;
		manager.settingsScript = settings;
		manager.player = player.transform;
		menu.gameManager = manager;
		menu.iapManager = iap;
		iap.mainMenu = menu;
		iap.androidSkus = new string[] { ProProductId };
		iap.iosProductIds = new string[] { ProProductId };

		// The menu's windows: the ones that slide wait beside the screen, the others are hidden.
		GameObject menuCamera = Obj("menuCamera", null);
		// The manager and the menu share one camera component.
		manager.menuCamera = menu.menuCamera = menuCamera.AddComponent<tk2dCamera>();
		GameObject main = menu.windowMainMenu = Obj("windowMainMenu", menuCamera, 0f, 0f, 10f);
		theme.mainMenuBackground = Obj("mainMenuBackground", main).AddComponent<tk2dSprite>();
		theme.titleSlido = Obj("titleSlido", main).AddComponent<tk2dSprite>();
		menu.startGameBtn = Button("startGameBtn", main);
		menu.settingsBtn = Button("settingsBtn", main);
		menu.profileBtn = Button("profileBtn", main);
		menu.exitBtn = Button("exitBtn", main);
		menu.slidoProBtn = Button("slidoProBtn", main);
		menu.credits2Btn = Button("credits2Btn", main);
		// These lookups succeed because Button puts a tk2dSlicedSprite on every button object
		// before its tk2dUIItem.
		theme.startGameBtn = menu.startGameBtn.GetComponent<tk2dSlicedSprite>();
		theme.settingsBtn = menu.settingsBtn.GetComponent<tk2dSlicedSprite>();
		theme.profileBtn = menu.profileBtn.GetComponent<tk2dSlicedSprite>();
		theme.exitBtn = menu.exitBtn.GetComponent<tk2dSlicedSprite>();

		// The settings window waits one screen width to the right; the credits and pro windows
		// wait at the same x.
		GameObject window = menu.windowSettings = Obj("windowSettings", menuCamera, 1.5f, 0f, 10f);
		// The assignment inside the argument keeps the button's tk2dUIItem in one field, while
		// Checkbox adds the toggle control that goes in the other; the same pattern repeats for
		// each checkbox.
		settings.checkboxMusicControl = Checkbox(settings.checkboxMusic = Button("checkboxMusic", window));
		settings.checkboxVibrationControl = Checkbox(settings.checkboxVibration = Button("checkboxVibration", window));
		settings.checkboxImmersiveModeControl = Checkbox(settings.checkboxImmersiveMode = Button("checkboxImmersiveMode", window));
		settings.checkboxCatcherBackgroundControl = Checkbox(settings.checkboxCatcherBackground = Button("checkboxCatcherBackground", window));
		tk2dUIToggleButtonGroup group = Obj("themeToggles", window).AddComponent<tk2dUIToggleButtonGroup>();
		theme.lightTheme = Toggle("lightTheme", group, theme.gameObject, "CheckLightTheme");
		theme.darkTheme = Toggle("darkTheme", group, theme.gameObject, "CheckDarkTheme");
		group.toggles = new tk2dUIToggleButton[] { theme.lightTheme, theme.darkTheme };
		// The group variable is reused for the second set of toggles.
		group = Obj("graphicsToggles", window).AddComponent<tk2dUIToggleButtonGroup>();
		// All three quality toggles send the same message to the graphics object.
		graphics.low = Toggle("low", group, graphics.gameObject, "SetGraphicsQuality");
		graphics.medium = Toggle("medium", group, graphics.gameObject, "SetGraphicsQuality");
		graphics.high = Toggle("high", group, graphics.gameObject, "SetGraphicsQuality");
		group.toggles = new tk2dUIToggleButton[] { graphics.low, graphics.medium, graphics.high };
		// High quality is the one switched on at load.
		graphics.high.IsOn = true;
		menu.creditsBtn = Button("creditsBtn", window);
		menu.backToMainMenuFromSettingsBtn = Button("backToMainMenuFromSettingsBtn", window);

		// The profile window waits one screen height below, at y -3.84; it is out of view because
		// InView needs |y| below 1.
		window = menu.windowProfile = Obj("windowProfile", menuCamera, 0f, -3.84f, 10f);
		GameObject content = Obj("profilContent", window);
		menu.profilContent = content.transform;
		menu.accuracyRedText = Text("accuracyRedText", content, "0%");
		menu.accuracyGreenText = Text("accuracyGreenText", content, "0%");
		menu.accuracyBlueText = Text("accuracyBlueText", content, "0%");
		menu.accuracyOveralText = Text("accuracyOveralText", content, "0%");
		menu.highestScoreText = Text("highestScoreText", content, "0");
		menu.highestStreakText = Text("highestStreakText", content, "0");
		menu.timeSpentText = Text("timeSpentText", content, "00:00:00");
		Highscores highscores = Obj("highscores", content).AddComponent<Highscores>();
		highscores.scoresText = new tk2dTextMesh[10];
		highscores.playerNamesText = new tk2dTextMesh[10];
		// Rows are named from 1 but stored from 0, so playerNamesText1 is at index 0 and
		// scoresText10 at index 9.
		for (int i = 0; i < 10; i++)
		{
			highscores.playerNamesText[i] = Text("playerNamesText" + (i + 1), highscores.gameObject, "");
			highscores.scoresText[i] = Text("scoresText" + (i + 1), highscores.gameObject, "");
		}
		// The manager and the menu hold the same highscores transform.
		manager.highscores = menu.highscoresTransform = highscores.transform;
		menu.backToMainMenuFromProfileBtn = Button("backToMainMenuFromProfileBtn", window);

		// The exit window waits to the left, at x -1.5.
		window = menu.windowExit = Obj("windowExit", menuCamera, -1.5f, 0f, 10f);
		// The quit button is kept in no field; its tap only sends "Quit" to the menu object.
		Message(Button("quitBtn", window), menu.gameObject, "Quit");
		menu.backToMainMenuFromExitBtn = Button("backToMainMenuFromExitBtn", window);

		window = menu.windowCredits = Obj("windowCredits", menuCamera, 1.5f, 0f, 10f);
		menu.PlayGamesSignInAndOffBtn = Button("PlayGamesSignInAndOffBtn", window);
		menu.PlayGamesSignInAndOffSprite = menu.PlayGamesSignInAndOffBtn.GetComponent<tk2dSlicedSprite>();
		// The credits window's sign-in button starts with the sign-in sprite.
		menu.PlayGamesSignInAndOffSprite.SetSprite("SignInBtn");
		menu.PlayGamesShowAchievementsUIBtn = Button("PlayGamesShowAchievementsUIBtn", window);
		menu.PlayGamesShowLeaderboardsUIBtn = Button("PlayGamesShowLeaderboardsUIBtn", window);
		menu.backToSettingsFromCreditsBtn = Button("backToSettingsFromCreditsBtn", window);

		window = menu.windowCredits2 = Obj("windowCredits2", menuCamera, 0f, 0f, 10f);
		// Windows that do not slide sit at the screen's centre but inactive, so InView rejects
		// them and everything under them until they are activated.
		window.SetActive(false);
		menu.backToMainMenuFromCredits2Btn = Button("backToMainMenuFromCredits2Btn", window);

		window = menu.windowSlidoPro = Obj("windowSlidoPro", menuCamera, 1.5f, 0f, 10f);
		menu.slidoProUpgradeIAP = Button("slidoProUpgradeIAP", window);
		menu.slidoProRestoreIAP = Button("slidoProRestoreIAP", window);
		menu.backToMainMenuFromSlidoProBtn = Button("backToMainMenuFromSlidoProBtn", window);

		window = menu.windowModeSelect = Obj("windowModeSelect", menuCamera, 0f, 0f, 10f);
		window.SetActive(false);
		menu.startGameStandardModeBtn = Button("startGameStandardModeBtn", window);
		menu.startGameMelodyModeBtn = Button("startGameMelodyModeBtn", window);
		menu.difficultyDownBtn = Button("difficultyDownBtn", window);
		// The difficulty label starts at NORMAL.
		menu.difficultyLevelText = Text("difficultyLevelText", window, "NORMAL");
		menu.difficultyUpBtn = Button("difficultyUpBtn", window);
		menu.backToMainMenuFromModeSelectBtn = Button("backToMainMenuFromModeSelectBtn", window);

		// The rate-us pop-up sits at z 5, nearer the camera than the windows at z 10. Its RateUs
		// script lives on the window itself, so RateUsWindow points at its own object.
		window = Obj("RateUsWindow", menuCamera, 0f, 0f, 5f);
		window.SetActive(false);
		RateUs rateUs = window.AddComponent<RateUs>();
		rateUs.RateUsWindow = window;
		rateUs.mainMenuController = menu;
		menu.rateUsController = rateUs;
		manager.rateUs = window.transform;
		rateUs.targetedStore = Text("targetedStore", window, "GOOGLE PLAY");
		// The rate button sends goToStorePageGoogle to the window object, which is where RateUs
		// is.
		Message(Button("rateBtn", window), window, "goToStorePageGoogle");
		rateUs.checkboxDisablePopUpControl = Checkbox(rateUs.checkboxDisablePopUp = Button("checkboxDisablePopUp", window));
		rateUs.dismissBtn = Button("dismissBtn", window);

		// The game's windows and the playing field.
		GameObject gameCamera = Obj("gameCamera", null, 100f, 0f, 0f);
		// The whole game side starts inactive at x 100, so nothing under it passes InView until
		// the game camera is activated.
		gameCamera.SetActive(false);
		manager.gameCamera = menu.gameCamera = gameCamera.AddComponent<tk2dCamera>();
		theme.gamePlayBackground = Obj("gamePlayBackground", gameCamera).AddComponent<tk2dSprite>();
		// The two sprite collections are bare data objects that carry only a name.
		theme.gameBGDarkCollection = new tk2dSpriteCollectionData { name = "gameBGDark" };
		theme.gameBGLightCollection = new tk2dSpriteCollectionData { name = "gameBGLight" };

		// The game windows sit at z -1. Pause waits one screen width to the right and end-game one
		// screen height above.
		window = manager.windowGame = Obj("windowGame", gameCamera, 0f, 0f, -1f);
		// The theme and the player share these text meshes through chained assignment.
		theme.CurrentScoreTextMesh = player.scoreText = Text("scoreText", window, "0");
		theme.multiplayerText = player.multiplayerText = Text("multiplayerText", window, "1x");
		// The pause button is not built with Button: it gets a plain tk2dSprite, which the theme
		// keeps, and no sliced sprite.
		manager.onScreenPauseBtn = Obj("onScreenPauseBtn", window).AddComponent<tk2dUIItem>();
		theme.onScreenPauseSprite = manager.onScreenPauseBtn.gameObject.AddComponent<tk2dSprite>();
		theme.SemiTransparentBottomBar = Obj("SemiTransparentBottomBar", window).AddComponent<tk2dSprite>();

		window = manager.windowPause = Obj("windowPause", gameCamera, 1.5f, 0f, -1f);
		manager.resumeBtn = Button("resumeBtn", window);
		manager.restartBtn = Button("restartBtn", window);
		manager.backToMainToMenuBtn = Button("backToMainToMenuBtn", window);

		window = manager.windowEndGame = Obj("windowEndGame", gameCamera, 0f, 3.84f, -1f);
		player.endScoreText = Text("endScoreText", window, "0");
		player.endAccuracyText = Text("endAccuracyText", window, "0");
		player.endHigestStreakText = Text("endHigestStreakText", window, "0");
		player.endPlayerNameEmptyInputText = Text("endPlayerNameEmptyInputText", window, "");
		// The name field sends SetPlayerName to the player object; its label is a text mesh on a
		// child object. Player's type command finds this field when it is in view.
		player.endPlayerNameInputText = Obj("endPlayerNameInputText", window).AddComponent<tk2dUITextInput>();
		player.endPlayerNameInputText.messageTarget = player.gameObject;
		player.endPlayerNameInputText.messageName = "SetPlayerName";
		player.endPlayerNameInputText.inputLabel = player.endPlayerNameInputTextMesh = Text("endPlayerNameInputTextMesh", player.endPlayerNameInputText.gameObject, "");
		manager.restartBtn2 = Button("restartBtn2", window);
		manager.backToMainToMenuBtn2 = Button("backToMainToMenuBtn2", window);
		manager.achievementsBtn = Button("achievementsBtn", window);
		manager.leaderboardsBtn = Button("leaderboardsBtn", window);
		manager.PGSsprite = Obj("PGSsprite", window).AddComponent<tk2dSprite>();
		// Both masks start hidden. One sits at z -0.5 and the other at z -2.
		manager.mask = Obj("mask", gameCamera, 0f, 0f, -0.5f).transform;
		manager.mask.gameObject.SetActive(false);
		manager.maskChartboost = Obj("maskChartboost", gameCamera, 0f, 0f, -2f).transform;
		manager.maskChartboost.gameObject.SetActive(false);

		// The particle prefabs are made in the order red, green, blue, so index i matches the
		// colour index i % 3 that each catcher gets below.
		Transform[] particles = new Transform[3];
		string[] colours = { "red", "green", "blue" };
		for (int i = 0; i < 3; i++)
		{
			GameObject particle = new GameObject(colours[i] + "Particles");
			particle.AddComponent<ParticleSystem>();
			particle.AddComponent<SelfDestroyParticle>();
			EngineLoop.MakePrefab(particle);
			particles[i] = particle.transform;
		}
		// BlockPrefab hands back the tail sprite through tail, and the same variable is reused for
		// each of the three prefabs.
		tk2dSprite tail;
		Block block = BlockPrefab("block", out tail).AddComponent<Block>();
		block.tail = tail;
		Block powerUp = BlockPrefab("powerUpBlock", out tail).AddComponent<Block>();
		powerUp.tail = tail;
		MusicBlock musicBlock = BlockPrefab("musicBlock", out tail).AddComponent<MusicBlock>();
		musicBlock.tail = tail;
		// All three block kinds share the same three colour sprite names.
		block.redBlockName = powerUp.redBlockName = musicBlock.redBlockName = "redBlock";
		block.greenBlockName = powerUp.greenBlockName = musicBlock.greenBlockName = "greenBlock";
		block.blueBlockName = powerUp.blueBlockName = musicBlock.blueBlockName = "blueBlock";

		// Both spawners sit at y 1.1, just above the top edge of the screen at y 1, and start
		// disabled.
		manager.blockSpawner = Obj("blockSpawner", gameCamera, 0f, 1.1f).AddComponent<BlockSpawner>();
		manager.blockSpawner.enabled = false;
		manager.blockSpawner.blockPrefab = block.transform;
		manager.blockSpawner.powerUpPrefab = powerUp.transform;
		manager.musicSpawner = Obj("musicSpawner", gameCamera, 0f, 1.1f).AddComponent<MusicSpawner>();
		manager.musicSpawner.enabled = false;
		manager.musicSpawner.musicBlock = musicBlock.gameObject;
		manager.musicSpawner.setOfSound = "piano_";
		manager.musicSpawner.musicReader = manager.musicSpawner.gameObject.AddComponent<MusicReader>();
		// Reads Melody.json from the program's own folder while the scene is built; a missing file
		// throws FileNotFoundException there. IncludeFields makes System.Text.Json fill public
		// fields, which it otherwise skips.
		manager.musicSpawner.musicReader.music = JsonSerializer.Deserialize<SpawnNote[]>(
			File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Melody.json")), new JsonSerializerOptions { IncludeFields = true });

		// Nine catchers in the row that the player drags, three of them on the screen at a time.
		GameObject scrollArea = Obj("scrollArea", gameCamera, 0f, -0.75f);
		// Catcher i sits at local x 0.5i - 0.5, so its offset from the camera is row x + 0.5i -
		// 0.5. At the starting x of -1.5, catchers 3, 4 and 5 fall within the screen width, at
		// -0.5, 0 and 0.5. Player's drag clamps the row between -3 and 0, which shows catchers 6
		// to 8 or 0 to 2.
		GameObject row = Obj("contentOfCatchers", scrollArea, -1.5f, 0f, -0.1f);
		manager.contentOfCatchers = row.transform;
		// The manager and the settings hold one shared array of catcher transforms.
		manager.allCatchers = settings.Catchers = new Transform[9];
		settings.BackGroundCatcher = new Transform[9];
		theme.CatcherBackground = new tk2dSprite[9];
		string[] sprites = { "catcherRed", "catcherGreen", "catcherBlue" };
		for (int i = 0; i < 9; i++)
		{
			// Each background box is 0.5 wide and sits above its catcher, whose box is 0.46 wide.
			BackGroundCatcher background = Trigger("backGroundCatcher" + i, row, 0.5f * i - 0.5f, 0.24f, 0.5f, 0.1f).AddComponent<BackGroundCatcher>();
			Catcher catcher = Trigger("catcher" + i, row, 0.5f * i - 0.5f, -0.36f, 0.46f, 0.1f).AddComponent<Catcher>();
			// Colours repeat as 0, 1, 2 across the nine, and the sprite picked matches the colour.
			catcher.colorOfCatcher = background.colorOfCatcher = i % 3;
			catcher.GetComponent<tk2dSprite>().SetSprite(sprites[i % 3]);
			catcher.backGroundCatcher = background.transform;
			// Starts as an empty array, not null.
			catcher.catchersInThisColor = new Transform[0];
			catcher.BlockParticles = particles;
			// The shield and score effects are child objects that start inactive, each with an
			// Animation.
			catcher.shieldAnimation = Obj("shieldAnimation", catcher.gameObject).transform;
			catcher.shieldAnimation.gameObject.AddComponent<Animation>();
			catcher.shieldAnimation.gameObject.SetActive(false);
			catcher.scoreAnimation = Obj("scoreAnimation", catcher.gameObject).transform;
			catcher.scoreAnimation.gameObject.AddComponent<Animation>();
			catcher.scoreAnimation.gameObject.SetActive(false);
			background.myCatcher = catcher;
			settings.Catchers[i] = catcher.transform;
			settings.BackGroundCatcher[i] = background.transform;
			theme.CatcherBackground[i] = background.GetComponent<tk2dSprite>();
		}
		// A trigger 4 wide sits below the catchers at y -1.3, spanning far beyond the screen's
		// width of 1.5.
		Trigger("emptyCatcher", gameCamera, 0f, -1.3f, 4f, 0.1f).AddComponent<EmptyCatcher>();
		foreach (bool left in new bool[] { true, false })
		{
			// The walls sit at x ±0.8, just outside the screen's half-width of 0.75, and reach 2.6
			// high. Each is told its side and is given all three block prefabs.
			BlockVerticalTransfer wall = Trigger(left ? "leftWall" : "rightWall", gameCamera, left ? -0.8f : 0.8f, 0.1f, 0.1f, 2.6f).AddComponent<BlockVerticalTransfer>();
			wall.leftWall = left;
			wall.blockPrefab = block.transform;
			wall.powerUpBlockPrefab = powerUp.transform;
			wall.musicBlockPrefab = musicBlock.transform;
		}
	}

	/// <summary>
	/// A null parent leaves the object at the root. The position is set after parenting, so x, y
	/// and z are always relative to the parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The sliced sprite is added before the UI item, and the theme's and credits window's
	/// GetComponent lookups rely on its being there.
	/// </summary>
	static tk2dUIItem Button(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<tk2dSlicedSprite>();
		return go.AddComponent<tk2dUIItem>();
	}

	static tk2dUIToggleControl Checkbox(tk2dUIItem item)
	{
		return item.gameObject.AddComponent<tk2dUIToggleControl>();
	}

	/// <summary>
	/// A toggle is a Button under the group's object. It also gets a tk2dUIToggleButton that knows
	/// its group and the message it sends; the caller still has to fill group.toggles.
	/// </summary>
	static tk2dUIToggleButton Toggle(string name, tk2dUIToggleButtonGroup group, GameObject target, string method)
	{
		tk2dUIToggleButton toggle = Button(name, group.gameObject).gameObject.AddComponent<tk2dUIToggleButton>();
		toggle.group = group;
		toggle.messageTarget = target;
		toggle.messageName = method;
		return toggle;
	}

	static void Message(tk2dUIItem item, GameObject target, string method)
	{
		item.messageTarget = target;
		item.messageName = method;
	}

	static tk2dTextMesh Text(string name, GameObject parent, string text)
	{
		tk2dTextMesh mesh = Obj(name, parent).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>
	/// Gives the object a sprite and a trigger box of the given width and height, one unit deep.
	/// </summary>
	static GameObject Trigger(string name, GameObject parent, float x, float y, float width, float height)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<tk2dSprite>();
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(width, height, 1f);
		return go;
	}

	/// <summary>A falling block: tagged, with its sprite, a narrow box, a rigidbody and a tail sprite.</summary>
	static GameObject BlockPrefab(string name, out tk2dSprite tail)
	{
		// The Block tag is what Player's InView and Show test to treat an object as a falling
		// block.
		GameObject go = new GameObject(name);
		go.tag = "Block";
		go.AddComponent<tk2dSprite>();
		go.AddComponent<tk2dSpriteAnimator>();
		// Show reads renderer.enabled on blocks, so each block prefab needs this Renderer.
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(0.02f, 0.1f, 1f);
		go.AddComponent<Rigidbody>();
		// The tail sits 0.1 above the block's centre, as a child of the block.
		tail = Obj("tail", go, 0f, 0.1f).AddComponent<tk2dSprite>();
		EngineLoop.MakePrefab(go);
		return go;
	}
}
