/*
 * Runs the player in an endless runner. After a three-second countdown it pushes a rigidbody
 * forward at PlayerVelocity every frame and steers the child myplayer sideways, either by phone
 * tilt or toward one of three lanes. Mouse or touch drags become turns, jumps and rolls. Update
 * reads input, casts a ray down to find ground, ticks the shield and bonus timers, and ramps speed
 * back up after a restart. Triggers and collisions send obstacles to Fall and pickups to the coin
 * and power-up handling. Invulnerability is Physics.IgnoreLayerCollision between layer 8 and
 * layers 9 and 12: shields, bonus, rolls and restarts turn it on, and timers or coroutines turn it
 * off; Fall stops the run and Restart2 resumes it.
 */
using UnityEngine;
using System.Collections;

public class PlyerMStright : MonoBehaviour {

	public GameObject Coineffect;
	private int tapDistance;
	public AudioClip fallClip;
	public AudioClip PowerUpClip;
	public AudioClip magnetClip;
	public AudioClip coinClip;
	public AudioClip jumpClip;
	public AudioClip runClip;
	public AudioClip slideClip;
	public AudioClip loopcoinClip;
	public GameObject bodyMesh;
	public Material[] bodyMatArray;
	private GameObject testCoin;
	private GameObject PoweUp;
	public GameObject skidMarks;
	public Animator anim;
	private float force = 1000f;
	public float speed = 1f;
	public Transform center;
	private Vector3 axis = Vector3.up;
	/// <summary>
	/// Static handle set in Start so other scripts can reach the player; if several instances
	/// start, the last one wins.
	/// </summary>
	public static PlyerMStright playerStraight;
	private int turnRight;
	private int turnLeft;
	public GameObject L;
	public GameObject R;
	public bool StopRun;
	public bool showKeyPop;
	public bool isGround;
	/// <summary>
	/// Three lane targets at x = -14, 0 and 14. currentIndex picks one, and the turn methods keep
	/// it within 0..2; only each entry's x is read later.
	/// </summary>
	private Vector3[] positionArray;
	/// <summary>
	/// Starts at 1, the centre lane; Restart2 sets it back to 1.
	/// </summary>
	private int currentIndex = 1;
	public float PlayerVelocity = 70f;
	/// <summary>
	/// Pixels a press must travel before it counts as a swipe. Start replaces the default with a
	/// thirtieth of the screen width, e.g. 32 px on a 960-wide screen.
	/// </summary>
	private float minimumDrag = 20f;
	private Ray ray;
	private LoopTrackCs lt;
	private bool feltDown;
	public ParticleEmitter waterPartcls ;
	private float dragX ;
	private float dragY ;
	private float absDragX ;
	private float absDragY ;
	/// <summary>
	/// Limits each press to one gesture: it is set on press and release, and cleared as soon as a
	/// swipe fires, so dragging further while held does nothing more.
	/// </summary>
	private bool canPlayerMove;
    public float boosttime = 8f;
	public bool StrightMove;
	public bool RightMove;
	public bool LeftMove;
	/// <summary>
	/// Half-width of the track in world x; tilt steering and lane positions both stay within ±14.
	/// </summary>
	private float maxXlimit =14f;
	private float minXlimit = -14f;
	/// <summary>
	/// Tilt steering target, derived from accelerometer x in Update.
	/// </summary>
	private float xMove;
	public float tiltX;
    public GUIText xMoveText;
    public float maxRotationAngle = 170f;
    public float minRotationAngle = -170f;

    private Quaternion oldRotation;
    private Quaternion newRotation;
    public Transform rotateAroundTransform;
    public float minimumAcceleration = 0.1f;
    public float rotationSpeed = 20f;
    private Vector3 dir;

