using UnityEngine;

/// <summary>
/// Holds the low, medium and high quality toggle buttons.
/// </summary>
public class GraphicsSettings : MonoBehaviour 
{
	public tk2dUIToggleButton low;
	public tk2dUIToggleButton medium; 
	public tk2dUIToggleButton high; 

	void SetGraphicsQuality () 
	{
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
