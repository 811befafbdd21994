/*
 * Runs one colored catcher: it judges each block that enters its trigger, updates the shared
 * PlayerGame statistics, and tracks its own lives, shield and color. OnTriggerEnter passes the
 * collider to CollisionManager, which reads a Block in STANDARD mode and a MusicBlock otherwise,
 * and always ends by disabling and fading that block. Losing or gaining a life only changes
 * liveOfCatcher; Update sees it differ from tempLive and slides the catcher toward the height for
 * that count, and the move helpers copy liveOfCatcher into tempLive once there. Settling at the
 * 0-lives height sets _GameManager.gameEnded, and finishing a rise sets _GameManager.startGame.
 */
using UnityEngine;
using tk2dRuntime.TileMap;


public class Catcher : MonoBehaviour
{
    /// <summary>
    /// Compared with each block's color in CollisionManager and rewritten by the color-change
    /// blocks; it also picks which red, green or blue counters a catch or miss increments.
    /// </summary>
    public int colorOfCatcher = 1; //colors: 0-red 1-green 2-blue; 
    //
    // EFEKTY KTORE BRZDEA CATCHER
    //
    public bool shieldActive = false;
    /// <summary>
    /// Its BackGroundCatcher component receives delayed decraseLiveAfterTime or
    /// increseLiveAfterTime calls by name on life changes, and is reset first in ResetCatcher.
    /// </summary>
    public Transform backGroundCatcher; // Backgorund catchera - zavisle od nasledujuceho < 3lives
    public Transform[] catchersInThisColor;
    /// <summary>
    /// Switched on and played forward by ActiveShield, played backward and switched off 0.6 s later
    /// by DisactiveShield.
    /// </summary>
    public Transform shieldAnimation;
    /// <summary>
    /// Restarted on every correct scoring catch by BlockScoreAnimation; it needs an Animation
    /// component with a clip named ScoreAnimation.
    /// </summary>
    public Transform scoreAnimation;


    //
    //  ZIVOTY A POHYB CATCHERA
    //
	public int liveOfCatcher = 3;
	/// <summary>
	/// Life count the catcher's height last settled at. It starts at 4, which never equals
	/// liveOfCatcher (at most 3), so the first frames run case 3 and lift the catcher; ResetCatcher
	/// sets 4 again for the same reason.
	/// </summary>
	private int tempLive = 4;
    /// <summary>
    /// Set from the streak and used only when a color-change block whose target is the current
    /// color is caught; ResetCatcher puts it back to 1.
    /// </summary>
    private int multiplier = 1;
    /// <summary>
    /// Downward slide speed in local units per second; Update always rises at a fixed 0.5 instead.
    /// </summary>
    public float speed = 1.0f;

	//
	//	BLOCK A PARTICLES 
	//
	private Block actualBlock;
	/// <summary>
	/// Particle prefabs indexed by block color 0, 1, 2, spawned at the block on a miss.
	/// </summary>
	public Transform[] BlockParticles; 
    private MusicBlock actualMusicBlock;


	void Update()
	{   
		// Nothing moves while the settled count matches the current one; the move helpers end a
		// move by writing tempLive.
		if (tempLive != liveOfCatcher) 
		{
			// Target heights per life count are 3 → 0.24, 2 → 0.04, 1 → -0.16, 0 → -0.36, spaced
			// 0.2 apart. Case 1 only sinks: if energy lifts 0 lives to 1, the catcher is already
			// below -0.16, so MoveObjectDown snaps it up there in a single frame.
			switch(liveOfCatcher)
			{
			case 3:
                    MoveObjectUp(0.24f,0.5f);
				break;
			case 2:
				// tempLive 1 here means energy raised 1 life to 2, so the catcher rises; coming
				// from 3 it sinks at speed.
				if (tempLive == 1)
				{
                    MoveObjectUp(0.04f, 0.5f);
				} 
				else 
				{
					MoveObjectDown(0.04f,speed);	
				}
				break;
			case 1:
					MoveObjectDown(-0.16f,speed);
				break;
			case 0:
					MoveObjectDown(-0.36f,speed);
				break;
			}
		}
	}

