//
// INIT
//
// Initiation script
//

using UnityEngine;

/// <summary>
/// Runs in the startup scene: fixes the frame rate, keeps the screen awake, picks a tk2d asset
/// resolution tier from the screen size, enables immersive mode, activates Google Play Games, and
/// after a 2.831 s delay loads Help on the first run or MainMenu otherwise.
/// </summary>
public class Init : MonoBehaviour 
{
	public static bool initiation = false;

	// This is the resolution we want to work
	int x1devicesHeight = 512;
	int x1devicesWidth = 384;

	int x2devicesHeight = 1024;
	int x2devicesWidth = 768;

	// Use this for initialization
	void Awake () {
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		initiation = true;

		print(Screen.currentResolution.height + " x " + Screen.currentResolution.width);

		// Both dimensions must fit a tier: up to 384 wide and 512 high gives 1x, up to 768 by 1024
		// gives 2x, so a screen 1080 high and 720 wide, too tall for 2x, gets 4x.
		if (Screen.currentResolution.height <= x1devicesHeight && Screen.currentResolution.width <= x1devicesWidth)
			tk2dSystem.CurrentPlatform = "1x";

		else if (Screen.currentResolution.height <= x2devicesHeight && Screen.currentResolution.width <= x2devicesWidth)
			tk2dSystem.CurrentPlatform = "2x";

		else
			tk2dSystem.CurrentPlatform = "4x";
	
		//
		// ACTIVATE IMMERSIVE MODE
		//
		ImmersiveMode.AddCurrentActivity();
		
		Debug.Log (tk2dSystem.CurrentPlatform);

		//
		// LOAD NEXT LEVEL OR HELP
		//
		if (PlayerPrefs.GetInt("firstRun",1)==1)
		{
			// firstRun defaults to 1 when missing, so a fresh install sees Help and also gets
			// ImmersiveModeOn set to 1; both branches then store 0.
			Invoke ("LoadHelp", 2.831f);
			PlayerPrefs.SetInt("ImmersiveModeOn", 1);
			PlayerPrefs.SetInt("firstRun", 0);
		}
		else
		{
			Invoke ("LoadMenu", 2.831f);
			PlayerPrefs.SetInt("firstRun", 0);
		}
		GooglePlayGames.PlayGamesPlatform.Activate();
	}
	
	void LoadHelp () 
	{
		Application.LoadLevel ("Help");
	}

	void LoadMenu () 
	{
		Application.LoadLevel ("MainMenu");
	}
}
