/*
 * Applies the light or dark look to the gameplay background, score and multiplier text, pause
 * sprite, bottom bar and catcher backgrounds. The choice is kept in the static Theme.theme, which
 * PlayerGame reads for its 1x label, and in the Theme PlayerPrefs key; Start reapplies the saved
 * value, defaulting to dark.
 */
using UnityEngine;

public class Theme : MonoBehaviour {
	
	public  tk2dSlicedSprite settingsBtn;
	public  tk2dSlicedSprite profileBtn;
	public  tk2dSlicedSprite startGameBtn;
	public  tk2dSlicedSprite exitBtn;
	public  tk2dSprite titleSlido;
	public  tk2dSprite mainMenuBackground;
	
	public tk2dBaseSprite gamePlayBackground;
	public tk2dSpriteCollectionData gameBGDarkCollection;  
	public tk2dSpriteCollectionData gameBGLightCollection;
	
	public tk2dUIToggleButton lightTheme;
	public tk2dUIToggleButton darkTheme;
	
	public tk2dTextMesh CurrentScoreTextMesh;
	public tk2dTextMesh multiplayerText;
	
	public tk2dSprite onScreenPauseSprite;
	public tk2dSprite SemiTransparentBottomBar;
	public tk2dSprite[] CatcherBackground;
	
	public static int theme = 0;
	
	void Start () {
		
		
		print(PlayerPrefs.GetInt("Theme"));
		// Saved values other than 0 and 1 apply no theme, leaving Theme.theme at its current
		// value.
		switch(PlayerPrefs.GetInt("Theme",1))
		{
			case 0:
				SetLightTheme();
				lightTheme.IsOn = true;
				SetLightTheme();
			break;
			case 1:
				SetDarkTheme();
				darkTheme.IsOn = true;
				SetDarkTheme();
			break;
		}
	}
	
	/// <summary>
	/// Applies the light theme only if its toggle reads on; CheckDarkTheme does the same for the
	/// dark theme.
	/// </summary>
	void CheckLightTheme(){
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		if(lightTheme.IsOn){
			SetLightTheme();
		}
		
	}
	
	void CheckDarkTheme(){
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		if(darkTheme.IsOn){
			SetDarkTheme();
		}
	}
	
	
	void SetLightTheme(){
		Theme.theme = 0;
		
		PlayerPrefs.SetInt("Theme",0);
		
		print(PlayerPrefs.GetInt("Theme"));
		
		gamePlayBackground.SetSprite(gameBGLightCollection,0);
		CurrentScoreTextMesh.color = _g.ConvertColorForUnity(47,56,55,255);
		// Sets the 1x label whatever the current multiplier is.
		multiplayerText.text = "^C2F3837FF1x";
		SemiTransparentBottomBar.color = _g.ConvertColorForUnity(47,56,55,255);
		onScreenPauseSprite.color = _g.ConvertColorForUnity(47,56,55,255);

		// Only the alpha changes, 100 here against 190 in the dark theme, so each sprite keeps its
		// own color.
		for(int i =0 ; i< CatcherBackground.Length ;i++){
			CatcherBackground[i].color = _g.SetAlphaForUnity(CatcherBackground[i].color,100);
		}



		
	}
	
	void SetDarkTheme(){
		Theme.theme = 1;
		
		PlayerPrefs.SetInt("Theme",1);
		
		print(PlayerPrefs.GetInt("Theme",0));
		gamePlayBackground.SetSprite(gameBGDarkCollection,0);
		CurrentScoreTextMesh.color = _g.ConvertColorForUnity(242,242,242,255);
		multiplayerText.text = "1x";
		SemiTransparentBottomBar.color = _g.ConvertColorForUnity(242,242,242,255);
		onScreenPauseSprite.color = _g.ConvertColorForUnity(242,242,242,255);

		for(int i =0 ; i< CatcherBackground.Length ;i++){
			CatcherBackground[i].color = _g.SetAlphaForUnity(CatcherBackground[i].color,190);
		}
	}
}
