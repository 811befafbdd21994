using UnityEngine;
using System.Collections;
 
 public class ScreenShot : MonoBehaviour
{
	int count = 0;
    void Update()
    {
        if (Input.GetKeyDown("k"))
	    {
	        StartCoroutine(ScreenshotEncode());
	    }
    }
     
    /// <summary>
    /// Reads the back buffer after WaitForEndOfFrame so the frame is fully drawn.
    /// </summary>
    IEnumerator ScreenshotEncode()
	{
	    // wait for graphics to render
	    yield return new WaitForEndOfFrame();
	 
	    // create a texture to pass to encoding
	    Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
	 
	    // put buffer into texture
	    texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
	    texture.Apply();
	 
	    // split the process up--ReadPixels() and the GetPixels() call inside of the encoder are both pretty heavy
	    yield return 0;
	 
	    byte[] bytes = texture.EncodeToPNG();
	 
	    // save our test image
	    System.IO.File.WriteAllBytes(Application.dataPath +"/../"+"testscreen-"+count+ ".png", bytes);
	 
		count++;
	 
	    // Tell unity to delete the texture, by default it seems to keep hold of it and memory crashes will occur after too many screenshots.
	    DestroyObject(texture);
	}
}
