/*
 * Static helpers for colors and alpha fades. ConvertColorForUnity and SetAlphaForUnity map 0–255
 * integers to Unity's 0–1 Color channels. The fades are coroutines meant for StartCoroutine. Each
 * frame they set alpha to elapsed time over duration, clamped to 0–1, and step forward by
 * tk2dUITime.deltaTime. They act on a renderer material, a tk2dSprite or tk2dSlicedSprite, the
 * first such sprite in a button's hierarchy, or a tk2dTextMesh. Fade-ins activate the object
 * first, the two-argument fade-outs deactivate it at the end, and the toAlpha overloads stop once
 * alpha passes the target.
 */
using UnityEngine;
using System.Collections;

public class _g : MonoBehaviour
{
    /// <summary>
    /// Each channel is divided by 255f, so 255 maps to 1 and 30 to about 0.118; alpha defaults to
    /// opaque. Because all four fields are assigned, the struct can be returned without a
    /// constructor call.
    /// </summary>
    public static Color ConvertColorForUnity(int red, int green, int blue, int alpha = 255)
    {
        Color unityColor;

        unityColor.r = red / 255f;
        unityColor.g = green / 255f;
        unityColor.b = blue / 255f;
        unityColor.a = alpha / 255f;

        return unityColor;
    }

    /// <summary>
    /// Keeps the RGB of oldColor and replaces only alpha, again on the 0–255 scale.
    /// </summary>
    public static Color SetAlphaForUnity(Color oldColor, int alpha)
    {
        Color unityColor;

        unityColor.r = oldColor.r;
        unityColor.g = oldColor.g;
        unityColor.b = oldColor.b;
        unityColor.a = alpha / 255f;

        return unityColor;
    }

    /// <summary>
    /// Alpha follows t / time. With time 0.5 and 0.1 s frames it is written as roughly 0, 0.2, 0.4,
    /// 0.6, 0.8. A time of zero or less skips the loop and only activates the object.
    /// </summary>
    public static IEnumerator FadeInMaterial(GameObject gameObject, float time)
    {
        gameObject.SetActive(true);
        float t = 0.0f;
        while (t < time)
        {
            float f = Mathf.Clamp01(t / time);
            // Color is a struct, so it is read, changed and written back; changing the copy alone
            // would not reach the material.
            Color c = gameObject.renderer.material.color;
            c.a = f;
            gameObject.renderer.material.color = c;

            yield return 0;
            t += tk2dUITime.deltaTime;
        }
    }

    /// <summary>
    /// Counts t down from time, so alpha starts at 1 and falls toward 0. Deactivation happens only
    /// after the loop, so stopping the coroutine early leaves the object active.
    /// </summary>
    public static IEnumerator FadeOutMaterial(GameObject gameObject, float time)
    {
        float t = time;
        while (t > 0.0f)
        {
            float f = Mathf.Clamp01(t / time);
            Color c = gameObject.renderer.material.color;
            c.a = f;
            gameObject.renderer.material.color = c;

            yield return 0;
            t -= tk2dUITime.deltaTime;
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The break comes before the yield, so the value that passed toAlpha is replaced by toAlpha in
    /// the same frame and never shown. With time 1 and toAlpha 0.5 it stops on the first frame
    /// whose t exceeds 0.5. With toAlpha of 1 or more the full time runs and alpha is then set to
    /// toAlpha.
    /// </summary>
    public static IEnumerator FadeInMaterial(GameObject gameObject, float time, float toAlpha)
    {
        gameObject.SetActive(true);
        float t = 0.0f;
        while (t < time)
        {
            float f = Mathf.Clamp01(t / time);
            Color c = gameObject.renderer.material.color;
            c.a = f;
            gameObject.renderer.material.color = c;
            if (f > toAlpha)
                break;
            yield return 0;
            t += tk2dUITime.deltaTime;
        }

        Color cf = gameObject.renderer.material.color;
        cf.a = toAlpha;
        gameObject.renderer.material.color = cf;
    }

    /// <summary>
    /// Stops once alpha drops below toAlpha, then writes toAlpha exactly, and leaves the object
    /// active.
    /// </summary>
    public static IEnumerator FadeOutMaterial(GameObject gameObject, float time, float toAlpha)
    {
        float t = time;
        while (t > 0.0f)
        {
            float f = Mathf.Clamp01(t / time);
            Color c = gameObject.renderer.material.color;
            c.a = f;
            gameObject.renderer.material.color = c;
            if (f < toAlpha)
                break;
            yield return 0;
            t -= tk2dUITime.deltaTime;
        }

        Color cf = gameObject.renderer.material.color;
        cf.a = toAlpha;
        gameObject.renderer.material.color = cf;

    }
    

    /// <summary>
    /// Uses the tk2dSprite when the object has one and otherwise the tk2dSlicedSprite, so one of
    /// the two must be present. Both branches run the same ramp on the sprite color.
    /// </summary>
    public static IEnumerator FadeInSprite(GameObject gameObject, float time)
    {
        gameObject.SetActive(true);
        if(gameObject.GetComponent<tk2dSprite>() == null)
        {
            tk2dSlicedSprite slicedSprite = gameObject.GetComponent<tk2dSlicedSprite>();
            float t = 0.0f;
            while (t < time)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = slicedSprite.color;
                c.a = f;
                slicedSprite.color = c;
                
                yield return 0;
                t += tk2dUITime.deltaTime;
            }
        }
        else
        {
            tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
            float t = 0.0f;
            while (t < time)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = sprite.color;
                c.a = f;
                sprite.color = c;
                                
                yield return 0;
                t += tk2dUITime.deltaTime;
            }            
        }
    }
    
