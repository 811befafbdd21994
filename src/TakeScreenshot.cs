/*
 * When F9 is pressed, saves a screenshot under the first screenshotN.png name not already present,
 * counting N upward.
 */
using UnityEngine;
using System.IO;

public class TakeScreenshot : MonoBehaviour {
	
	private int screenshotCount=0;
	
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.F9))
		{
			string filename;
			do
			{
				screenshotCount++;
				filename = "screenshot"+screenshotCount+".png";
			}
			while(File.Exists(filename));
			
			Application.CaptureScreenshot(filename);
		}
	}
}
