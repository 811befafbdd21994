/*
 * Spawns falling coloured blocks and power-ups at this object's position while the game runs in
 * standard mode. Each frame, Update first lets SequenceMenager advance the timers. When a gap runs
 * out, SequenceMenager picks the next pattern or power-up by writing the shared sequence field,
 * and Update then calls the spawner that matches sequence. Pattern methods share startOfSequence
 * (0 means not yet started), spawnTime, iterationCounter and colorOfBlock. When a pattern
 * finishes, it writes its nextSequence and restarts the gap timer; 0 means random spawning. All
 * objects are created through BlockSpawn or PowerUpSpawn, which add the changing addPowerOfBlock
 * to the speed.
 */
using UnityEngine;

public class BlockSpawner : MonoBehaviour
{
	public Transform blockPrefab;
	public Transform powerUpPrefab;
	private Transform topAnchor;
	private int tempColorOfBloc1 = 0;
	private int tempColorOfBlock2 = 0;
	
	
	/// <summary>
	/// Colour codes stored in Block.color; the pattern methods cycle them red, green, blue, red by
	/// incrementing and wrapping at blue.
	/// </summary>
	private enum color
	{
		red = 0,
		green = 1,
		blue = 2
	}
	/// <summary>
	/// Each negative value does three jobs: it is the sequence number that schedules the power-up,
	/// and it is the colour and the points given to the spawned object; BlockVerticalTransfer
	/// treats negative points as a power-up.
	/// </summary>
	private enum powerUpEnum
	{
		Live = -1,
		Shield = -2,
		ColoringRed = -10,
		ColoringGreen = -11,
		ColoringBlue = -12
	}
	
	private Transform block;
	
	/// <summary>
	/// Absolute Time.time at which the current pattern spawns its next block.
	/// </summary>
	private float spawnTime;
	/// <summary>
	/// Time.time at which the current pattern started; 0 means not started, so each pattern method
	/// sets itself up on the first call after this is cleared.
	/// </summary>
	private float startOfSequence;
	/// <summary>
	/// Selects the active spawner in Update: 0 is random, 1 to 7 and their 2xx/5xx follow-ups are
	/// patterns, and negative values are power-ups.
	/// </summary>
	private int sequence = 0;
	private float relativePosX;
	private int colorOfBlock;
	private int rotationOfBlock;
	/// <summary>
	/// Counted blocks or rows of the current pattern; each counting pattern sets it back to 0 when
	/// it hands over.
	/// </summary>
	private int iterationCounter = 0;
	/// <summary>
	/// Current direction in the side patterns; true moves right.
	/// </summary>
	private bool sideHelp;
	
	
	
	
	private float levelTime = 0;
	private float durationOfGapBetweenSequenc = 15.0f; // change as need, this is a start value, result with: 1.Difficulty, 2.Sequences
	private float durationOfLevel = 120; // change as need, start value depends on Difficulty
	private float sequenceGapTime = 0;
	private int level = 0;
	private int tempSequence =0;
	private int lastSequence = 0;
	/// <summary>
	/// Set once the uncounted first block of a side pattern has been placed.
	/// </summary>
	private bool changeSideHelp = false;
	/// <summary>
	/// Seconds spent in standard mode since the last reset; public and static so other classes can
	/// read it.
	/// </summary>
	public static float gameTime = 0;
	private int sequenceCount = 0;   //for counting two power Ups in a gap
	/// <summary>
	/// Holds the sequenceCount at the last power-up, so at most one power-up follows each counted
	/// pattern.
	/// </summary>
	private int tempSequenceCount = 0;
	
	/// <summary>
	/// Fall speed set by difficulty; BlockSpawn adds addPowerOfBlock to it.
	/// </summary>
	private float basePowerOfBlock;
	private float addPowerOfBlock = 0.4f;   // change for difficulty ('/') if start with 0 then not change
	private float minusSpeedRate = 0.4f;	// change for difficulty ('-') if start with 0 then not change
	private int basePointOfBlock;
	
	
	/// <summary>
	/// Unity calls this each time the component is enabled, so enabling it again restarts the
	/// timers and the difficulty curve.
	/// </summary>
	private void OnEnable()
	{
		ResetVeriables();
	}
	