    private int prevTime;
    public bool tiltMove = true;
    public GameObject flames;
    public GameObject shieldObj;
    public GameObject coin3DText;
    private float timerCount = 4f;
    private Vector3 fallPos;
    private bool isOnJump;
    private bool isRestarted;
    public static bool runningfirst;
    /// <summary>
    /// Speed the post-restart ramp climbs back to; Restart2 raises it only when the run was faster
    /// than 70.
    /// </summary>
    private float oldVelocity = 70f;
    private float spee = 1f;
    private bool moveIt = true;
    private float maxJumpHeight = 10f;
    private float jumpSpeed = 7f;
    private float fallSpeed = 12f;    
    private bool activeInput;
    private Vector2 currentPos;  
	public GameObject myplayer;
    private bool InAir;
    private float groundHeight;
    private Vector3 groundPos;
    public bool inputJump;
    private float tempBoosterSpeed;
    /// <summary>
    /// Read by Roll and by the Box005 collision; neither rolls nor that crash apply while it is
    /// set.
    /// </summary>
    public static bool boosterEnabled;
    public bool shield;
    public bool shortShield;
    public bool bonusLevel;
    public float magnettime = 10f;
    private Vector3 playerRestore;
    private Vector3 playerRestore2;
    private int restoreIndex;
    public float ShieldTime = 10f;
    public float ShortShieldTime = 5f;
    public float BonusTime = 12f;
    /// <summary>
    /// While true, coin pickups play no coin sound; stoploopsound clears it 0.2 s after being
    /// started.
    /// </summary>
    private bool playlooptrack;
    /// <summary>
    /// Picked-up trigger items are moved 100 units back in z. Since the player runs toward +z, this
    /// puts them behind the player instead of destroying them.
    /// </summary>
    private Vector3 powerUpsAway = new Vector3(0, 0, 100);

    public static bool gototry = false;

    /// <summary>
    /// Resets power-up state and builds the lane targets from myplayer's current position. It
    /// caches the singleton and screen-relative thresholds and schedules startGame. StopRun stays
    /// true until then, so Update does no movement during the countdown.
    /// </summary>
    void Start()
    {
        shield = false;
        shortShield = false;
        bonusLevel = false;
        skidMarks.SetActive(false); 
        tiltMove = true; 
        boosttime = 10f;
        // Restores normal time so the countdown and physics run at full speed.
        Time.timeScale = 1;        
        StopRun = true;

        positionArray = new Vector3[3] { new Vector3(minXlimit, myplayer.transform.position.y, myplayer.transform.position.z), new Vector3(0, myplayer.transform.position.y, myplayer.transform.position.z), new Vector3(maxXlimit, myplayer.transform.position.y, myplayer.transform.position.z) };
        playerStraight = this;
        tapDistance = Screen.width / 20;
        minimumDrag = Screen.width / 30;
        waterPartcls = LoopTrackCs.looptrackCs.waterDrops; 
		feltDown = false;
		testCoin = GameObject.FindGameObjectWithTag ("Coin");
        RightMove = false;
		LeftMove=false;
        StrightMove = false;
        // Start throws if no object named XMoveText exists, because the lookup result is
        // dereferenced at once.
        xMoveText = GameObject.Find("XMoveText").guiText;
        oldRotation = transform.rotation;
        // Three seconds matches the countdown: timerCount falls from 4 to 1 over exactly that
        // time.
        Invoke("startGame", 3.0f);
        // Collision with layers 9 and 12 is a global physics setting, so it is switched back on
        // here to start without invulnerability.
        Physics.IgnoreLayerCollision(8, 9, false);
        Physics.IgnoreLayerCollision(8, 12, false);

    }

    /// <summary>
    /// Run by Invoke from Start. Setting StrightMove and clearing StopRun is what lets Update steer
    /// the player and push it forward.
    /// </summary>
    private void startGame()
    {
        StrightMove = true;
        StopRun = false;
    }

