/*
 * Walks MusicReader.music in order, spawning one MusicBlock per entry and launching it downward
 * while the tempo drifts over the piece. The static instace field is read by MusicBlock for tempo
 * and setOfSound. OnEnable and ResetVeriables set tempo and speed scaling from
 * _GameManager.gameDifficulty and then start SpawnMusic. The restartCoroutine and spawning flags
 * make a reset wait for a running loop to exit, and the loop sets _GameManager.gameEnded after the
 * last entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicSpawner : MonoBehaviour
{
	public GameObject musicBlock;
	public float addedPowerOfblock = 0;
	public static MusicSpawner instace; 
    public MusicReader musicReader;
    public int tempo = 60;
    public float power = 2;
    public string setOfSound= string.Empty; 
	private int indexOfNote;
	private float topAnchorPositionY;
    private SpawnNote actualNote;
    private SpawnNote nextNote;
    /// <summary>
    /// ResetVeriables sets this to ask a running SpawnMusic to exit; the loop clears it on the way
    /// out, and TryToStartSpawnMusic waits for that.
    /// </summary>
    private bool restartCoroutine;
    private bool spawning; // true while a SpawnMusic run is going, its first wait included
    
	private float multiplerGameDifficulty = 1;
	private int tmpTempo;
	private float tmpMultiplerGameDifficulty;

    public GameObject block;

	private void Awake()
	{
		instace = this; 
		topAnchorPositionY = gameObject.transform.position.y;
	}

	private void OnEnable()
	{
		// A difficulty outside 0–2 keeps the current tempo and multiplier (60 and 1 on a fresh
		// component).
		switch (_GameManager.gameDifficulty) 
		{
		case 0:
			tempo = 55;
			multiplerGameDifficulty = 0.75f;
			break;
		case 1:
			tempo = 75;
			multiplerGameDifficulty = 1;
			break;
		case 2:
			tempo = 100;
			multiplerGameDifficulty = 1.5f;
			break;
		}
		indexOfNote = 0;
		restartCoroutine = false;
        StartCoroutine (SpawnMusic ());
		tmpTempo = 0;
		tmpMultiplerGameDifficulty = 0;
	}
    public void ResetVeriables()
    {
        restartCoroutine = true;
		switch (_GameManager.gameDifficulty) 
		{
		case 0:
			tempo = 55;
			multiplerGameDifficulty = 0.75f;
			break;
		case 1:
			tempo = 75;
			multiplerGameDifficulty = 1;
			break;
		case 2:
			tempo = 100;
			multiplerGameDifficulty = 1.5f;
			break;
		}

        // If a spawn loop is running, the restart waits for it to stop.
        if(spawning)
        {
            StartCoroutine(TryToStartSpawnMusic());
        }
        else
        {
            restartCoroutine = false;
            StartCoroutine(SpawnMusic());
        }
        
		indexOfNote = 0;
		tmpTempo = 0;
		tmpMultiplerGameDifficulty = 0;

    }


    private IEnumerator TryToStartSpawnMusic()
    {
        // Polls twice a second. The running loop sees the flag only at the top of an iteration, so
        // this can wait out the loop's current gap.
        while(restartCoroutine)
        {
            yield return new WaitForSeconds(0.5f);
        }
        print("StartCoroutine");
        StartCoroutine(SpawnMusic());
    }


    private IEnumerator SpawnMusic()
    {
        indexOfNote = 0;
        spawning = true;
        float delay = 0;
		float lastDelay = 0;
        yield return new WaitForSeconds(2f);
        while (true) 
        {

            if (!enabled) 
            {
                break;
            }
            if(restartCoroutine)
            {
                restartCoroutine=false;
                break;
            }
            print("idOfNote: "+indexOfNote);
            
            // Index 0 is read with no length check, so music must hold at least one entry.
            actualNote = musicReader.music[indexOfNote];

            if (indexOfNote < musicReader.music.Length - 1) 
            {

                nextNote = musicReader.music[indexOfNote + 1];
                
                if (nextNote.rotationZ != 0) 
                {
					// Extra lead time for a tilted next block, |1/cos(rotationZ) − 1| × 120/tempo.
					// At 60° and tempo 75 this is 1/0.5 − 1 = 1, times 1.6, giving 1.6 s. On the
					// last entry, delay keeps its previous value.
					delay = Mathf.Abs(1f / Mathf.Cos(nextNote.rotationZ*Mathf.PI/180)-1)*(120f/tempo);
                }
                else
                {
                    delay = 0;
                }
            }

			// Speed is (2 + addedPowerOfblock) × the difficulty multiplier, so 3 on difficulty 2
			// with nothing added.
			BlockSpawn((int)actualNote.colorOfBlock, 10, actualNote.startPositionX, actualNote.rotationZ,(2f + addedPowerOfblock) * multiplerGameDifficulty, actualNote.Notes);

			// The base gap of 120/tempo shrinks by this delay and grows by the previous one. With
			// the 60° example at tempo 75 it is 1.6 − 1.6 + 0 + 0.05 = 0.05 s, and the next gap
			// gains 1.92 s.
			yield return new WaitForSeconds (120f / tempo - delay + lastDelay + 0.05f);

			// Tempo rises by one on even indices until the last seven entries, then drops by
			// tmpTempo / 6 (integer division) on each step. With 40 entries there are 17 rises
			// (indices 0–32), then seven drops of 2, a net gain of 3.
			if (indexOfNote < musicReader.music.Length - 7) {
				if (indexOfNote % 2 == 0) {
					++tempo; 
					++tmpTempo;
				}
			} else {
				tempo -= tmpTempo / 6;
			}

			lastDelay = delay*1.2f;

			if (indexOfNote < musicReader.music.Length - 1) 
			{
				++indexOfNote;

			}
			else
			{
				print ("endGame");
				yield return new WaitForSeconds (1);
				// Flags game end, waiting one second first so the last block can play, unless a
				// restart came meanwhile.
				if (!restartCoroutine) { _GameManager.gameEnded = true; }
				break;
			}
        }
        

		indexOfNote = 0;
        restartCoroutine = false;
        spawning = false;
    }

    private void BlockSpawn (int color, int points, float posX, float rotZ, float power,Note[] notes)
    {

        block = Instantiate(musicBlock, new Vector3 (posX + 100, topAnchorPositionY, 0), Quaternion.Euler(0f,0f, rotZ)) as GameObject;
        

        // The fields are filled right after Instantiate and before the block's Start runs, so
        // Start already sees the color.
        MusicBlock componentMusicBlock = block.GetComponent<MusicBlock>();
        componentMusicBlock.color = color;
        componentMusicBlock.points = points;
        componentMusicBlock.power = power;
        componentMusicBlock.notes = notes;
        
		
		
        // The velocity points along the block's own down axis, so a tilted block moves along its
        // tilt at the same speed.
        block.rigidbody.velocity = block.transform.TransformDirection(new Vector3(0f, -power, 0));
    }

}