	/// <summary>
	/// Puts timers, counters and difficulty values back to the start values for
	/// _GameManager.gameDifficulty. For a value other than 0, 1 or 2, the gap, level length, speeds
	/// and points keep their previous values; lastSequence and the stored colours are not reset.
	/// </summary>
	public void ResetVeriables()
	{
		sequenceCount = 0;
		startOfSequence = 0;
		tempSequenceCount = 0;
		sequence = 0;
		iterationCounter = 0;
		changeSideHelp = false;
		level = 0;
		
		
		switch( _GameManager.gameDifficulty){
		case 0:
			durationOfGapBetweenSequenc = 17.0f;
			// This also restores the first level length, which SequenceMenager overwrites with 200
			// after the first level.
			durationOfLevel = 120;
			basePowerOfBlock = 0.6f;
			addPowerOfBlock = 0.2f;
			minusSpeedRate = 0;
			basePointOfBlock = 5;
			break;
		case 1:
			durationOfGapBetweenSequenc = 13.0f;
			durationOfLevel = 100;
			basePowerOfBlock = 1.0f;
			addPowerOfBlock = 0.4f;
			minusSpeedRate = 0.4f;
			basePointOfBlock = 10;
			break;
		case 2:
			durationOfGapBetweenSequenc = 10.0f;
			durationOfLevel = 80;
			basePowerOfBlock = 1.35f;
			addPowerOfBlock = 0.5f;
			minusSpeedRate = 0.5f;
			basePointOfBlock = 20;
			break;
		
		}
		
		
		spawnTime = 0;
		levelTime = 0;
		gameTime = 0;
		sequenceGapTime = 0;
		
	}
	
	
	/// <summary>
	/// Blocks spawn at this object's position plus offsets. Without a block prefab the component
	/// disables itself, which stops Update.
	/// </summary>
	void Start()
	{
		topAnchor = gameObject.transform;
		
		if (blockPrefab == null)
		{
			print ("Pls atach a block Prefab to prepare place");
			enabled = false;
		}
		
	}
	
	/// <summary>
	/// SequenceMenager runs every frame in standard mode, even before startGame is set, so its
	/// timers run before play starts; spawning waits for startGame.
	/// </summary>
	void Update()
	{
		if (_GameManager.gameMode != GameMode.STANDARD) // if mode != Game return
			return;
		
		SequenceMenager();
		
		if (_GameManager.startGame) // spawn only while the game runs
		{
			switch(sequence){
			case 0:
				// Every interval subtracts minusSpeedRate, so spawning speeds up as it grows; with
				// difficulty 1 at the start, 2 - 0.4 gives a block every 1.6 s.
				RandomSpawn(2- minusSpeedRate);
				break;
				//power UP
				
			case (int)powerUpEnum.Live:// live
				PowerUpBlock(powerUpEnum.Live, 2);
				break;
			case (int)powerUpEnum.Shield:// super shield
				PowerUpBlock(powerUpEnum.Shield, 2);
				break;
			case (int)powerUpEnum.ColoringRed:// coloring red
				PowerUpBlock(powerUpEnum.ColoringRed, 2.3f);
				break;
			case (int)powerUpEnum.ColoringGreen:// coloring green
				PowerUpBlock(powerUpEnum.ColoringGreen, 2.3f);
				break;
			case (int)powerUpEnum.ColoringBlue:// coloring blue
				PowerUpBlock(powerUpEnum.ColoringBlue, 2.3f);
				break;
				
				
				
			// Sequence 100 spawns nothing.
			case 100:
				//reserved for test randow
				break;
			case 1:
				// Starting at the right edge, this walks to -0.7 in four steps of 0.35, turns and
				// walks back, for nine blocks in all.
				SequenceSide(1.5f 			- minusSpeedRate, false, 8, 4, 0, 0, 0);
				break;
			// Sequences 2, 201, 202 and 203 form a chain: each SequenceSide call sets the next
			// number when it finishes, and 203 returns to random spawning.
			case 2:
				//I
				SequenceSide(2f  			- minusSpeedRate, true, 4, 4, (int)color.green, 20, 201);
				break;
			case 201:
				SequenceSide(2f 			- minusSpeedRate, false, 4, 4, (int)color.blue, -20, 202);
				break;
			case 202:
				SequenceSide(1.5f 			- minusSpeedRate, true, 2, 4, (int)color.red, 5, 203);
				break;
			case 203:
				SequenceSide(1.5f 			- minusSpeedRate, false, 2, 4, (int)color.red, -5, 0);
				break;
				
			// 6f is a float, so this calls the duration overload and spawns for 6 seconds; case 4
			// passes the int 6 and gets the overload that spawns exactly six blocks.
			case 3:
				//I next colors
				SimpleSpawnNextColor(2f		- minusSpeedRate, 0, 6f, -0.5f, 0);
				break;
			case 4:
				//| next colors
				SimpleSpawnNextColor(2f 	- minusSpeedRate, 0, 6, 0f, 0);
				break;
			// Sequences 5, 501 and 502 chain three blocks each at x offsets -0.5, 0 and 0.5, and
			// each part starts again at red.
			case 5:
				//Y next colors
				SimpleSpawnNextColor(2f 	- minusSpeedRate, 0, 3, -0.5f, 501);
				break;
			case 501:
				SimpleSpawnNextColor(2f 	- minusSpeedRate, 0, 3, 0f, 502);
				break;
			case 502:
				SimpleSpawnNextColor(2f 	- minusSpeedRate, 0, 3, 0.5f, 0);
				break;
				
			// Three rows of three blocks each.
			case 6:
				//>|<
				SpawnThreeAtOnce(2.2f 			- minusSpeedRate, 0, (int)color.blue, 3, 0);
				break;
			// Seven blocks zigzag across the full width in steps of 0.7.
			case 7:
				//I next colors wiht Side
				SequenceSideNextColor(2f 	- minusSpeedRate, true, 6, 2, (int)color.green, 0, 0);
				break;
			}
		}
	}
	
