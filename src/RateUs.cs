/*
 * Drives a rate-the-app popup: showing it, dismissing it, keeping the checkbox choice in the
 * RateUsOn PlayerPrefs key, and opening store pages. Click handlers are attached in OnEnable and
 * removed in OnDisable, so they fire only while this component is enabled and are not added twice
 * when it is enabled again.
 */
using UnityEngine;


public  class RateUs : MonoBehaviour {
	
	public MainMenu mainMenuController;
	
	public tk2dUIToggleControl checkboxDisablePopUpControl;
	public tk2dUIItem checkboxDisablePopUp;
	public tk2dTextMesh targetedStore;
	public tk2dUIItem dismissBtn;
	
	public GameObject RateUsWindow;
	
	//On Enable
	void OnEnable(){
		checkboxDisablePopUp.OnClick += ChangeStatePopUp;
		dismissBtn.OnClick += DismissPopUp;
	}

	//Disable
	void OnDisable(){
		checkboxDisablePopUp.OnClick -= ChangeStatePopUp;
		dismissBtn.OnClick -= DismissPopUp;
	}


	//----------------------------------------------------

	public void DismissPopUp(){
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		RateUsWindow.gameObject.SetActive(false);
		if(checkboxDisablePopUpControl.IsOn == true){
			Analytics.gua.sendEventHit("RateScreen", "Screen dissmised - never show again", null ); 	
		}else{
			Analytics.gua.sendEventHit("RateScreen", "Screen dissmised - continue displaying", null ); 	
		}
		// Hands the main menu's current window back to mode select, undoing what
		// SetActiveRateWindow set.
		MainMenu.currentWindow = mainMenuController.windowModeSelect;
	}
	
	private void goToStorePageApple(){
		// Each store method sets RateUsOn to 0 before logging the event and opening the page.
		PlayerPrefs.SetInt("RateUsOn",0);
		Analytics.gua.sendEventHit("RateScreen", "AppStore website opened", null ); 	
		Application.OpenURL("https://itunes.apple.com/us/app/slido/idAPP_STORE_ID");
	}
	private void goToStorePageGoogle(){
		PlayerPrefs.SetInt("RateUsOn",0);
		Analytics.gua.sendEventHit("RateScreen", "GooglePlay website opened", null ); 	
		Application.OpenURL("https://play.google.com/store/apps/details?id=GOOGLE_PLAY_PACKAGE_ID");
	}
	private void goToStorePageMicrosoft(){
		PlayerPrefs.SetInt("RateUsOn",0);
		Analytics.gua.sendEventHit("RateScreen", "MicrosoftStore website opened", null ); 	
		Application.OpenURL("http://www.windowsstore.com/");
	}
	private void ChangeStatePopUp(){
		MasterAudio.PlaySound("slido_blockTonesCorrect");
		// A ticked box stores 1 and an unticked one stores 0; DismissPopUp reads the same checkbox
		// to pick its analytics event.
		if(checkboxDisablePopUpControl.IsOn == true){
			PlayerPrefs.SetInt("RateUsOn",1);
		}else{
			PlayerPrefs.SetInt("RateUsOn",0);
		}
	}

	public void SetActiveRateWindow(){
		Analytics.changeScreen("RateUs window showed");
		MainMenu.currentWindow = RateUsWindow;
		RateUsWindow.gameObject.SetActive(true);
	}
}
