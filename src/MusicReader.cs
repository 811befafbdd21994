/*
 * Serializable level data read by MusicSpawner: an ordered list of blocks, each with a color,
 * placement, tilt and the notes it plays.
 */
using UnityEngine;


public class MusicReader : MonoBehaviour
{
    public SpawnNote [] music;
}


[System.Serializable]
public class SpawnNote
{
    public enum colorOfBlockEnum {
        red,
        green,
        blue
    }

    public Note[] Notes;
    public colorOfBlockEnum colorOfBlock = colorOfBlockEnum.red; //0-red, 1-green, 2-blue
	public float startPositionX = 0;
	public float rotationZ = 0;
    public float power = 2;

}

[System.Serializable]
public class Note //одна нота
{
    public  Tone[] tone;    
}

[System.Serializable]
public class Tone 
{
    /// <summary>
    /// These values are ticks that MusicBlock divides by the spawner's tempo, so at tempo 60 a
    /// quarter (60) lasts 1 s and a whole (240) lasts 4 s.
    /// </summary>
    public enum measureEnum
    {
        sixteenth = 15,
        eighth = 30,
        quarter = 60,
        half = 120,
        whole = 240
    }
	
    public string tone; 
    public measureEnum measure; // 1/16, 1/8, 1/4, 1/2, 1
}
