/*
 * Maps three tk2d toggle buttons to Unity quality levels 0, 1 and 2; SetGraphicsQuality checks
 * low, medium, high in that order and changes nothing when none is on.
 */
using UnityEngine;

public class GraphicsSettings : MonoBehaviour 
{
	public tk2dUIToggleButton low;
	public tk2dUIToggleButton medium; 
	public tk2dUIToggleButton high; 

	void SetGraphicsQuality () 
	{
		if (low.IsOn) {
			QualitySettings.SetQualityLevel(0);
		} else if (medium.IsOn) {
			QualitySettings.SetQualityLevel(1);
		} else if (high.IsOn) {
			QualitySettings.SetQualityLevel(2);
		}
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
