//
// HOW TO PLAY
//
// Help control script
// Helps the player to understand how game works
//

using System.Collections;

using UnityEngine;

/// <summary>
/// Drives a three-page help screen where buttons, swipes from MiniGestureRecognizer and the Escape
/// key all go through the Go/Back methods, which record the new page in currentWindow and slide the
/// outgoing and incoming page objects with coTweenTransformTo. The animationRun flag set by those
/// tweens makes page changes wait until a slide has finished. Escape and swipe handling choose
/// their action from the GameObject name of currentWindow, so the pages must be named window1,
/// window2 and window3. Leaving the first page backwards or the last page forwards loads the
/// MainMenu scene.
/// </summary>
public class HowToPlay : MonoBehaviour
{
	public tk2dCamera howToPlayCamera;
	/// <summary>
	/// Left true, Awake stays on the first page; false makes Awake jump straight to the second
	/// page.
	/// </summary>
	private bool startOnWindow = true;
	
	public tk2dUIItem goToWindow2Btn;
	public tk2dUIItem goToWindow3Btn;
	public tk2dUIItem loadMenuBtn;
	public tk2dUIItem backToWindow1Btn;
	public tk2dUIItem backToWindow2Btn;
	public tk2dUIToggleButtonGroup themeSelector;
	public tk2dUIToggleButton lightTheme;
	public tk2dUIToggleButton darkTheme;
	
	public tk2dTextMesh textTheme;
	public tk2dUIItem googlePlayGamesSigninBtn;
	
	public GameObject window1;
	public GameObject window2;
	public GameObject window3;
	public MiniGestureRecognizer gestureRocognition;
	
	/// <summary>
	/// True while a tween coroutine runs; every Go/Back method ignores its call while it is set, so
	/// taps or swipes during a slide are dropped.
	/// </summary>
	bool animationRun = false;
	private GameObject currentWindow;
	
	// Use this for initialization
	void Awake ()
	{
		// Must be set before Update or a swipe reads currentWindow.name, or those would hit a null
		// reference.
		currentWindow = window1;
		if (!startOnWindow)
		{
			GoToWindow2 ();
		}
		
		textTheme.text = "^C2F3837FFDARK";
		textTheme.Commit();
	}
	
	void OnEnable() 
	{
		// Handlers are attached here and detached in OnDisable so that re-enabling the object does
		// not add a second copy of each.
		goToWindow2Btn.OnClick += GoToWindow2;
		goToWindow3Btn.OnClick += GoToWindow3;
		loadMenuBtn.OnClick += LoadMenu;
		googlePlayGamesSigninBtn.OnClick += PlayGamesSignIn;
		backToWindow1Btn.OnClick += BackToWindow1;
		backToWindow2Btn.OnClick += BackToWindow2;
		gestureRocognition.Swipe += WindowSwipeController;
	}
	
