/*
 * Loads the music, vibration, immersive-mode and catcher-background settings from PlayerPrefs at
 * start and applies them to _GameManager flags, the audio listener, the colliders and the
 * checkboxes. Each checkbox click then changes and saves its setting, with handlers attached only
 * while the component is enabled. Missing keys default to on, except the catcher background, which
 * defaults to off.
 */
using UnityEngine;


public  class Settings : MonoBehaviour {
	
	// Functionality
	public tk2dUIItem checkboxMusic;
	public tk2dUIItem checkboxVibration;
	public tk2dUIItem checkboxImmersiveMode;
	public tk2dUIItem checkboxCatcherBackground;
	
	public tk2dUIToggleControl checkboxMusicControl;
	public tk2dUIToggleControl checkboxVibrationControl;
	public tk2dUIToggleControl checkboxImmersiveModeControl;
	public tk2dUIToggleControl checkboxCatcherBackgroundControl;
	
	// Design
	public Transform[] Catchers;
	public Transform[] BackGroundCatcher;

	void Start(){
		
		// Settings Music
		if(PlayerPrefs.GetInt("MusicOn",1) == 0){
			print ("Music Off");
			_GameManager.music = false;
			// AudioListener.volume is global, so 0 mutes all game audio, not only music.
			AudioListener.volume = 0;
			checkboxMusicControl.IsOn = false;	
		}else{
			print ("Music On");
			_GameManager.music = true;	
			AudioListener.volume = 1;
			checkboxMusicControl.IsOn = true;	
		}
		// Settings Vibration
		if(PlayerPrefs.GetInt("VibrationOn",1) == 0){
			print ("Vibration Off");
			_GameManager.vibration = false;
			checkboxVibrationControl.IsOn = false;	
		}else{
			print ("Vibration On");
			_GameManager.vibration = true;	
			checkboxVibrationControl.IsOn = true;	
		}
		// Settings Immersive Mode
		if(PlayerPrefs.GetInt("ImmersiveModeOn",1) == 0){
			_GameManager.immersiveMode = false;
			checkboxImmersiveModeControl.IsOn = false;	
		}else{
			_GameManager.immersiveMode = true;	
			checkboxImmersiveModeControl.IsOn = true;	
		}
		
		// Catcher background
		if(PlayerPrefs.GetInt("CatcherBackground",0) == 0){
			print ("CatcherBackground Off");
		    for(int i= 0; i < 9; i++){
			   BackGroundCatcher[i].collider.enabled =false;
			   Catchers[i].collider.enabled=true;
			}
			checkboxCatcherBackgroundControl.IsOn = false;
		}else{
			print ("CatcherBackground On");
			for(int i= 0; i < 9; i++){
				Catchers[i].collider.enabled=false;
				BackGroundCatcher[i].collider.enabled =true;	 
			}
			checkboxCatcherBackgroundControl.IsOn = true;	
		}
	}
	
	/// <summary>
	/// Switches colliders as Start does but writes no PlayerPrefs, so the choice lasts only until
	/// the next load.
	/// </summary>
	public void  SetBackGroundCatchers (bool enable) {
		if(enable ==false){
			print ("CatcherBackground Off");
		    for(int i= 0; i < 9; i++){
			   BackGroundCatcher[i].collider.enabled =false;
			   Catchers[i].collider.enabled=true;
			}
		}else{
			print ("CatcherBackground On");
			for(int i= 0; i < 9; i++){
				Catchers[i].collider.enabled=false;
				BackGroundCatcher[i].collider.enabled =true;	 
			}
		}
    }
	
	//On Enable
	void OnEnable(){
		checkboxMusic.OnClick += ChangeStateOfMusic;
		checkboxVibration.OnClick += ChangeStateOfVibration;
		checkboxImmersiveMode.OnClick += ChangeStateOfImmersiveMode;
		checkboxCatcherBackground.OnClick +=ChangeStateOfCatcher;
	}

	//Disable
	void OnDisable(){
		checkboxMusic.OnClick -= ChangeStateOfMusic;
		checkboxVibration.OnClick -= ChangeStateOfVibration;
		checkboxImmersiveMode.OnClick -= ChangeStateOfImmersiveMode;
		checkboxCatcherBackground.OnClick -=ChangeStateOfCatcher;
	}

	//ChangeStateOfMusic
	private void ChangeStateOfMusic(){
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		// Toggles from _GameManager.music rather than from the checkbox, so the flag, the saved
		// key and the volume change together.
		if(_GameManager.music == false){
			print ("Music On (OnClick)");
			_GameManager.music = true;	
			PlayerPrefs.SetInt("MusicOn",1);
			AudioListener.volume = 1;
		}else{
			print ("Music Off (OnClick)");
			_GameManager.music = false;	
			PlayerPrefs.SetInt("MusicOn",0);
			AudioListener.volume = 0;

		}
	}
	
	//ChangeStateOfVibration
	private void ChangeStateOfVibration(){
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		if(_GameManager.vibration == false){
			print ("Vibration On (OnClick)");
			_GameManager.vibration = true;	
			PlayerPrefs.SetInt("VibrationOn",1);
		}else{
			print ("Vibration Off (OnClick)");
			_GameManager.vibration = false;	
			PlayerPrefs.SetInt("VibrationOn",0);

		}
	}
	
	//ChangeStateOfImmersiveMode
	private void ChangeStateOfImmersiveMode(){
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		// Besides saving, this applies or removes immersive mode right away through ImmersiveMode.
		if(_GameManager.immersiveMode == false){
			_GameManager.immersiveMode = true;	
			PlayerPrefs.SetInt("ImmersiveModeOn",1);
			ImmersiveMode.AddCurrentActivity();
		}else{
			_GameManager.immersiveMode = false;
			PlayerPrefs.SetInt("ImmersiveModeOn",0);	
			ImmersiveMode.Clear();	
		}
	}
	//ChangeStateOfCatcher
	private void ChangeStateOfCatcher(){

		// This handler branches on the checkbox instead of a flag: when IsOn reads false, the
		// background catchers take the collisions and 1 is saved; otherwise the plain catchers do
		// and 0 is saved.
		if(checkboxCatcherBackgroundControl.IsOn == false){
			print ("CatcherBackground On (OnClick)");
		    for(int i= 0; i < 9; i++){				
		 	    Catchers[i].collider.enabled=false;
				BackGroundCatcher[i].collider.enabled =true;	 
				PlayerPrefs.SetInt("CatcherBackground",1);
			}
		}else{
			print ("CatcherBackground Off (OnClick)");
			for(int i= 0; i < 9; i++){
				 BackGroundCatcher[i].collider.enabled =false;
			     Catchers[i].collider.enabled=true;
				PlayerPrefs.SetInt("CatcherBackground",0);
			}
		}
	}
}