	void Update()
	{

        // The timer starts at 4 and shows 3, 2 from the int cast while it is at least 2, then GO
        // until it reaches 1, when the run starts; below 1 it stops decreasing and the text clears.
        if (timerCount >= 2)
        {
            timerCount = timerCount - Time.deltaTime;
            // The int cast truncates, e.g. 3.7 shows "3" and 2.1 shows "2".
            Gui_PlayArea.TimerText.text = ((int)timerCount).ToString();
        }
        else if (timerCount < 2 && timerCount > 1)
        {
            timerCount = timerCount - Time.deltaTime;
            Gui_PlayArea.TimerText.text = "GO";
        }
        else
        {
            Gui_PlayArea.TimerText.text = string.Empty;
        }       
        if (!StopRun)
        {

            // Upward speed above 60 is not clamped but removed entirely, so the player stops
            // rising that frame.
            if (rigidbody.velocity.y > 60)
            {
                print("Verticle Vel" + rigidbody.velocity.y);
                Vector3 vel = rigidbody.velocity;
                vel.y = 0;
                rigidbody.velocity = vel;
            }
           
            // Tilt is scaled by 28, so an accelerometer x of 0.25 gives xMove 7. Beyond ±0.5,
            // xMove keeps its last in-range value; the clamps below matter only if it was already
            // outside the limits.
            if (2 * maxXlimit * Input.acceleration.x <= maxXlimit && 2 * maxXlimit * Input.acceleration.x >= minXlimit)
            {
                xMove = 2 * maxXlimit * Input.acceleration.x;
            }
            else
            {
                if (xMove >maxXlimit)
                {
                    xMove = maxXlimit;
                }
                else if(xMove<minXlimit)
                {
                    xMove = minXlimit;
                }
            }

           
            // Rescales the text every frame to an eighth of the screen width.
            xMoveText.fontSize = Screen.width / 8;
            if (StrightMove)
            {			
		       	if (tiltMove)
		       	{                   
                        // Within the limits myplayer moves a 3*deltaTime fraction of the gap
                        // toward xMove each frame, about 5% at 60 fps. Outside them it is snapped
                        // back to the nearest edge.
                        if (myplayer.transform.position.x >= minXlimit && myplayer.transform.position.x <= maxXlimit)
                        {
                            myplayer.transform.position = Vector3.Lerp(myplayer.transform.position, new Vector3(xMove, myplayer.transform.position.y, myplayer.transform.position.z), 3 * Time.deltaTime);

                        }
                        else
                        {
                            if (myplayer.transform.position.x < minXlimit)
                            {
                                myplayer.transform.position = new Vector3(minXlimit, myplayer.transform.position.y, myplayer.transform.position.z);
                            }
                            else if (myplayer.transform.position.x > maxXlimit)
                            {
                                myplayer.transform.position = new Vector3(maxXlimit, myplayer.transform.position.y, myplayer.transform.position.z);
                            }
                        }                       
                   
			    
		    } else
		     {			
		    		// Lane mode closes a 5*deltaTime fraction of the gap to the chosen lane, about
		    		// 8% per frame at 60 fps.
		    		myplayer.transform.position = Vector3.Lerp(myplayer.transform.position, new Vector3(positionArray[currentIndex].x, myplayer.transform.position.y, myplayer.transform.position.z), 5 * Time.deltaTime);			
		     }
		    
		    	// Beyond x = ±5 the body leans toward rotations supplied by SmoothFollowCs, and
		    	// between them it is upright. A Slerp rate of 1*deltaTime makes the lean gradual.
		    	if(myplayer.transform.position.x<-5)
		    {
			newRotation=SmoothFollowCs.mee.leftRot.rotation ;
		    }else if(myplayer.transform.position.x>5)
		    {
			newRotation=SmoothFollowCs.mee.rightRot.rotation;
		    } else
		    {
			newRotation=Quaternion.Euler(0,0,0);
		    }
		    myplayer.transform.rotation=Quaternion.Slerp (myplayer.transform.rotation,newRotation,1*Time.deltaTime);
            }
             
            if (Input.GetMouseButtonDown(0))
            {
			canPlayerMove=true;			
                currentPos = Input.mousePosition;
            }

            if (Input.GetMouseButton(0))
            {                
					// Drag is measured from the press point, so a slow swipe builds up over frames
					// until it passes minimumDrag. The dominant axis decides the action:
					// horizontal turns, down rolls, up jumps. Example: a drag of (-40, 10) with
					// minimumDrag 32 calls LeftTurn.
					dragX = Input.mousePosition.x - currentPos.x;
					dragY = Input.mousePosition.y - currentPos.y;					
					if (dragX < 0)
					{
						absDragX = -1 * dragX;
					}
					else
					{
						absDragX = dragX;
					}
					
					if (dragY < 0)
					{
						absDragY = -1 * dragY;
					}
					else
					{
						absDragY = dragY;
					}					
					if (canPlayerMove)
					{
						if (absDragX > absDragY)
						{
							if (absDragX > minimumDrag)
							{
								if (dragX < 0)
								{
									LeftTurn();
									canPlayerMove = false;
								}
								else
								{
									canPlayerMove = false;
									RightTurn();
								}                    
							}
						}
						else
						{
							if (absDragY > minimumDrag)
							{
								if (dragY < 0)
								{
									Roll();
									canPlayerMove = false;
								}
								else
								{
									Jump();
									canPlayerMove = false;
								}
							}
						}
					}

            

               
            }
            // Release re-arms gesture detection for the next press.
            if (Input.GetMouseButtonUp(0))
            {
                canPlayerMove = true;
            }

            // isGround becomes true only if a 4-unit ray down from myplayer hits a collider tagged
            // Ground. Dust and skid marks appear only above speed 70.
            isGround = false;
            RaycastHit hit;
            if (Physics.Raycast(myplayer.transform.position, -transform.up, out hit, 4))
            {
                Debug.DrawRay(myplayer.transform.position, -transform.up, Color.red);
                if (hit.collider.tag == "Ground")
                {
                    isGround = true;                    
                    if (PlayerVelocity > 70)
                    {
                        // Dust rate follows speed, e.g. speed 90 gives 60 particles per second.
                        SmoothFollowCs.mee.dustParticles.emissionRate = PlayerVelocity / 1.5f;
                         skidMarks.SetActive(true);                       
                    }
                }
                else
                {
                    isGround = false;
                }
            }
            if (!isGround)
            {
                SmoothFollowCs.mee.dustParticles.enableEmission = false;
                skidMarks.SetActive(false);
            }

            shieldFun();

            // When the bonus ends, obstacle layers 9 and 12 are re-enabled two seconds later by
            // endIgnoreCollision, giving a short grace period.
            if (bonusLevel)
            {
                BonusTime -= Time.deltaTime;
                if (BonusTime <= 0)
                {
                    bonusLevel = false;
                    BonusTime = 12;
                    // Cancels any scheduled MakeLevelFail so the end of the bonus cannot trigger
                    // the fail popup.
                    CancelInvoke("MakeLevelFail");
                    Invoke("endIgnoreCollision", 2f);
                    print("endIgnoreCollision-----");

                }
            }

            // After a restart the speed climbs by 1 per frame from 0 back to the speed saved
            // before the crash. oldVelocity starts at the base speed of 70 and only changes when
            // that speed was above 70.
            if (isRestarted && PlayerVelocity < oldVelocity)
            {
                // The ramp is per frame, not per second: 0 to 70 takes 70 frames, just over a
                // second at 60 fps.
                PlayerVelocity += 1;
            }
            else if (PlayerVelocity >= oldVelocity)
            {
                isRestarted = false;
            }
            
            // Only z is driven and y is kept, so gravity and jump forces still act. x is zeroed,
            // so sideways motion comes only from moving myplayer.
            if (StrightMove)
                rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, PlayerVelocity);
        }
		    

	}

    /// <summary>
    /// One ShieldTime counter serves both shield kinds. A full shield runs it from 10 to 0 and
    /// shows the count on the coin-doubler UI. A short shield also starts at 10 but ends at 5,
    /// lasting 5 s. If both flags are set, the full shield is handled first, and the short shield
    /// runs afterward. On expiry, collisions come back only when no bonus level is running, since
    /// the bonus relies on the same ignored layers. The counter is then reset to 10 for the next
    /// use.
    /// </summary>
    void shieldFun()
    {
        if (shield)
        {
            ShieldTime -= Time.deltaTime;
            Gui_PlayArea.gui.coinsDoubler.gameObject.SetActive(true);
            Gui_PlayArea.gui.coinsDoublerTxt.gameObject.SetActive(true);
            Gui_PlayArea.gui.coinsDoublerTxt.text = ((int)ShieldTime).ToString();
            if (ShieldTime <= 0)
            {
                shield = false;
                if (!bonusLevel)
                {
                    shieldObj.SetActive(false);
                    Physics.IgnoreLayerCollision(8, 9, false);
                    Physics.IgnoreLayerCollision(8, 12, false);
                }
                ShieldTime = 10;
               
                Gui_PlayArea.gui.coinsDoubler.gameObject.SetActive(false);
                Gui_PlayArea.gui.coinsDoublerTxt.gameObject.SetActive(false);
            
            }
        }
        else if (shortShield)
        {
            ShieldTime -= Time.deltaTime;
            if (ShieldTime <= 5)
            {
                shortShield = false;
                if (!bonusLevel)
                {
                    shieldObj.SetActive(false);
                    Physics.IgnoreLayerCollision(8, 9, false);
                    Physics.IgnoreLayerCollision(8, 12, false);
                }
                ShieldTime = 10;
            }
        }
    }

    /// <summary>
    /// Invoked 2 s after a bonus level ends. It restores collisions and hides the shield visual
    /// without checking shield or shortShield. Fall cancels it if it is still pending.
    /// </summary>
    void endIgnoreCollision()
    {
        Physics.IgnoreLayerCollision(8, 9, false);
        Physics.IgnoreLayerCollision(8, 12, false);
        shieldObj.SetActive(false);
        CancelInvoke("endIgnoreCollision");
    }

 /// <summary>
 /// After 0.1 s, plays the fall sound, stops the water particles, then ends the run through Fall.
 /// </summary>
 IEnumerator FallDown()
 {
	 yield return  new WaitForSeconds(0.1f);
	 audio.clip=fallClip;
	 audio.Play();
	 waterPartcls.emit=false;
 	 Fall();
  
 }
 /// <summary>
 /// Steps the tilt target right by 0.95. The check comes before the add, so 13.5 becomes 14.45, and
 /// the next call snaps it to 14.
 /// </summary>
 void RightTurn2()
 {
	 if (xMove < maxXlimit)
	 {
		 xMove += 0.95f;
	 }
	 else
	 {
		 xMove = maxXlimit;
	 }
 }
 /// <summary>
 /// Gives a small hop when grounded, then moves one lane right; at lane 2 the index stays 2.
 /// </summary>
 void RightTurn()
	{		
        if (isGround)
        {
            rigidbody.AddForce(Vector3.up * 15000);
        }
            currentIndex++;
            if (currentIndex <= 0)
            {
                currentIndex = 0;
            }
            if (currentIndex >= 2)
            {
                currentIndex = 2;
            }
            print("currentIndex" + currentIndex);
        
	}
 /// <summary>
 /// Mirror of RightTurn2: -13.5 becomes -14.45, and the next call sets it to -14.
 /// </summary>
 void LeftTurn2()
 {
	 if (xMove > minXlimit)
	 {
		 xMove -= 0.95f;
	 }
	 else
	 {
		 xMove = minXlimit;
	 }
 }
	/// <summary>
	/// Same hop as RightTurn, then moves one lane left, held at 0.
	/// </summary>
	void LeftTurn()
 	{		
		if (isGround)
        {
            rigidbody.AddForce(Vector3.up * 15000);
        }
        currentIndex--;
        if (currentIndex <= 0)
        {
            currentIndex = 0;
        }

        if (currentIndex >= 2)
        {
            currentIndex = 2;
        }
            
	}
	/// <summary>
	/// Allowed only when grounded, not already jumping, and with no shield or bonus level. The
	/// force is 35000 while vertical speed is under 15, otherwise 20000, e.g. right after a turn
	/// hop. isOnJump blocks repeats and the flames stay hidden until comeDown resets both after 0.8
	/// s.
	/// </summary>
	void Jump()
    {
		if(isGround && !isOnJump && !shield && !bonusLevel )
		{
			flames.SetActive (false);
			audio.PlayOneShot(jumpClip);	
			if (rigidbody.velocity.y < 15)
            {
			rigidbody.AddForce(Vector3.up * 35000);
            }
            else
            {
                rigidbody.AddForce(Vector3.up * 20000);
            }
			isOnJump =true;
			if (!StopRun) {
				anim.SetBool ("Jump", true);
			}
			StartCoroutine(comeDown(0.8f));
		}			
  }
	
	/// <summary>
	/// Airborne, it only pushes the player down. Grounded, it plays the roll and ignores layer 12
	/// until SlideDown restores it 0.8 s later.
	/// </summary>
	void Roll()
    {
        if (!boosterEnabled && !shield && !bonusLevel)
        {
            audio.PlayOneShot(slideClip);
            if (!isGround)
            {
                rigidbody.AddForce(Vector3.down * 30000);
            }
            else
            {

                anim.SetBool("Roll", true);

                Physics.IgnoreLayerCollision(8, 12);

                StartCoroutine(SlideDown(0.8f));
            }
        }
	}
	
	/// <summary>
	/// Ends the run. StopRun halts Update movement and MakeLevelFail raises showKeyPop. Cancelling
	/// endIgnoreCollision keeps a pending bonus cleanup from changing collisions after death.
	/// </summary>
	public void Fall()
	{
		StopRun = true;
        magnetEnabled = false;
        CancelInvoke("endIgnoreCollision");
        MakeLevelFail();
        // Forces are applied at the next physics step, so this push back still acts even though
        // the velocity is zeroed a few lines below.
        rigidbody.AddForce(0, 0, -15000);
        anim.SetBool("Dead", true);
        anim.SetBool("Jump", false);
        anim.SetBool("LeftTurn", false);
        anim.SetBool("RightTurn", false);
        anim.SetBool("Roll", false);
        rigidbody.velocity = new Vector3(0, 0, 0);
        SmoothFollowCs.mee.dustParticles.enableEmission = false;
		// StopRun is now true, so comeDown leaves the Dead pose alone but still resets collisions
		// and isOnJump.
		StartCoroutine( comeDown(0.2f));
	}

    /// <summary>
    /// Raises the flag that shows the continue popup and halts the body.
    /// </summary>
    void MakeLevelFail()
    {
        showKeyPop = true;
        rigidbody.velocity = new Vector3(0f, 0f, 0f);
        CancelInvoke("MakeLevelFail");
    }

 
    /// <summary>
    /// Resumes after a fall. Speeds above 70 are saved so Update's ramp climbs back to them from 0.
    /// The player gets a 5-second short shield with layers 9 and 12 ignored. shortShield is set
    /// before comeDown starts, so comeDown keeps those collisions off. The body is lifted 15 and
    /// moved 50 back, and myplayer is raised 2 in the centre lane.
    /// </summary>
    public void Restart2()
    {
        if (PlayerVelocity > 70)
        { 
            oldVelocity = PlayerVelocity;
            
        }
        shortShield = true;
        Physics.IgnoreLayerCollision(8, 9);
        Physics.IgnoreLayerCollision(8, 12);
        shieldObj.SetActive(true);
		PlayerVelocity = 0;
        isRestarted = true;
        StopRun = false;
        showKeyPop = false;
        rigidbody.useGravity = true;
        StartCoroutine(comeDown(0.1f));
        transform.position = new Vector3(playerRestore.x, transform.position.y + 15f, transform.position.z - 50);
        currentIndex = 1;
        myplayer.transform.position = new Vector3(playerRestore2.x, myplayer.transform.position.y + 2f, myplayer.transform.position.z);
        anim.SetBool("Jump", false);
        anim.SetBool("LeftTurn", false);
        anim.SetBool("RightTurn", false);
        anim.SetBool("Roll", false);
        anim.SetBool("Idle", false);
        anim.SetBool("Dead", false);
    }
  

	/// <summary>
	/// Only waits 0.1 s; it changes no state.
	/// </summary>
	IEnumerator restoreGravity()
	{

		yield return new WaitForSeconds (0.1f);
		
	}
 
    /// <summary>
    /// Flashes myplayer off and on nTimes and leaves it visible. Example: (3, 0.1, 0.1) lasts 0.6
    /// s; nTimes of 0 or less just shows it.
    /// </summary>
    IEnumerator Blink(int nTimes, float timeOn, float timeOff)
    {
        while (nTimes > 0)
        {
            myplayer.SetActive(true);
            yield return new WaitForSeconds(timeOn);
            myplayer.SetActive(false);
            yield return new WaitForSeconds(timeOff);
            nTimes--;
        }
        myplayer.SetActive(true);
    }

    /// <summary>
    /// Ends a roll after the delay. Layer 12 comes back only if no shield, short shield or bonus
    /// level now protects the player.
    /// </summary>
    IEnumerator SlideDown(float time)
    {
		yield return new WaitForSeconds (time);
		anim.SetBool ("Roll", false);
        if (!shield && !bonusLevel && !shortShield)
        {
            Physics.IgnoreLayerCollision(8, 12, false);
        }
		if(!StopRun) {	
		}

    }
	
    /// <summary>
    /// Shared reset after a jump, restart or death. Animation flags are cleared only while running,
    /// so a dead pose stays; the flames return and isOnJump is cleared.
    /// </summary>
    IEnumerator comeDown(float delay)
    {
        yield return new WaitForSeconds(delay);
		if (!StopRun) {
			anim.SetBool ("Jump", false);
			anim.SetBool ("LeftTurn", false);
			anim.SetBool ("RightTurn", false);
			anim.SetBool ("Roll", false);
			anim.SetBool ("Dead", false);
		}
		if(!shield && !bonusLevel && !shortShield)
		{
			Physics.IgnoreLayerCollision(8, 9, false);
			Physics.IgnoreLayerCollision(8, 12, false);
		}
        flames.SetActive(true);
        isOnJump = false;
    }

	IEnumerator stoploopsound()
	{
		yield return new WaitForSeconds(0.2f);
		playlooptrack=false;
	}

    public static int AlldressfromEnum;
    public static bool magnetEnabled;
    /// <summary>
    /// The checks are separate ifs, not else-ifs, so one collider can match both by tag and by
    /// name. Coins, obstacles, power-ups, keys, candies and ramps are handled here; pickups are
    /// moved away by powerUpsAway rather than destroyed.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {        
		if (other.tag == "Coin")
        {
			if(magnetEnabled)
        	{
            other.gameObject.SetActive(false);
        	}
        	else{        		
        	}     
        if (!playlooptrack)
        {
            audio.PlayOneShot(coinClip);

        }
			
			// Every coin trigger adds one; the coin is hidden only while the magnet is on.
			Gui_PlayArea.gui.Coins += 1;
        }		
		if (other.tag == "Obstacle")
        {
			// The Jump flag stays set from Jump until comeDown clears it 0.8 s later, so obstacles
			// met in that window are passed.
			if(!anim.GetBool("Jump"))
			{
        	Fall();
			}
        }
		if (other.tag == "Magnet")
        {
            audio.PlayOneShot(magnetClip);
            magnetEnabled = true;
            magnettime = 10;
			other.transform.position = other.transform.position - powerUpsAway;
			SmoothFollowCs.mee.Magnetparticles.SetActive(true);
			// StopEmitter switches off every pickup effect at once, including ones started by
			// other pickups.
			Invoke("StopEmitter",3f);
        }
		if (other.gameObject.name == "MagicBox")
        { 		
			other.transform.position = other.transform.position - powerUpsAway;
			Invoke("StopEmitter",2f);
			audio.PlayOneShot(PowerUpClip);
        }
		if (other.gameObject.name == "Shield")
        {
            shield = true;
            audio.PlayOneShot(PowerUpClip);
            Physics.IgnoreLayerCollision(8, 9);
            Physics.IgnoreLayerCollision(8, 12);
            shieldObj.SetActive(true);
        SmoothFollowCs.mee.Magnetparticles.SetActive(true);
			other.transform.position = other.transform.position - powerUpsAway;
			Invoke("StopEmitter",3f);
		}
        if (other.tag == "splCandie")
        {
            audio.PlayOneShot(PowerUpClip);
            other.transform.position = other.transform.position - powerUpsAway;
            SmoothFollowCs.mee.keyparticles.SetActive(true);
            Invoke("StopEmitter", 2f);
            // GetInt returns 0 for a missing key, so the first candy stores 1.
            PlayerPrefs.SetInt(GameEnums.specialCandies, PlayerPrefs.GetInt(GameEnums.specialCandies) + 1);
        }
        if (other.tag == "Key")
        {
            audio.PlayOneShot(PowerUpClip);
            PlayerPrefs.SetInt(GameEnums.Keys, PlayerPrefs.GetInt(GameEnums.Keys) + 1);
			other.transform.position = other.transform.position - powerUpsAway;
			SmoothFollowCs.mee.keyparticles.SetActive(true);
            Invoke("StopEmitter", 2f);
        }
	
		// Ramps cut speed to 30 and record playerY; Update then holds that speed, since the
		// restart ramp is not active.
		if(other.tag == "Ramp")
		{		
			SmoothFollowCs.mee.runOnGround =false;
			playerY= myplayer.transform.position.y;			
			PlayerVelocity = 30;	
		}
        if (other.tag == "SlideObstacle")
        {
            if (!anim.GetBool("Roll"))
            {
                Fall();
            }
        }
    }

    /// <summary>
    /// Turns off all four effects regardless of which pickup started them.
    /// </summary>
    void StopEmitter()
    {
        SmoothFollowCs.mee.DressChangeeffect.emit = false;
        SmoothFollowCs.mee.DressChangeeffect2.SetActive(false);
        SmoothFollowCs.mee.keyparticles.SetActive(false);
        SmoothFollowCs.mee.Magnetparticles.SetActive(false);
    }
    /// <summary>
    /// Clears the magnet 15 s after being started and parks its icon at the world origin.
    /// </summary>
    IEnumerator magnetDelay()
    {
        yield return new WaitForSeconds(15f);
        magnetEnabled = false;
        SmoothFollowCs.mee.magnetIcon.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Counterpart for solid collisions. Here the checks are else-ifs, so the first match wins, and
    /// Box005 is tested by name before any tag. Pickups are destroyed instead of moved.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Box005")
        {
            if (!boosterEnabled)
            {
                audio.clip = fallClip;
                audio.Play();
                Fall();
            }
        }


        else if (collision.gameObject.tag == "Obstacle")
        {
            Fall();
        }
        else if (collision.gameObject.tag == "SlideObstacle")
        {
            if (!anim.GetBool("Roll"))
            {
                Fall();
            }
        }
       
		else if (collision.gameObject.tag == "Shield")
        {
            Destroy(collision.gameObject);			
			shield = true;            
            audio.PlayOneShot(PowerUpClip);
            Physics.IgnoreLayerCollision(8, 9);
            Physics.IgnoreLayerCollision(8, 12);
            shieldObj.SetActive(true);
            SmoothFollowCs.mee.Magnetparticles.SetActive(true);
           Invoke("StopEmitter", 2f);
        }
        else if (collision.gameObject.tag == "MagicBox")
        {
            Destroy(collision.gameObject);
            Physics.IgnoreLayerCollision(8, 9);
            Physics.IgnoreLayerCollision(8, 12);
            bonusLevel = true;
            shieldObj.SetActive(true);
            LoopTrackCs.looptrackCs.randomTheme = 11;
        }
        else if (collision.gameObject.tag == "Magnet")
        {
            Destroy(collision.gameObject);			
			audio.PlayOneShot(magnetClip);           
            magnetEnabled = true;
            magnettime = 10;
             SmoothFollowCs.mee.Magnetparticles.SetActive(true);
            Invoke("StopEmitter", 2f);
        }
        else if (collision.gameObject.tag == "Key")
        {
            Destroy(collision.gameObject);
            SmoothFollowCs.mee.Magnetparticles.SetActive(true);
            audio.PlayOneShot(PowerUpClip);
            PlayerPrefs.SetInt(GameEnums.Keys, PlayerPrefs.GetInt(GameEnums.Keys) + 1); 
            Invoke("StopEmitter", 2f);
        }
        else if (collision.gameObject.tag == "Coin")
        {
            // The floating coin text is cloned from the camera's template, 8 units lower during a
            // bonus, and parented to the camera so it moves with the view.
            collision.gameObject.SetActive(false);			
			if (!playlooptrack)
        	{
			 audio.PlayOneShot(coinClip);
           
			}				
			Gui_PlayArea.gui.Coins += 1;
            if(bonusLevel)
            {
			coin3DEffect = Instantiate(SmoothFollowCs.mee.coin3DText, SmoothFollowCs.mee.coin3DText.transform.position - new Vector3(0,8,0), SmoothFollowCs.mee.coin3DText.transform.rotation) as GameObject;
            }
            else
            {
			coin3DEffect = Instantiate(SmoothFollowCs.mee.coin3DText, SmoothFollowCs.mee.coin3DText.transform.position, SmoothFollowCs.mee.coin3DText.transform.rotation) as GameObject;
            
            }
            coin3DEffect.SetActive(true);
			coin3DEffect.transform.parent = SmoothFollowCs.mee.transform;

        }
       
    
		else if(collision.gameObject.name =="InsideCurve")
		{
			// Inside curves slow the player to 50 and record playerY, like ramps.
			SmoothFollowCs.mee.runOnGround =false;
			playerY= myplayer.transform.position.y;			
			PlayerVelocity = 50;	
		}
    }
	
    /// <summary>
    /// Puts the camera back in ground-follow mode after 1.5 s.
    /// </summary>
    IEnumerator getCameraDown()
    {
        yield return new WaitForSeconds(1.5f);
        SmoothFollowCs.mee.runOnGround = true;

    }
    private float currentPlayerSpeed;
    public float playerY;
    private float currentCoinsYPos;
    private GameObject coin3DEffect;
    /// <summary>
    /// After 1 s, "cam1" turns ground-follow on and "cam2" turns it off; any other string changes
    /// nothing.
    /// </summary>
    IEnumerator changeCamAngle(string str)
    {
        yield return new WaitForSeconds(1f);
        if (str == "cam1")
        {
            SmoothFollowCs.mee.runOnGround = true;
        }
        else if (str == "cam2")
        {
            SmoothFollowCs.mee.runOnGround = false;
        }
      

    }
}