	void OnDisable() 
	{
		goToWindow2Btn.OnClick -= GoToWindow2;
		goToWindow3Btn.OnClick -= GoToWindow3;
		loadMenuBtn.OnClick -= LoadMenu;
		googlePlayGamesSigninBtn.OnClick -= PlayGamesSignIn;
		backToWindow1Btn.OnClick -= BackToWindow1;
		backToWindow2Btn.OnClick -= BackToWindow2;
		gestureRocognition.Swipe -= WindowSwipeController;
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape steps back one page, or leaves to the menu from the first page; any other
			// name does nothing.
			switch (currentWindow.name)
			{
				case "window1":
					LoadMenu();
				break;
				case "window2":
					BackToWindow1();
				break;
				case "window3":
					BackToWindow2();
				break;
			}
		}
	}
	
	/// <summary>
	/// Left swipes move forward and right swipes move back, e.g. a left swipe on window3 loads
	/// MainMenu while a right swipe there returns to window2.
	/// </summary>
	void WindowSwipeController (MiniGestureRecognizer.SwipeDirection direction) {
		switch (currentWindow.name)
		{
			case "window1":
				if (direction == MiniGestureRecognizer.SwipeDirection.Left) 
				{
					GoToWindow2();
				}
			break;
			case "window2":
				if (direction == MiniGestureRecognizer.SwipeDirection.Right) 
				{
					BackToWindow1();
				} 
				if (direction == MiniGestureRecognizer.SwipeDirection.Left) 
				{
					GoToWindow3();
				}
			break;
			case "window3":
				if (direction == MiniGestureRecognizer.SwipeDirection.Right) 
				{
					BackToWindow2();
				}
				
				if (direction == MiniGestureRecognizer.SwipeDirection.Left) 
				{
					LoadMenu();
				}
			break;
		}
	}
	
	//
	// LIGHT AND DARK THEME
	//
	#region THEME
	void CheckLightTheme () 
	{
		// Light stores Theme 0 and dark stores Theme 1 in PlayerPrefs.
		if(lightTheme.IsOn)
		{
			textTheme.text = "LIGHT";
			textTheme.color = Color.white;
			textTheme.Commit();
			PlayerPrefs.SetInt ("Theme", 0);
		}
	}
	
	void CheckDarkTheme () 
	{
		if(darkTheme.IsOn)
		{
			textTheme.text = "^C2F3837FFDARK";
			textTheme.Commit();
			PlayerPrefs.SetInt ("Theme", 1);
		}
	}
	# endregion
	
	void LoadMenu () {
		Application.LoadLevel("MainMenu");
	}
	
	//
	// MOVE THROUGH WINDOWS
	//
	#region MOVE THROUGH WINDOWS
	void GoToWindow3 () {
		if (!animationRun) {
			// currentWindow changes at once, before the slide ends, so input during the slide is
			// routed from the new page.
			if (currentWindow!=window3) {
				currentWindow = window3;	
			}
			// Direction "right" moves the old page to x -1.5 and brings the new one in from x 1.5,
			// so content travels leftward; the Back methods use "left" for the reverse.
			HideWindow(window2, "right");
			ShowWindow(window3, "right");
		}
	}

	void GoToWindow2 () {
		if (!animationRun) {
			if (currentWindow!=window2) {
				currentWindow = window2;	
			}
			HideWindow(window1, "right");
			ShowWindow(window2, "right");
		}
	}
	
	void BackToWindow1 () {
		if (!animationRun) {
			if (currentWindow!=window1) {
				currentWindow = window1;	
			}
			HideWindow(window2, "left");
			ShowWindow(window1, "left");
		}
	}
	
	void BackToWindow2 () {
		if (!animationRun) {
			if (currentWindow!=window2) {
				currentWindow = window2;	
			}
			HideWindow(window3, "left");
			ShowWindow(window2, "left");
		}
	}
	#endregion

	#region GOOGLE PLAY GAMES

	void PlayGamesSignIn () {
		try{
			// The callback stores the result both in MainMenu's static flag and in the
			// GooglePlayGamesLogged preference as 1 or 0.
			Social.localUser.Authenticate((bool success) =>
		    {
				if (success)
				{
					MainMenu.GooglePlayGamesAuthStatus = true;
					PlayerPrefs.SetInt("GooglePlayGamesLogged", 1);
				}else{
					MainMenu.GooglePlayGamesAuthStatus = false;
					PlayerPrefs.SetInt("GooglePlayGamesLogged", 0);
				}
		    });
		}catch (System.Exception ex){
			// Exceptions raised while starting authentication are only logged.
			Debug.Log(ex);	
		}
    }

	#endregion
	#region TWEEN TRANSFORMS
	/// <summary>
	/// Animates position and scale over time seconds with an ease-out curve, then snaps exactly to
	/// the targets so frame timing leaves no leftover offset.
	/// </summary>
	IEnumerator coTweenTransformTo (Transform transform, float time, Vector3 toPos, Vector3 toScale, float toRotation) 
	{
		animationRun = true;
		Vector3 fromPos = transform.localPosition;
		Vector3 fromScale = transform.localScale;
		Vector3 euler = transform.localEulerAngles;
		float t = 0.0f;
		while (t < time)
		{
			float nt = Mathf.Clamp01( t / time );
			// Sine ease-out: at half the time, nt = sin(0.25π) ≈ 0.707, so about 71% of the move
			// is already done.
			nt = Mathf.Sin(nt*Mathf.PI*0.5f);
			transform.localPosition = Vector3.Lerp (fromPos,toPos,nt);
			transform.localScale = Vector3.Lerp (fromScale,toScale,nt);
			
			// The z angle is interpolated from 0, not from its starting value, so the start angle
			// ShowWindow sets is replaced on the first frame.
			euler.z = Mathf.Lerp (0,toRotation,nt);
			transform.localEulerAngles = euler;
			yield return 0;
			// Time advances after the yield, so the first frame draws nt = 0 at the start
			// position.
			t += tk2dUITime.deltaTime;
		}
		euler.z = toRotation;
		transform.localPosition = toPos;
		transform.localScale = toScale;
		transform.localEulerAngles = euler;
		animationRun = false;
	}
	
	void ShowWindow (GameObject window, string animDirection)
	{
		// An unknown direction string leaves the start at the origin with z 0 instead of 10.
		Vector3 fromPosition = new Vector3(0, 0, 0);
		if (animDirection == "left")
		{
			fromPosition = new Vector3(-1.5f, 0, 10);	
		}
		else if (animDirection == "right")
		{
			fromPosition = new Vector3(1.5f, 0, 10);	
		}
		else if (animDirection == "up")
		{
			fromPosition = new Vector3(0, -3.84f, 10);	
		}
		else if (animDirection == "down")
		{
			fromPosition = new Vector3(0, 3.84f, 10);	
		}
		
		Transform windowTransform = window.transform;
		windowTransform.localPosition = fromPosition;
		windowTransform.localScale = Vector3.one;
		windowTransform.localEulerAngles = new Vector3(0, 0, 10);
		// The target (0, 0, 10) is centred, at the same z depth used by all the offsets above.
		StartCoroutine(coTweenTransformTo(windowTransform, 0.8f, new Vector3(0, 0, 10), Vector3.one, 0));
	}
	
	void HideWindow (GameObject window, string animDirection)
	{
		// The hidden page is only moved 1.5 units sideways or 3.84 up or down, mirroring the
		// offsets ShowWindow starts from.
		Vector3 toPosition = new Vector3(0, 0, 0);
		Transform windowTransform = window.transform;
		if (animDirection == "left")
		{
			toPosition = new Vector3(1.5f, 0, 10);	
		}
		else if (animDirection == "right")
		{
			toPosition = new Vector3(-1.5f, 0, 10);	
		}
		else if (animDirection == "up")
		{
			toPosition = new Vector3(0, 3.84f, 10);	
		}
		else if (animDirection == "down")
		{
			toPosition = new Vector3(0, -3.84f, 10);	
		}
		StartCoroutine(coTweenTransformTo(windowTransform, 0.8f, toPosition, Vector3.one, 0));
	}
	#endregion
}
