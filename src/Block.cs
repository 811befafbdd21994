/*
 * Sets up a falling block's look from its color code when it starts, then destroys it 4.5 seconds
 * later. Codes 0–2 set a colored sprite and a tail tinted at alpha 30, and negative codes choose
 * special sprites or theme-dependent animations. ExeuteFade later fades that tail to zero.
 */
using UnityEngine;

public class Block : MonoBehaviour {

	public int color;
	public int points;
	public float power;

	public string redBlockName;
	public string greenBlockName;
	public string blueBlockName;


	public tk2dSprite tail;
	int count;

	int tempAlpha = 30;
	int speedFade = 1;

	void Start(){
		tempAlpha = 30;
		// Codes not listed here leave the sprite and tail as they were.
		switch (color) {
		case 0:
			gameObject.GetComponent<tk2dSprite>().SetSprite(redBlockName);
			tail.color = _g.ConvertColorForUnity(207, 65, 65, tempAlpha);
			break;
		case 1:
			gameObject.GetComponent<tk2dSprite>().SetSprite(greenBlockName);
			tail.color = _g.ConvertColorForUnity(161, 216, 44, tempAlpha);
			break;
		case 2:
			gameObject.GetComponent<tk2dSprite>().SetSprite(blueBlockName);
			tail.color = _g.ConvertColorForUnity(47, 201, 215, tempAlpha);
			break;
		case -1:
			// hp
			if (Theme.theme == 0){ 
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("hpBlockAnimDark");
			} else {
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("hpBlockAnimLight");
			}
			break;
		case -2:
			if (Theme.theme == 0){ 
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("shieldAnimDark");
			} else {
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("shieldAnimLight");
			}
			break;
		case -10:
			gameObject.GetComponent<tk2dSprite>().SetSprite("redColoringBlock");
			break;
		case -11:
			gameObject.GetComponent<tk2dSprite>().SetSprite("greenColoringBlock");
			break;
		case -12:
			gameObject.GetComponent<tk2dSprite>().SetSprite("blueColoringBlock");
			break;
		}
		// This runs for every color code, so the block is removed 4.5 seconds after Start even if
		// its tail is still fading.
		Invoke ("DestroyMe", 4.5f);
		
	}

	void DestroyMe(){
		Destroy (gameObject);
	}

	public void ExeuteFade(){
		InvokeRepeating ("FadeTail", 0.02f, 0.08f);
	}
	/// <summary>
	/// Each call draws the tail at tempAlpha, then subtracts speedFade, which grows by one after
	/// every even-numbered call. Starting from 30, the drawn values are 30, 29, 27, 25, 22, 19, 15,
	/// 11, 6. On the tenth call tempAlpha is 1, which is below 2, so it draws 0 and stops
	/// repeating.
	/// </summary>
	void FadeTail(){
		if (tempAlpha < 2) {
			tempAlpha = 0;
			if (color == 0) {
				tail.color = _g.ConvertColorForUnity (207, 65, 65, tempAlpha);
			} else if (color == 1) {
				tail.color = _g.ConvertColorForUnity (161, 216, 44, tempAlpha);
			} else if (color == 2) {
				tail.color = _g.ConvertColorForUnity (47, 201, 215, tempAlpha);
			}
			CancelInvoke ("FadeTail");
		} else {
			if (color == 0) {
				tail.color = _g.ConvertColorForUnity (207, 65, 65, tempAlpha);
			} else if (color == 1) {
				tail.color = _g.ConvertColorForUnity (161, 216, 44, tempAlpha);
			} else if (color == 2) {
				tail.color = _g.ConvertColorForUnity (47, 201, 215, tempAlpha);
			}
		}

		tempAlpha -= speedFade;
		if (count % 2 == 0) {
			speedFade++;
		}
		count++;

	}
}