	/// <summary>
	/// Judges one block that hit this catcher. A block of the catcher's color with nonzero points
	/// scores; a different-colored block with positive points is a miss that resets the streak,
	/// lowers PlayerGame.multiplier by one step and takes a life or the shield; a different-colored
	/// block with zero or negative points is a special block chosen by its points value. Both mode
	/// branches have this same shape, and other must carry a Block in STANDARD mode or a MusicBlock
	/// otherwise.
	/// </summary>
	public void CollisionManager(Collider other)
	{
        if (_GameManager.gameMode == GameMode.STANDARD)
        {
            actualBlock = other.GetComponent<Block>();
            // When colors match, any nonzero points, negative ones included, take the scoring
            // path; only mismatched blocks reach the special-block switch below.
            if (this.colorOfCatcher == actualBlock.color)
            {
                if (actualBlock.points != 0)
                {
                    MasterAudio.PlaySound("slido_blockTonesCorrect");
                    BlockScoreAnimation();
                    switch (this.colorOfCatcher)
                    {
                        case 0: PlayerGame.blockCorectCountRed++; break;
                        case 1: PlayerGame.blockCorectCountGreen++; break;
                        case 2: PlayerGame.blockCorectCountBlue++; break;
                    }
                    // The streak counts consecutive good catches, and higestStreak keeps its peak
                    // after a miss resets streak to 0.
                    PlayerGame.streak++;
                    if (PlayerGame.streak > PlayerGame.higestStreak) { PlayerGame.higestStreak = PlayerGame.streak; }
                    // Example: 10 points with PlayerGame.multiplier at 3 add 30.
                    PlayerGame.score = PlayerGame.score + (actualBlock.points * PlayerGame.multiplier);
                }

                // This cleanup runs for every matched block, scoring or not: turning off the
                // collider keeps the block from triggering again, and its velocity is multiplied
                // by 6 while it fades.
                other.collider.enabled = false;
                other.renderer.enabled = false;
                actualBlock.ExeuteFade();
				other.rigidbody.velocity = other.rigidbody.velocity * 6;
            }
            else
            {
                // A miss counts against the catcher's color, while the particles take the block's
                // color.
                if (actualBlock.points > 0)
                {
					InstanteParticle(actualBlock.color, other.transform.position);
                    MasterAudio.PlaySound("slido_tones_wrong");
                    switch (this.colorOfCatcher)
                    {
                        case 0: PlayerGame.blockFailedCountRed++; break;
                        case 1: PlayerGame.blockFailedCountGreen++; break;
                        case 2: PlayerGame.blockFailedCountBlue++; break;
                    }
                    PlayerGame.streak = 0;
                    // Each miss removes one step, never going below 1.
                    if (PlayerGame.multiplier > 1) { PlayerGame.multiplier--; }
                    // An active shield absorbs this loss and is used up. A catcher already at 0
                    // lives, still sinking, loses no more.
                    if (shieldActive == false && liveOfCatcher > 0)
                    {
                        if (_GameManager.vibration) { Handheld.Vibrate(); }
                        liveOfCatcher--;
                        // uprava brzdy
                        if (_GameManager.gameMode == GameMode.STANDARD)
                        {
                            // While lives remain the background is updated after 0.8 s; on the
                            // last life it follows after only 0.1 s.
                            if (this.liveOfCatcher > 0)
                            {
                                backGroundCatcher.GetComponent<BackGroundCatcher>().Invoke("decraseLiveAfterTime", 0.8f);
                            }
                            else
                            {
                                backGroundCatcher.GetComponent<BackGroundCatcher>().Invoke("decraseLiveAfterTime", 0.1f);
                            }
                        }
                    }
                    else if (shieldActive)
                    {
                        DisactiveShield(); // disaktivuje shiled ak ho mal 
                    }
                }
                else
                {
                    // Values are -1 energy, -2 shield, and -10, -11, -12 for turning the catcher
                    // red, green or blue. Any other value, 0 included, only reaches the cleanup
                    // below.
                    switch (actualBlock.points)
                    {
                        //
                        //	   ENERGY
                        //

                        case -1: if (this.liveOfCatcher < 3)
                            {
                                // At 3 lives energy has no effect beyond the shared cleanup, so
                                // lives never exceed 3.
                                if (MainMenu.GooglePlayGamesAuthStatus) { GooglePlayGamesManager.IncrementAchievement(GameIds.Achievements.Catch10Energy, 1); }
                                MasterAudio.PlaySound("powerup");
                                this.liveOfCatcher++;
                                // Moves up from the count below even if the last loss has not settled yet.
                                tempLive = liveOfCatcher - 1;
                                if (_GameManager.gameMode == GameMode.STANDARD) { backGroundCatcher.GetComponent<BackGroundCatcher>().Invoke("increseLiveAfterTime", 0.8f); }
                            }
                            break;

                        //
                        //       SHIELD
                        //
                        case -2:
                            // The achievement step and sound happen even when a shield is already
                            // up and ActiveShield is skipped; shields do not stack.
                            if (MainMenu.GooglePlayGamesAuthStatus) { GooglePlayGamesManager.IncrementAchievement(GameIds.Achievements.Catch10Shield, 1); }
                            MasterAudio.PlaySound("shield");
                            if (this.shieldActive == false) { ActiveShield(); }
                            break;

                        //
                        //      COLOR CHANGE  
                        //
                        case -10: if (this.colorOfCatcher == 0)
                            {
                                // The target color is already the catcher's own, so the block
                                // counts as a correct red catch and scores instead of changing
                                // anything.
                                PlayerGame.blockCorectCountRed++;
                                PlayerGame.streak++;
                                if (PlayerGame.streak > PlayerGame.higestStreak) { PlayerGame.higestStreak = PlayerGame.streak; }
                                // This local multiplier is separate from PlayerGame.multiplier.
                                // Streak 0–9 gives 1, 10–19 gives 2, 20–29 gives 3 and 30–39 gives
                                // 4. At 40 or more the previous value is kept, so a streak of 25
                                // gives 3. The block's points are negative, so the score rises by
                                // their size.
                                if (PlayerGame.streak < 10) { multiplier = 1; } else if (PlayerGame.streak < 20) { multiplier = 2; } else if (PlayerGame.streak < 30) { multiplier = 3; } else if (PlayerGame.streak < 40) { multiplier = 4;}
                                // Example: with the streak just raised to 12 and points -10,
                                // multiplier is 2 and the score rises by 20.
                                PlayerGame.score = PlayerGame.score + (-actualBlock.points * multiplier);
                            }
                            else
                            {
                                // A different target color is stopped by an active shield, which
                                // is used up and the color kept; otherwise color and sprite
                                // switch. The streak is not touched either way.
                                if (this.shieldActive) { DisactiveShield(); } else { this.colorOfCatcher = 0; this.gameObject.GetComponent<tk2dSprite>().SetSprite("catcherRed"); }
                            }
                            break;
                        case -11: if (this.colorOfCatcher == 1)
                            {
                                PlayerGame.blockCorectCountGreen++;
                                PlayerGame.streak++;
                                if (PlayerGame.streak > PlayerGame.higestStreak) { PlayerGame.higestStreak = PlayerGame.streak; }
                                if (PlayerGame.streak < 10) { multiplier = 1; } else if (PlayerGame.streak < 20) { multiplier = 2; } else if (PlayerGame.streak < 30) { multiplier = 3; } else if (PlayerGame.streak < 40) { multiplier = 4; }
                                PlayerGame.score = PlayerGame.score + (-actualBlock.points * multiplier);
                            }
                            else
                            {
                                // Same rule for green: an active shield is spent, otherwise the
                                // catcher turns to color 1.
                                if (this.shieldActive) { DisactiveShield(); } else { this.colorOfCatcher = 1; this.gameObject.GetComponent<tk2dSprite>().SetSprite("catcherGreen"); }
                            }
                            break;
                        
                        case -12: if (this.colorOfCatcher == 2)
                            {
                                PlayerGame.blockCorectCountBlue++;
                                PlayerGame.streak++;
                                if (PlayerGame.streak > PlayerGame.higestStreak) { PlayerGame.higestStreak = PlayerGame.streak; }
                                if (PlayerGame.streak < 10) { multiplier = 1; } else if (PlayerGame.streak < 20) { multiplier = 2; } else if (PlayerGame.streak < 30) { multiplier = 3; } else if (PlayerGame.streak < 40) {multiplier = 4;}
                                PlayerGame.score = PlayerGame.score + (-actualBlock.points * multiplier);
                            }
                            else
                            {
                                // Same rule for blue: an active shield is spent, otherwise the
                                // catcher turns to color 2.
                                if (this.shieldActive) { DisactiveShield(); } else { this.colorOfCatcher = 2; this.gameObject.GetComponent<tk2dSprite>().SetSprite("catcherBlue"); }
                            }
                            break;
                    }
                }

                // The same cleanup runs after every mismatched block, whether it was a miss, a
                // special block or had no effect.
                other.collider.enabled = false;
                other.renderer.enabled = false;
                actualBlock.ExeuteFade();
				other.rigidbody.velocity = other.rigidbody.velocity * 6;
            }

        } //END Standard GameMode


        else 
        {
			// Any mode other than STANDARD reads a MusicBlock; the rules mirror the standard
			// branch, but a correct catch plays the block's own notes in place of the fixed
			// correct-catch sound.
			actualMusicBlock = other.GetComponent<MusicBlock>();
			if (this.colorOfCatcher == actualMusicBlock.color)
			{
				if (actualMusicBlock.points != 0)
				{
					actualMusicBlock.PlayNotes();
					BlockScoreAnimation();
					switch (this.colorOfCatcher)
					{
					case 0: PlayerGame.blockCorectCountRed++; break;
					case 1: PlayerGame.blockCorectCountGreen++; break;
					case 2: PlayerGame.blockCorectCountBlue++; break;
					}
					PlayerGame.streak++;
					if (PlayerGame.streak > PlayerGame.higestStreak) { PlayerGame.higestStreak = PlayerGame.streak; }
					PlayerGame.score = PlayerGame.score + (actualMusicBlock.points * PlayerGame.multiplier);
				}
				
				other.collider.enabled = false;
				other.renderer.enabled = false;
				actualMusicBlock.ExeuteFade();
				other.rigidbody.velocity = other.rigidbody.velocity * 6;
			}
			else
			{
				if (actualMusicBlock.points > 0)
				{
					InstanteParticle(actualMusicBlock.color, other.transform.position);
					MasterAudio.PlaySound("slido_tones_wrong");
					switch (this.colorOfCatcher)
					{
					case 0: PlayerGame.blockFailedCountRed++; break;
					case 1: PlayerGame.blockFailedCountGreen++; break;
					case 2: PlayerGame.blockFailedCountBlue++; break;
					}
					PlayerGame.streak = 0;
					if (PlayerGame.multiplier > 1) { PlayerGame.multiplier--; }
					if (shieldActive == false && liveOfCatcher > 0)
					{
						if (_GameManager.vibration) { Handheld.Vibrate(); }
						liveOfCatcher--;
						// uprava brzdy
						if (_GameManager.gameMode == GameMode.STANDARD)
						{
							if (this.liveOfCatcher > 0)
							{
								backGroundCatcher.GetComponent<BackGroundCatcher>().Invoke("decraseLiveAfterTime", 0.8f);
							}
							else
							{
								backGroundCatcher.GetComponent<BackGroundCatcher>().Invoke("decraseLiveAfterTime", 0.1f);
							}
						}
					}
					else if (shieldActive)
					{
						DisactiveShield(); // disaktivuje shiled ak ho mal 
					}
				}
				else
				{
					switch (actualMusicBlock.points)
					{
						//
						//	   ENERGY
						//
						
					case -1: if (this.liveOfCatcher < 3)
						{
                            if (MainMenu.GooglePlayGamesAuthStatus) { GooglePlayGamesManager.IncrementAchievement(GameIds.Achievements.Catch10Energy, 1); }
							MasterAudio.PlaySound("powerup");
							this.liveOfCatcher++;
							// As in the standard branch, tempLive is set one below the new count
							// so Update rises from the lower height.
							tempLive = liveOfCatcher - 1;
							if (_GameManager.gameMode == GameMode.STANDARD) { backGroundCatcher.GetComponent<BackGroundCatcher>().Invoke("increseLiveAfterTime", 0.8f); }
						}
						break;
						
						//
						//       SHIELD
						//
					case -2:
                            if (MainMenu.GooglePlayGamesAuthStatus) { GooglePlayGamesManager.IncrementAchievement(GameIds.Achievements.Catch10Shield, 1); }
						MasterAudio.PlaySound("shield");
						if (this.shieldActive == false) { ActiveShield(); }
						break;
						
						//
						//      COLOR CHANGE  
						//
					case -10: if (this.colorOfCatcher == 0)
						{
							// Same color-change rules as the standard branch, scoring with the
							// streak-based local multiplier.
							PlayerGame.blockCorectCountRed++;
							PlayerGame.streak++;
							if (PlayerGame.streak > PlayerGame.higestStreak) { PlayerGame.higestStreak = PlayerGame.streak; }
							if (PlayerGame.streak < 10) { multiplier = 1; } else if (PlayerGame.streak < 20) { multiplier = 2; } else if (PlayerGame.streak < 30) { multiplier = 3; } else if (PlayerGame.streak < 40) { multiplier = 4;}
							PlayerGame.score = PlayerGame.score + (-actualMusicBlock.points * multiplier);
						}
						else
						{
							if (this.shieldActive) { DisactiveShield(); } else { this.colorOfCatcher = 0; this.gameObject.GetComponent<tk2dSprite>().SetSprite("catcherRed"); }
						}
						break;
					case -11: if (this.colorOfCatcher == 1)
						{
							PlayerGame.blockCorectCountGreen++;
							PlayerGame.streak++;
							if (PlayerGame.streak > PlayerGame.higestStreak) { PlayerGame.higestStreak = PlayerGame.streak; }
							if (PlayerGame.streak < 10) { multiplier = 1; } else if (PlayerGame.streak < 20) { multiplier = 2; } else if (PlayerGame.streak < 30) { multiplier = 3; } else if (PlayerGame.streak < 40) { multiplier = 4;}
							PlayerGame.score = PlayerGame.score + (-actualMusicBlock.points * multiplier);
						}
						else
						{
							if (this.shieldActive) { DisactiveShield(); } else { this.colorOfCatcher = 1; this.gameObject.GetComponent<tk2dSprite>().SetSprite("catcherGreen"); }
						}
						break;
						
					case -12: if (this.colorOfCatcher == 2)
						{
							PlayerGame.blockCorectCountBlue++;
							PlayerGame.streak++;
							if (PlayerGame.streak > PlayerGame.higestStreak) { PlayerGame.higestStreak = PlayerGame.streak; }
							if (PlayerGame.streak < 10) { multiplier = 1; } else if (PlayerGame.streak < 20) { multiplier = 2; } else if (PlayerGame.streak < 30) { multiplier = 3; } else if (PlayerGame.streak < 40) {multiplier = 4;}
							PlayerGame.score = PlayerGame.score + (-actualMusicBlock.points * multiplier);
						}
						else
						{
							if (this.shieldActive) { DisactiveShield(); } else { this.colorOfCatcher = 2; this.gameObject.GetComponent<tk2dSprite>().SetSprite("catcherBlue"); }
						}
						break;
					}
				}
				
				other.collider.enabled = false;
				other.renderer.enabled = false;
				actualMusicBlock.ExeuteFade();
				other.rigidbody.velocity = other.rigidbody.velocity * 6;
			}
        } //END Music GameMode
	}
	