    /// <summary>
    /// Picks the sprite type the same way as FadeInSprite, ramps alpha from 1 to 0, and deactivates
    /// the object after the loop.
    /// </summary>
    public static IEnumerator FadeOutSprite(GameObject gameObject, float time)
    {
        if (gameObject.GetComponent<tk2dSprite>() == null)
        {
            tk2dSlicedSprite slicedSprite = gameObject.GetComponent<tk2dSlicedSprite>();
            float t = time;
            while (t > 0.0f)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = slicedSprite.color;
                c.a = f;
                slicedSprite.color = c;
                
                yield return 0;
                t -= tk2dUITime.deltaTime;
            }
        }
        else
        {
            tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
            float t = time;
            while (t > 0.0f)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = sprite.color;
                c.a = f;
                sprite.color = c;
                
                yield return 0;
                t -= tk2dUITime.deltaTime;
            }            
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops as soon as the ramp passes toAlpha, then writes toAlpha exactly, in whichever sprite
    /// branch ran.
    /// </summary>
    public static IEnumerator FadeInSprite(GameObject gameObject, float time, float toAlpha)
    {
        gameObject.SetActive(true);
        if (gameObject.GetComponent<tk2dSprite>() == null)
        {
            tk2dSlicedSprite slicedSprite = gameObject.GetComponent<tk2dSlicedSprite>();
            float t = 0.0f;
            while (t < time)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = slicedSprite.color;
                c.a = f;
                slicedSprite.color = c;
                if (f > toAlpha)
                    break;
                yield return 0;
                t += tk2dUITime.deltaTime;
            }

            Color cf = slicedSprite.color;
            cf.a = toAlpha;
            slicedSprite.color = cf;
        }
        else
        {
            tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
            float t = 0.0f;
            while (t < time)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = sprite.color;
                c.a = f;
                sprite.color = c;
                if (f > toAlpha)
                    break;
                yield return 0;
                t += tk2dUITime.deltaTime;
            }

