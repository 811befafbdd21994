/*
 * A falling block that picks its look from a color code in Start, destroys itself 15 seconds
 * later, and can play its notes through MasterAudio. PlayNotes starts a coroutine that reads tempo
 * and the sound-name prefix from MusicSpawner.instace and thins the notes according to
 * PlayerGame.multiplier. Each tone it plays gets its own FadeMeDown coroutine. ExeuteFade starts a
 * repeating FadeTail, which lowers the tail alpha that Start set, in steps that grow larger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class MusicBlock : MonoBehaviour 
{
	public int color;
	public int points;
	public float power;
    public Note[] notes;
    public string redBlockName;
    public string greenBlockName;
    public string blueBlockName;
    public tk2dSprite tail;
    /// <summary>
    /// Tail alpha on the 0–255 scale that _g.ConvertColorForUnity expects; 30 gives about 0.12.
    /// </summary>
    private int tempAlpha = 30;
	/// <summary>
	/// speedFade is the alpha step taken on each FadeTail call, and count is the FadeTail call
	/// counter; nothing here resets either one.
	/// </summary>
	private int speedFade = 1;
	private int count;

	void Start()
	{
        tempAlpha = 30;
        // Codes 0–2 use the sprite names set on this block and tint the tail. Codes -1 and -2 play
        // an animation picked by Theme.theme, where 0 selects the Dark clip. Codes -10 to -12 use
        // fixed sprite names. Any other code leaves the prefab's look unchanged.
        switch(color)
        {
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
                if(Theme.theme == 0)
                {
                    gameObject.GetComponent<tk2dSpriteAnimator>().Play("hpBlockAnimDark");
                }
                else
                {
                    gameObject.GetComponent<tk2dSpriteAnimator>().Play("hpBlockAnimLight");
                }
                break;
            case -2:
                if(Theme.theme == 0)
                {
                    gameObject.GetComponent<tk2dSpriteAnimator>().Play("shieldAnimDark");
                }
                else
                {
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
        // The block is destroyed 15 s after Start, whatever else it is doing.
        Invoke("DestroyMe", 15f);
	}	

	public void PlayNotes()
	{
        StartCoroutine(PlayNotesEnum());
	}

    private IEnumerator PlayNotesEnum()
    {
       
        int idNote = 0;
        int idTone= 0;
        string sType = string.Empty;
        float measure = 0f;
        float shortesMeasure = 0f;

        int tempo = MusicSpawner.instace.tempo;

        foreach (Note note in notes)
        {
            shortesMeasure = 0f;
            idTone = 0;
            
            // A duration is the tone's measure value over tempo, in seconds: a quarter (60) at
            // tempo 75 lasts 0.8 s. Reading tone[0] means every note needs at least one tone.
            shortesMeasure = (int)note.tone[0].measure/(float)tempo;

            // Finds the note's shortest tone, which sets how long to wait before the next note.
            foreach(Tone tone in note.tone)
            {                
                measure = (int)note.tone [idTone].measure/(float)tempo;
                if(shortesMeasure > measure)
                {
                    shortesMeasure = measure;
                }
                idTone++;
            }
                

            // When multiplier is below 3, odd-indexed notes are skipped but their time is still
            // waited out, which keeps the rhythm.
            if (PlayerGame.multiplier < 3 && idNote % 2 ==1 && idNote != 0)
            {
                idNote++;
				yield return new WaitForSeconds(shortesMeasure);
                continue;
            }   

            idTone = 0;

            foreach(Tone tone in note.tone)
            {
                // When multiplier is below 4, only the first tone of each note plays; the break
                // ends the tone loop.
                if(PlayerGame.multiplier < 4)
                {
                    // The sound group name is the spawner's setOfSound prefix followed by the
                    // tone's name.
                    sType = MusicSpawner.instace.setOfSound + note.tone [idTone].tone;
                    measure = (int)note.tone [idTone].measure/(float)tempo;
                    // Stopping the group first keeps a repeated tone from layering over its own
                    // earlier play.
                    MasterAudio.StopAllOfSound(sType);
					// The first note plays at full volume and later notes at 0.6 − 0.05 × index,
					// so note 1 plays at 0.55 and note 4 at 0.4.
					if(idNote == 0)
					{
						MasterAudio.PlaySound(sType, 1f);
					}
					else
					{
                    MasterAudio.PlaySound(sType, 0.6f - 0.05f * idNote);
					}
					StartCoroutine (FadeMeDown (sType, measure));
                    break;
                }

                
                // From multiplier 4 up, every tone of the note starts in the same frame, so they
                // sound together.
                sType = MusicSpawner.instace.setOfSound + note.tone [idTone].tone;
                measure = (int)note.tone [idTone].measure/(float)tempo;
                MasterAudio.StopAllOfSound(sType);
				if(idNote == 0)
				{
					MasterAudio.PlaySound(sType, 1f);
				}
				else
				{
                MasterAudio.PlaySound(sType, 0.6f - 0.05f * idNote);
				}
				StartCoroutine (FadeMeDown (sType, measure));
                idTone++;
                
            }
            // When multiplier is 1, only the first note plays.
            if(PlayerGame.multiplier == 1)
            {
                break;
            }

			// Tones keep sounding past this wait; only the start of the next note is held back by
			// the shortest tone.
			yield return new WaitForSeconds(shortesMeasure-0.001f);
            idNote++;
        }  
	}

	private IEnumerator FadeMeDown(string sType, float measure)
	{
		// A tone holds for half its measure and then fades over three times its measure. A 0.8 s
		// tone starts fading at 0.4 s and is silent by 2.8 s.
		yield return new WaitForSeconds(measure/2);
		MasterAudio.FadeOutAllOfSound(sType, measure*3);
	}

	private void DestroyMe()
	{
		Destroy(gameObject);
	}

	public void ExeuteFade()
	{
		// Calls FadeTail after 0.02 s, then every 0.08 s until FadeTail cancels itself.
		InvokeRepeating("FadeTail",0.02f, 0.08f);
	}

	private void FadeTail()
	{			
		// Starting from 30, the alpha written is 30, 29, 27, 25, 22, 19, 15, 11 and 6. Then 1 is
		// below 2, so 0 is written and the repeat is cancelled on the tenth call, about 0.74 s
		// after ExeuteFade.
		if (tempAlpha < 2) 
		{
			tempAlpha = 0;
				// For codes outside 0–2 the tail is never recolored, but the countdown and the
				// cancel still run.
				if (color == 0) 
				{
					tail.color = _g.ConvertColorForUnity (207, 65, 65, tempAlpha);

				} 
				else if (color == 1) 
				{
					tail.color = _g.ConvertColorForUnity (161, 216, 44, tempAlpha);

				}
				else if (color == 2) 
				{
					tail.color = _g.ConvertColorForUnity (47, 201, 215, tempAlpha);

				}
				CancelInvoke ("FadeTail");
		} 
		else 
		{
			if (color == 0) 
			{
				tail.color = _g.ConvertColorForUnity (207, 65, 65, tempAlpha);

			} 
			else if (color == 1) 
			{
				tail.color = _g.ConvertColorForUnity (161, 216, 44, tempAlpha);

			}
			else if (color == 2) 
			{
				tail.color = _g.ConvertColorForUnity (47, 201, 215, tempAlpha);
			}


		}
		// The step grows by one on every other call (whenever count is even), so the fade speeds
		// up.
		tempAlpha-=speedFade;
		if (count % 2 == 0) 
		{
			speedFade +=1;
		}
		count ++;

	}

}