	/// <summary>
	/// Advances the timers and, when the current gap runs out, decides what comes next. Pattern
	/// methods zero sequenceGapTime when they finish, so a gap is measured from the end of the last
	/// pattern.
	/// </summary>
	private void SequenceMenager()
	{
		gameTime += Time.deltaTime;
		levelTime  += Time.deltaTime;
		sequenceGapTime += Time.deltaTime;
		
		
		// The first level lasts the difficulty's durationOfLevel, and every later level lasts 200
		// s. level is drawn from 0 to 3, because the int overload of Random.Range excludes the
		// maximum.
		if (levelTime > durationOfLevel)
		{
			levelTime =  0;
			durationOfLevel = 200; // after first level only 200 seconds
			level = Random.Range(0, 4);
		}
		
		
		if (sequenceGapTime > durationOfGapBetweenSequenc)
		{
			
			print("actul Sequence: " + sequence);
			
			
			
			// power Up
			if (Random.Range(0, 2) == 0 && sequence == 0 && tempSequenceCount != sequenceCount)
			{
				print ("power Up");
				
				// Random.Range(-2, 0) yields -2 or -1, which is Shield or Live; the short 1.8 s
				// gap then brings the next pattern soon after.
				sequence = Random.Range(-2, 0);
				
				sequenceGapTime = 0;
				durationOfGapBetweenSequenc = 1.8f;
				tempSequenceCount = sequenceCount;
			}
			else
			{
				// Levels 0 and 2 draw patterns 1 to 4, and levels 1 and 3 draw 5 to 7. The loops
				// reroll until the pick differs from lastSequence, so no pattern is chosen twice
				// in a row.
				sequenceCount ++;
				switch(level)
				{
				case 0:
					tempSequence = Random.Range(1, 5);
					while ( lastSequence == tempSequence)
					{
						tempSequence = Random.Range(1, 5);
					}
					sequence = tempSequence;
					print ("level: " + level + " sequence: " + sequence);
					break;
				case 1:
					tempSequence = Random.Range(5, 8);
					while ( lastSequence == tempSequence){
						tempSequence = Random.Range(5, 8);
					}
					sequence = tempSequence;
					print ("level: " + level + " sequence: " + sequence);
					break;
				case 2:
					tempSequence = Random.Range(1, 5);
					while ( lastSequence == tempSequence){
						tempSequence = Random.Range(1, 5);
					}
					sequence = tempSequence;
					print ("level: " + level + " sequence: " + sequence);
					break;
				case 3:
					tempSequence = Random.Range(5, 8);
					while ( lastSequence == tempSequence){
						tempSequence = Random.Range(5, 8);
					}
					sequence = tempSequence;
					print ("level: " + level + " sequence: " + sequence);
					break;
				}
				
				lastSequence = sequence;
				// The int overload makes the next gap last 14 to 19 whole seconds. Clearing
				// startOfSequence makes the chosen pattern set itself up on its first call.
				durationOfGapBetweenSequenc = Random.Range(14, 20);
				sequenceGapTime = 0;
				startOfSequence = 0;
				
				
				
				// Every seventh pattern lowers both the interval reduction and the extra speed;
				// otherwise both grow. Example for difficulty 1: from 0.4, six steps of 0.11 reach
				// 1.06, and the seventh pattern drops both to 0.56.
				switch(_GameManager.gameDifficulty){
				case 0:
					if (sequenceCount % 7 == 0) // if new bonus power
					{
						minusSpeedRate -= 0.32f;
						addPowerOfBlock -= 0.32f;
					}
					else
					{
						if (minusSpeedRate < 1.2f)  // if speed < fixed speed
							minusSpeedRate += 0.07f;
						addPowerOfBlock += 0.07f;
						
					}
					break;
				case 1:
					if (sequenceCount % 7 == 0) // if new bonus power
					{
						minusSpeedRate -= 0.5f;
						addPowerOfBlock -= 0.5f;
					}
					else
					{
						if (minusSpeedRate < 1.2f)  // if speed < fixed speed
							minusSpeedRate += 0.11f;
						addPowerOfBlock += 0.11f;
						
					}
					break;
				case 2:
					if (sequenceCount % 7 == 0) // if new bonus power
					{
						minusSpeedRate -= 0.55f;
						addPowerOfBlock -= 0.55f;
					}
					else
					{
						// The cap is checked before the add, so the rate can end just under 1.6 +
						// 0.15 = 1.75; this keeps 2 - rate above 0.25.
						if (minusSpeedRate < 1.6f)  // if speed < fixed speed
							minusSpeedRate += 0.15f;
						addPowerOfBlock += 0.15f;
						
					}
					break;
				}
			}
		}
	}
	
	
	
	
	//*********************************RANDOM SPAWM
	private void RandomSpawn(float spawnRate)
	{
		// Spawns one block every spawnRate seconds at a random x within 0.7 of the anchor, and
		// never ends by itself; only SequenceMenager replaces sequence. The first call only
		// schedules the first spawn one interval later.
		if (startOfSequence == 0)
		{
			startOfSequence = Time.time;
			spawnTime = Time.time + spawnRate;
		}
		
		if (Time.time > spawnTime)
		{
			relativePosX = Random.Range(-0.7f, 0.7f);
			
			// Integer division maps 0 to 11 onto 0, 1 or 2, four values each, so every colour is
			// equally likely.
			colorOfBlock = Random.Range(0,12) / 4;     // only red, green and blue
			// Together with the two stored colours, the last and the one before it, this limits a
			// colour to two blocks in a row: a third repeat is rerolled.
			while (tempColorOfBloc1 == colorOfBlock && tempColorOfBlock2 == colorOfBlock)
			{
				colorOfBlock = Random.Range(0, 3); 
			}
			tempColorOfBlock2 = tempColorOfBloc1;
			tempColorOfBloc1 = colorOfBlock; 
			
			// The int overload gives whole degrees from -40 to 40.
			rotationOfBlock = Random.Range(-40, 41);
			BlockSpawn( colorOfBlock, basePointOfBlock, topAnchor.position.x + relativePosX, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			spawnTime = Time.time + spawnRate;
		}
	}
	
	/// <summary>
	/// Spawns `iteration` blocks moving sideways by 1.4 / sideCount per block and reverses
	/// direction every sideCount blocks; for example, sideCount 4 gives steps of 0.35. The interval
	/// is never shorter than the 0.25 s the random pattern reaches at most, even when the
	/// subtracted rate passes the 1.5 s these patterns start from.
	/// </summary>
	private void SequenceSide(float spawnRate,bool sideRight, int iteration, int sideCount, int color, int rotation, int nextSequence)
	{
		if (spawnRate < 0.25f) { spawnRate = 0.25f; }
		// On the first call the start is the left edge (-0.7) when moving right, otherwise the
		// right edge.
		if (startOfSequence == 0)
		{
			startOfSequence = Time.time;
			spawnTime = Time.time + spawnRate;
			sideHelp = sideRight;
			changeSideHelp = false;
			if (sideRight)
				relativePosX = -0.7f;
			else
				relativePosX = 0.7f;
		}
		else if (iterationCounter == iteration)
		{
			// This is checked only from the second call on, and before the timer, so the pattern
			// hands over on the frame after its last counted block without waiting another
			// interval.
			sequence = nextSequence;
			iterationCounter = 0;
			startOfSequence = 0;
			sequenceGapTime = 0;
			return;
		}
		if (Time.time > spawnTime)
		{
			if (iterationCounter > 0)
			{
				// Before each move, the direction flips once sideCount counted moves have passed.
				if (iterationCounter % sideCount == 0)
				{
					sideHelp = !sideHelp;
					print ("Change Side");
				}
			}
			else
			{
				// The edge block is spawned without moving or counting, so iteration counts only
				// the moves. Case 2, with iteration 4 and sideCount 4, places blocks at -0.7,
				// -0.35, 0, 0.35 and 0.7.
				if (!changeSideHelp)  // to spawn first block of sequenc exact at
				{
					changeSideHelp = true;
					BlockSpawn( color, basePointOfBlock, topAnchor.position.x + relativePosX, topAnchor.position.y, rotation, basePowerOfBlock);
				 	spawnTime = Time.time + spawnRate;
					return;
				}
			}
			if (sideHelp)
			{
				relativePosX +=  10.0f /sideCount * 0.14f;
			}
			else
			{
				relativePosX -= 10.0f /sideCount * 0.14f;
			}
			BlockSpawn( color, basePointOfBlock, topAnchor.position.x + relativePosX, topAnchor.position.y, rotation, basePowerOfBlock);
		 	spawnTime = Time.time + spawnRate;
			iterationCounter ++;
		}
	}
	
	/// <summary>
	/// Makes the same walk as SequenceSide, without the interval floor, but the colour starts at
	/// colorBlock and steps red, green, blue, red after every block. Case 7 (start green, sideCount
	/// 2, iteration 6) zigzags -0.7, 0, 0.7, 0, -0.7, 0, 0.7 in green, blue, red, green, blue, red,
	/// green.
	/// </summary>
	private void SequenceSideNextColor(float spawnRate, bool sideRight, int iteration, int sideCount, int colorBlock, int rotation, int nextSequence)
	{
		if (startOfSequence == 0)
		{
			startOfSequence = Time.time;
			colorOfBlock = colorBlock;
			spawnTime = Time.time + spawnRate;
			sideHelp = sideRight;
			changeSideHelp = false;
			if (sideRight)
				relativePosX = -0.7f;
			else
				relativePosX = 0.7f;
		}
		else if (iterationCounter == iteration)
		{
			sequence = nextSequence;
			iterationCounter = 0;
			startOfSequence = 0;
			sequenceGapTime = 0;
			return;
		}
		if (Time.time > spawnTime)
		{
			if (iterationCounter > 0)
			{
				if (iterationCounter % sideCount == 0)
				{
					sideHelp = !sideHelp;
					print ("Change Side");
				}
			}
			else
			{
				if (!changeSideHelp)
				{
					changeSideHelp = true;
					BlockSpawn( colorOfBlock, basePointOfBlock, topAnchor.position.x + relativePosX, topAnchor.position.y, rotation, basePowerOfBlock);
					spawnTime = Time.time + spawnRate;
					if (colorOfBlock == (int)color.blue)
						colorOfBlock = (int)color.red;
					else 
						colorOfBlock ++;
					return;
				}
			}
			if (sideHelp)
				relativePosX +=  10.0f /sideCount * 0.14f;
			else
				relativePosX -= 10.0f /sideCount * 0.14f;
			BlockSpawn( colorOfBlock, basePointOfBlock, topAnchor.position.x + relativePosX, topAnchor.position.y, rotation, basePowerOfBlock);
			spawnTime = Time.time + spawnRate;
			if (colorOfBlock == (int)color.blue)
				colorOfBlock = (int)color.red;
			else 
				colorOfBlock ++;
			iterationCounter ++;
		}
	}
	
	
	/// <summary>
	/// When startOfSequence is 0, this schedules one power-up spawnAftertime later at a random x
	/// within 0.8. After spawning it clears startOfSequence, so the wait starts again while
	/// sequence stays on this power-up.
	/// </summary>
	private void PowerUpBlock(powerUpEnum powerUp, float spawnAftertime)
	{
		
		
		if (startOfSequence == 0)
		{
			startOfSequence = Time.time;
			spawnTime = Time.time + spawnAftertime;
		}
		
		if (Time.time > spawnTime)
		{
			relativePosX = Random.Range(-0.8f, 0.8f);
			rotationOfBlock = Random.Range(-40, 41);
			
			if (powerUp == powerUpEnum.Live)
			{
				// The enum value is passed as both colour and points, and the negative points mark
				// the object as a power-up for BlockVerticalTransfer.
				PowerUpSpawn( (int)powerUpEnum.Live, (int)powerUpEnum.Live, topAnchor.position.x + relativePosX, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			}
			else if (powerUp == powerUpEnum.Shield)
			{
				PowerUpSpawn( (int)powerUpEnum.Shield, (int)powerUpEnum.Shield, topAnchor.position.x + relativePosX, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			}
			else if (powerUp == powerUpEnum.ColoringRed)
			{
				PowerUpSpawn( (int)powerUpEnum.ColoringRed, (int)powerUpEnum.ColoringRed, topAnchor.position.x + relativePosX, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			}
			else if (powerUp == powerUpEnum.ColoringGreen)
			{
				PowerUpSpawn( (int)powerUpEnum.ColoringGreen, (int)powerUpEnum.ColoringGreen, topAnchor.position.x + relativePosX, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			}
			else if (powerUp == powerUpEnum.ColoringBlue)
			{
				PowerUpSpawn( (int)powerUpEnum.ColoringBlue, (int)powerUpEnum.ColoringBlue, topAnchor.position.x + relativePosX, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			}
			
			startOfSequence = 0;
			return;
		}
	}
	
	
	/// <summary>
	/// Spawns blocks at the fixed offset relativePosX, a parameter that hides the field of that
	/// name, cycling colours from red; it hands over once duration seconds have passed since its
	/// start. Case 3 at 1.6 s intervals spawns at 1.6, 3.2 and 4.8 s, then ends after 6 s.
	/// </summary>
	private void SimpleSpawnNextColor(float spawnRate, int rotation, float duration, float relativePosX, int nextSequence)
	{
		if (startOfSequence == 0)
		{
			colorOfBlock = (int)color.red;
			rotationOfBlock = rotation;
			startOfSequence = Time.time;
			spawnTime = Time.time + spawnRate;
		}
		else if (startOfSequence + duration < Time.time)
		{
			sequence = nextSequence;
			startOfSequence = 0;
			sequenceGapTime = 0;
			return;
		}
		
		if (Time.time > spawnTime)
		{
			BlockSpawn( colorOfBlock, basePointOfBlock, topAnchor.position.x + relativePosX, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			spawnTime = Time.time + spawnRate;
			if (colorOfBlock == (int)color.blue)
				colorOfBlock = (int)color.red;
			else 
				colorOfBlock ++;
		}
		
	}
	
	/// <summary>
	/// Like the duration overload but counts blocks: each spawn increments iterationCounter, and
	/// the pattern hands over on the frame after the block that reaches iteration.
	/// </summary>
	private void SimpleSpawnNextColor(float spawnRate, int rotation, int iteration, float relativePosX, int nextSequence)
	{
		if (startOfSequence == 0)
		{
			colorOfBlock = (int)color.red;
			rotationOfBlock = rotation;
			startOfSequence = Time.time;
			spawnTime = Time.time + spawnRate;
		}
		else if (iterationCounter == iteration)
		{
			sequence = nextSequence;
			iterationCounter = 0;
			startOfSequence = 0;
			sequenceGapTime = 0;
			return;
		}
		
		if (Time.time > spawnTime)
		{
			BlockSpawn( colorOfBlock, basePointOfBlock, topAnchor.position.x + relativePosX, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			spawnTime = Time.time + spawnRate;
			if (colorOfBlock == (int)color.blue)
				colorOfBlock = (int)color.red;
			else 
				colorOfBlock ++;
			iterationCounter ++;
		}
	}
	
	/// <summary>
	/// Each tick spawns a row at x -0.5, 0 and +0.5, stepping the colour down after each block (red
	/// wraps to blue), then steps once more, so the next row starts one colour lower. The start
	/// colour is whatever colorOfBlock holds: starting green, rows read green-red-blue, then
	/// red-blue-green.
	/// </summary>
	private void SpawnThreeAtOnce(float spawnRate, int rotation, int firstColor, int iteration, int nextSequence)
	{
		if (startOfSequence == 0)
		{
			rotationOfBlock = rotation;
			startOfSequence = Time.time;
			spawnTime = Time.time + spawnRate;
		}
		else if (iterationCounter == iteration)
		{
			sequence = nextSequence;
			iterationCounter = 0;
			startOfSequence = 0;
			sequenceGapTime = 0;
			return;
		}
		
		if (Time.time > spawnTime)
		{
			BlockSpawn( colorOfBlock, basePointOfBlock, topAnchor.position.x - 0.5f, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			
			if (colorOfBlock == (int)color.red)
				colorOfBlock = (int)color.blue;
			else
				colorOfBlock --;
			BlockSpawn( colorOfBlock, basePointOfBlock, topAnchor.position.x, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			
			if (colorOfBlock == (int)color.red)
				colorOfBlock = (int)color.blue;
			else
				colorOfBlock --;
			BlockSpawn( colorOfBlock, basePointOfBlock, topAnchor.position.x + 0.5f, topAnchor.position.y, rotationOfBlock, basePowerOfBlock);
			
			if (colorOfBlock == (int)color.red)
				colorOfBlock = (int)color.blue;
			else
				colorOfBlock --;
			
			spawnTime = Time.time + spawnRate;
			if (colorOfBlock == (int)color.red)
				colorOfBlock = (int)color.blue;
			else
				colorOfBlock --;
			iterationCounter ++;
		}
	}
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Gives the new block the final speed power + addPowerOfBlock and sets its velocity to that
	/// speed along the block's own down axis, so the rotation tilts the fall. With difficulty 1 at
	/// the start, 1.0 + 0.4 gives 1.4 units per second.
	/// </summary>
	private void BlockSpawn(int color, int points, float posX, float posY, float rotZ, float power)
	{
		block = Instantiate(blockPrefab, new Vector3(posX, posY, 0), Quaternion.Euler(0, 0, rotZ)) as Transform;
		block.GetComponent<Block>().color = color;
		block.GetComponent<Block>().points = points;
		block.GetComponent<Block>().power = power + addPowerOfBlock;
		block.rigidbody.velocity = block.transform.TransformDirection(new Vector3( 0, -(power + addPowerOfBlock), 0)); 
	}
	
	/// <summary>
	/// Same as BlockSpawn but uses powerUpPrefab; callers pass the negative enum value as points.
	/// </summary>
	private void PowerUpSpawn(int color, int points, float posX, float posY, float rotZ, float power)
	{
		block = Instantiate(powerUpPrefab, new Vector3(posX, posY, 0), Quaternion.Euler(0, 0, rotZ)) as Transform;
		block.GetComponent<Block>().color = color;
		block.GetComponent<Block>().points = points;
		block.GetComponent<Block>().power = power + addPowerOfBlock;
		block.rigidbody.velocity = block.transform.TransformDirection(new Vector3( 0, -(power + addPowerOfBlock), 0)); 
	}
	
	/// <summary>
	/// Returns true when a and b differ by strictly less than tolerance; 1.0 and 1.05 with
	/// tolerance 0.1 pass.
	/// </summary>
	private bool IsApproximately(float a, float b, float tolerance) 
	{
		return Mathf.Abs(a - b) < tolerance;
	}
}