            Color cf = sprite.color;
            cf.a = toAlpha;
            sprite.color = cf; 
        }
    }
    
    /// <summary>
    /// Stops once alpha drops below toAlpha, sets it exactly, and keeps the object active.
    /// </summary>
    public static IEnumerator FadeOutSprite(GameObject gameObject, float time, float toAlpha)
    {
        if (gameObject.GetComponent<tk2dSprite>() == null)
        {
            tk2dSlicedSprite slicedSprite = gameObject.GetComponent<tk2dSlicedSprite>();
            float t = time;
            while (t > 0.0f)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = slicedSprite.color;
                c.a = f;
                slicedSprite.color = c;
                if (f < toAlpha)
                    break;
                yield return 0;
                t -= tk2dUITime.deltaTime;
            }

            Color cf = slicedSprite.color;
            cf.a = toAlpha;
            slicedSprite.color = cf;
        }
        else
        {
            tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
            float t = time;
            while (t > 0.0f)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = sprite.color;
                c.a = f;
                sprite.color = c;
                if (f < toAlpha)
                    break;
                yield return 0;
                t -= tk2dUITime.deltaTime;
            }

            Color cf = sprite.color;
            cf.a = toAlpha;
            sprite.color = cf;
        }
    }

	/// <summary>
	/// GetComponentInChildren checks the object itself and then its children, so only the first
	/// sprite found fades and any other sprites on the button keep their alpha. The object is
	/// activated before the lookup, so active children can be found.
	/// </summary>
	public static IEnumerator FadeInButton(GameObject gameObject, float time)
    {
        gameObject.SetActive(true);
        if(gameObject.GetComponentInChildren<tk2dSprite>() == null)
        {
            tk2dSlicedSprite slicedSprite = gameObject.GetComponentInChildren<tk2dSlicedSprite>();
            float t = 0.0f;
            while (t < time)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = slicedSprite.color;
                c.a = f;
                slicedSprite.color = c;
                
                yield return 0;
                t += tk2dUITime.deltaTime;
            }
        }
        else
        {
            tk2dSprite sprite = gameObject.GetComponentInChildren<tk2dSprite>();
            float t = 0.0f;
            while (t < time)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = sprite.color;
                c.a = f;
                sprite.color = c;
                                
                yield return 0;
                t += tk2dUITime.deltaTime;
            }            
        }
    }

    /// <summary>
    /// Uses the same lookup as FadeInButton; the button is deactivated only after the ramp ends.
    /// </summary>
    public static IEnumerator FadeOutButton(GameObject gameObject, float time)
    {
        if (gameObject.GetComponentInChildren<tk2dSprite>() == null)
        {
            tk2dSlicedSprite slicedSprite = gameObject.GetComponentInChildren<tk2dSlicedSprite>();
            float t = time;
            while (t > 0.0f)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = slicedSprite.color;
                c.a = f;
                slicedSprite.color = c;
                
                yield return 0;
                t -= tk2dUITime.deltaTime;
            }
        }
        else
        {
            tk2dSprite sprite = gameObject.GetComponentInChildren<tk2dSprite>();
            float t = time;
            while (t > 0.0f)
            {
                float f = Mathf.Clamp01(t / time);
                Color c = sprite.color;
                c.a = f;
                sprite.color = c;
                
                yield return 0;
                t -= tk2dUITime.deltaTime;
            }            
        }
        gameObject.SetActive(false);
    }
	

    /// <summary>
    /// Ramps the tk2dTextMesh color alpha up from 0; the object must carry a tk2dTextMesh.
    /// </summary>
    public static IEnumerator FadeInText(GameObject gameObject, float time)
    {
        gameObject.SetActive(true);
        tk2dTextMesh text = gameObject.GetComponent<tk2dTextMesh>();
        float t = 0.0f;
        while (t < time)
        {
            float f = Mathf.Clamp01(t / time);
            Color c = text.color;
            c.a = f;
            text.color = c;
            
            yield return 0;
            t += tk2dUITime.deltaTime;
        }   
    }

    /// <summary>
    /// Ramps the text alpha from 1 toward 0, then deactivates the object.
    /// </summary>
    public static IEnumerator FadeOutText(GameObject gameObject, float time)
    {
        tk2dTextMesh text = gameObject.GetComponent<tk2dTextMesh>();
        float t = time;
        while (t > 0.0f)
        {
            float f = Mathf.Clamp01(t / time);
            Color c = text.color;
            c.a = f;
            text.color = c;
            
            yield return 0;
            t -= tk2dUITime.deltaTime;
        }  
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Ends on the first frame whose alpha is above toAlpha, and that value stays on the text;
    /// nothing writes toAlpha afterwards.
    /// </summary>
    public static IEnumerator FadeInText(GameObject gameObject, float time, float toAlpha)
    {
        gameObject.SetActive(true);
        tk2dTextMesh text = gameObject.GetComponent<tk2dTextMesh>();

        float t = 0.0f;
        while (t < time)
        {
            float f = Mathf.Clamp01(t / time);
            Color c = text.color;
            c.a = f;
            text.color = c;
            if (f > toAlpha)
                break;
            yield return 0;
            t += tk2dUITime.deltaTime;
        }
    }
    
    /// <summary>
    /// Ends on the first alpha below toAlpha and leaves that value on the text; the object stays
    /// active.
    /// </summary>
    public static IEnumerator FadeOutText(GameObject gameObject, float time, float toAlpha)
    {
        tk2dTextMesh text = gameObject.GetComponent<tk2dTextMesh>();

        float t = time;
        while (t > 0.0f)
        {
            float f = Mathf.Clamp01(t / time);
            Color c = text.color;
            c.a = f;
            text.color = c;
            if (f < toAlpha)
                break;

            yield return 0;
            t -= tk2dUITime.deltaTime;
        }
    }
}
