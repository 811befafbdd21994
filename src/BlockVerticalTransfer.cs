/*
 * Sits on a side wall and, when a tilted falling block enters its trigger, replaces it with a
 * copy. The copy is shifted 1.5 units right at a left wall or left at a right wall and 0.11 up,
 * and it keeps rotation, speed, colour, points and, in music mode, notes. OnTriggerEnter reads the
 * angle to decide which wall handles the block, then copies its data into the fields and calls
 * BlockSpawn or BlockSpawnMusic. The original loses its points and collider and starts fading.
 */
using UnityEngine;

public class BlockVerticalTransfer : MonoBehaviour {
	// used for determine the wall is left wall
	public bool leftWall = true;
	
	public Transform blockPrefab;
	public Transform powerUpBlockPrefab;
	public Transform musicBlockPrefab;
	
	
	private Transform block;
	private int colorBlock;
	private int pointsBlock;
	private float powerBlock;
	
	private float posX ;
	private float posY;
	private float rotZ;
	
	private Note[] notes;
	private Transform blockTransform;
	private MusicBlock mBlock;
	private Block nBlock;
	
	
	void OnTriggerEnter(Collider other)
	{
		blockTransform = other.transform;
		
		
		if (blockTransform.tag == "Block")
		{
			// Unity reports eulerAngles.z from 0 to 360, so a block spawned with rotation -30
			// reads about 330 and only a left wall handles it.
			if (	blockTransform.eulerAngles.z < 0 ||		// if collider come from left
				blockTransform.eulerAngles.z > 180)		// if collider come from right
			{
				
				if (leftWall)
				{
					posX = blockTransform.position.x;
					posY =  blockTransform.position.y ;
					rotZ = blockTransform.eulerAngles.z;
					
					if (_GameManager.gameMode == GameMode.STANDARD) // if mode = Game
					{
						nBlock = blockTransform.GetComponent<Block>();
						colorBlock = nBlock.color;
						pointsBlock = nBlock.points;
						powerBlock = nBlock.power;
						// Zeroing points leaves them only on the copy.
						nBlock.points = 0;
						
						// spawn block with  new position
						BlockSpawn( colorBlock, pointsBlock, posX + 1.5f, posY + 0.11f, rotZ, powerBlock);
						
						// and activate dying on first block
						other.GetComponent<Block>().ExeuteFade();
					}
					else
					{
						mBlock = blockTransform.GetComponent<MusicBlock>();   // if mode != Game (gameMusic)
						colorBlock = mBlock.color;
						pointsBlock = mBlock.points;
						powerBlock = mBlock.power;
						notes = mBlock.notes;
						mBlock.points = 0;
						
						// spawn block with  new position
						BlockSpawnMusic( colorBlock, pointsBlock, posX + 1.5f, posY + 0.11f, rotZ, powerBlock, notes);
						
						// and activate dying on first block
						other.GetComponent<MusicBlock>().ExeuteFade();
					}
					
					// Disabling the collider keeps the fading original from triggering a wall
					// again.
					other.collider.enabled = false;
				
				}
			}
			else if (blockTransform.eulerAngles.z > 0)
			{
				// A block at exactly 0 or 180 degrees, such as one spawned with rotation 0,
				// matches neither wall and passes through.
				if ( blockTransform.eulerAngles.z < 180 && !leftWall)
				{
					posX = blockTransform.position.x;
					posY =  blockTransform.position.y;
					rotZ = blockTransform.eulerAngles.z;
					
					if (_GameManager.gameMode == GameMode.STANDARD) // if mode = Game
					{
						nBlock = blockTransform.GetComponent<Block>();
						colorBlock = nBlock.color;
						pointsBlock = nBlock.points;
						powerBlock = nBlock.power;
						nBlock.points = 0;
						
						// spawn block with  new position
						BlockSpawn( colorBlock, pointsBlock, posX - 1.5f, posY + 0.11f, rotZ, powerBlock);
						
						// and activate dying on first block
						other.GetComponent<Block>().ExeuteFade();
					}
					else
					{
						mBlock = blockTransform.GetComponent<MusicBlock>();   // if mode != Game (gameMusic)
						colorBlock = mBlock.color;
						pointsBlock = mBlock.points;
						powerBlock = mBlock.power;
						notes = mBlock.notes;
						mBlock.points = 0;
						
						// spawn block with  new position
						BlockSpawnMusic( colorBlock, pointsBlock, posX - 1.5f, posY + 0.11f, rotZ, powerBlock, notes);
						
						// and activate dying on first block
						other.GetComponent<MusicBlock>().ExeuteFade();
					}
					
					other.collider.enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Negative points select the power-up prefab, matching the negative points BlockSpawner gives
	/// power-ups. The velocity uses power as stored on the block, which already includes the
	/// spawner's added speed, so the copy keeps the original speed.
	/// </summary>
	private void BlockSpawn(int color, int points, float posX, float posY, float rotZ, float power)
	{
		if (points < 0) // if points < 0 then powerUp
		{
			block = Instantiate(powerUpBlockPrefab, new Vector3(posX, posY, 0), Quaternion.Euler(0, 0, rotZ)) as Transform;
		}
		else
			block = Instantiate(blockPrefab, new Vector3(posX, posY, 0), Quaternion.Euler(0, 0, rotZ)) as Transform;
		block.GetComponent<Block>().color = color;
		block.GetComponent<Block>().points = points;
		block.GetComponent<Block>().power = power;
		block.rigidbody.velocity = block.transform.TransformDirection(new Vector3( 0, -power, 0)); 
	}
	
	/// <summary>
	/// The music version sets the MusicBlock fields and hands the same notes array to the copy.
	/// </summary>
	private void BlockSpawnMusic(int color, int points, float posX, float posY, float rotZ, float power, Note[] notes)
	{
		if (points < 0) // if points < 0 then powerUp
		{
			block = Instantiate(powerUpBlockPrefab, new Vector3(posX, posY, 0), Quaternion.Euler(0, 0, rotZ)) as Transform;
		}
		else
			block = Instantiate(musicBlockPrefab, new Vector3(posX, posY, 0), Quaternion.Euler(0, 0, rotZ)) as Transform;
		
		block.GetComponent<MusicBlock>().color = color;
		block.GetComponent<MusicBlock>().points = points;
		block.GetComponent<MusicBlock>().power = power;
		block.GetComponent<MusicBlock>().notes = notes;
		block.rigidbody.velocity = block.transform.TransformDirection(new Vector3( 0, -power, 0)); 
	}
}