	/// <summary>
	/// Unity calls this when another collider enters this object's trigger collider.
	/// </summary>
	void OnTriggerEnter(Collider other) 
	{
		CollisionManager(other);
	}
	
	/// <summary>
	/// Each frame moves the catcher down by speed × Time.deltaTime, for example about 0.017 per
	/// frame at speed 1.0 and 60 fps, until it is no longer above destinationY; then it snaps
	/// exactly onto the target, dropping any overshoot, and ends the move by syncing tempLive.
	/// </summary>
	void MoveObjectDown(float destinationY, float speed)
	{
		if (this.transform.localPosition.y > destinationY) 
		{
			speed = speed * -1; //convert speed to negative
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + speed * Time.deltaTime, 0 ); // moves catcher
		}
		else 
		{
			this.transform.localPosition = new Vector3(transform.localPosition.x,destinationY,0);
			tempLive = liveOfCatcher;
			// The game ends only when the sink to the 0-lives height is finished, not at the
			// moment the last life is lost.
			if(tempLive == 0){
				_GameManager.gameEnded = true; // UI Manager ukaze porazku
			}
		}
	}
	
	/// <summary>
	/// Mirror of MoveObjectDown: speed is negated and then subtracted, so the catcher rises by
	/// speed × Time.deltaTime per frame. On arrival it sets _GameManager.startGame on every rise,
	/// including one after an energy pickup, not just the first.
	/// </summary>
	void MoveObjectUp(float destinationY, float speed)
	{
		if (this.transform.localPosition.y < destinationY) 
		{
			speed = speed * -1; //convert speed to negative
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - speed * Time.deltaTime, 0 ); // moves catcher
		}
		else 
		{
			this.transform.localPosition = new Vector3(transform.localPosition.x,destinationY,0);
			_GameManager.startGame = true;
			tempLive = liveOfCatcher;
		}
	}
	
	/// <summary>
	/// Shows the score object and restarts its clip from time 0 at double speed, so quick
	/// consecutive catches replay it from the start.
	/// </summary>
	public void BlockScoreAnimation()  
	{
		scoreAnimation.gameObject.SetActive(true);
		scoreAnimation.animation["ScoreAnimation"].speed = 2f;
		scoreAnimation.animation["ScoreAnimation"].time = 0;
		scoreAnimation.animation.Play("ScoreAnimation");
	}
	
	/// <summary>
	/// Cancelling the pending DisactiveShieldAnimation keeps a hide scheduled by an earlier
	/// DisactiveShield from switching off this new shield's object.
	/// </summary>
	public void ActiveShield() 
	{
		CancelInvoke("DisactiveShieldAnimation");
		shieldAnimation.gameObject.SetActive(true);
		shieldAnimation.animation["ShieldAnimation"].speed = 1f;
		shieldAnimation.animation["ShieldAnimation"].time= 0;
		shieldAnimation.animation.Play("ShieldAnimation");
		shieldActive = true;
	}
	
	/// <summary>
	/// Plays the shield animation backwards from its end and hides it 0.6 s later, unless a new
	/// shield comes first. The flag clears at once, so the very next wrong catch costs a life.
	/// ResetCatcher calls this even with no shield up.
	/// </summary>
	public void DisactiveShield()
	{
		// Speed -1 with time set to the clip length plays it in reverse from its last frame.
		shieldAnimation.animation["ShieldAnimation"].speed = -1f;
		shieldAnimation.animation["ShieldAnimation"].time= shieldAnimation.animation["ShieldAnimation"].length;
		shieldAnimation.animation.Play("ShieldAnimation");
		this.Invoke("DisactiveShieldAnimation",0.6f);
		shieldActive = false;
	}
	
	/// <summary>
	/// Called by name through Invoke; it only hides the object, since shieldActive is already false
	/// by then.
	/// </summary>
	void DisactiveShieldAnimation()
	{
		shieldAnimation.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Restores the start state: background first, then 3 lives, shield off, local multiplier 1,
	/// and the catcher at -0.36, the 0-lives height. tempLive 4 then makes Update raise it to 0.24,
	/// where MoveObjectUp sets _GameManager.startGame.
	/// </summary>
	public void ResetCatcher()
	{
		backGroundCatcher.GetComponent<BackGroundCatcher>().ResetBackgroundCatcher();
		this.liveOfCatcher = 3;
		DisactiveShield();
		this.tempLive = 4;
		this.multiplier = 1;
		this.transform.localPosition = new Vector3(transform.localPosition.x, -0.36f, 0); //catchery zacinaju single part na columne!!
	}
	
	/// <summary>
	/// Spawns a copy of the particle prefab for the block's color at the hit point, turned 270
	/// degrees about X; colorOfBlock must be a valid index into BlockParticles.
	/// </summary>
	void InstanteParticle(int colorOfBlock, Vector3 position) // colorOfBloc 0-red 1-green 2-blue
	{
		Instantiate(BlockParticles[colorOfBlock].gameObject, position , Quaternion.Euler(270,0,0));
	}
}
