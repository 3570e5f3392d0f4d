/*
 * Drives a chase camera and the run's distance readout. Each physics step, while the player
 * singleton is running, it eases the camera behind and above the followed transform, picks a pitch
 * from the bonus-level and theme state, and turns camera z into a distance shown on screen. When
 * the run stops, it saves a best distance to PlayerPrefs, drops the camera once and plays the
 * drops effect. Start also publishes the static mee instance that coin scripts read the target
 * from.
 */
using UnityEngine;

public class SmoothFollowCs : MonoBehaviour {
	// The target we are following
	public Transform target;
	/// <summary>
	/// Distance behind the target, in the target's local space, used to build wantedPos.
	/// </summary>
	private float distance = 1.5f;
	public float height = -4.3f;
	public float damping= 7.0f;
	public bool smoothRotation= true;
	public float rotationDamping= 7.0f;
	public Quaternion actualRotaion=Quaternion.Euler(15,0,0);
	public GUIText _distance;
	public GameObject dropsEffect;
	public GameObject magnetIcon;
	public GameObject PoweUp;
	/// <summary>
	/// Set in Start, so it stays null until a camera's Start has run; cointRotation reads target
	/// through it.
	/// </summary>
	public static SmoothFollowCs mee=null;
	
	
	private Transform wantedRot;
	
	public float smooth1 = 6;
	
	private Quaternion wantedRot2;
	public GUIText BoosterTimer;
	public ParticleSystem dustParticles;
	
	void Start () 
	{
		BoosterTimer.gameObject.SetActive(false);
		if(PlyerMStright.playerStraight)
		{
			PlyerMStright.playerStraight.StopRun=false;
		}
		mee=this;
		runOnGround = true;
		// The font scales with screen width, e.g. an 800 px wide screen gives size 40.
		_distance.fontSize = Screen.width/20;
		startPoint = transform.position.z;
		// The static count survives scene reloads, so only the first Start in a session sees 1 and
		// uses the startPoint formula for distance.
		firstPoint ++;
		wantedRot = midRot;
		dustParticles=GameObject.Find("Dust").particleSystem;
		dustParticles.enableEmission=false;
	}
	
	public Transform[] coinPathPoints;
	public GameObject coin3DText;
	bool failed;
	public int distanceTraveled;
	float startPoint;
	GameObject gm;
	
	static int firstPoint;
	public bool runOnGround;
	public bool runOnballs;
	public bool onTop;

	Vector3 requiredPos;
	
	bool tempBool;
	/// <summary>
	/// Recomputed only while grounded; in the air the last value is reused, so the camera keeps its
	/// height through a jump.
	/// </summary>
	float wantedY;
	
	public Transform rightRot;
	public Transform leftRot;
	public Transform midRot;
	public ParticleEmitter DressChangeeffect;
	public GameObject DressChangeeffect2;
	public GameObject keyparticles;
	public GameObject Magnetparticles;
	
	float PlyerX;
	float Tilt;
	string dateStr;
	string[] result;
	int lastDate;
	int BestDistance;

	void FixedUpdate () 
	{
		Tilt = Input.acceleration.x;
		
		// Falls back to an object named AJ when no target is assigned.
		if(!target)
		{
			target=GameObject.Find("AJ").transform;
		}


		if(target && PlyerMStright.playerStraight)
		{
			if(!PlyerMStright.playerStraight.StopRun)
			{
				dustParticles.gameObject.transform.position=target.position-new Vector3(0,0.3f,1);
				
				// A point 6 units below and distance behind the target in its own rotated space;
				// the camera moves damping*deltaTime of the way there, e.g. 7*0.02 = 0.14 per
				// step.
				Vector3 wantedPos =  target.TransformPoint(0,-6, -distance);
				transform.position = Vector3.Lerp (transform.position, wantedPos, Time.deltaTime * damping);
				
				if(!PlyerMStright.playerStraight.bonusLevel)
				{
				
					if(PlyerMStright.playerStraight.isGround)
					{
						tempBool = false;
						
						if(LoopTrackCs.looptrackCs && LoopTrackCs.looptrackCs.randomTheme == 1 && distanceTraveled > 100)
						{
							// The offset is added to the camera's current height, not the
							// target's.
							wantedY = transform.position.y + 8;
						}
						else if(PlyerMStright.playerStraight.anim.GetBool("Roll"))
						{
							wantedY = transform.position.y + 7;
						}
						else
						{
							wantedY = transform.position.y + 10;
						}
						
						// This replaces the earlier lerp except for x: y heads to wantedY and z to
						// 10 units behind wantedPos, at four times the rate (about 0.56 per 0.02 s
						// step).
						requiredPos = Vector3.Lerp (transform.position, new Vector3(transform.position.x , wantedY, wantedPos.z -10), Time.deltaTime * damping*4);
					}
					
					else
					{
						if(!tempBool)
						{
							tempBool = true;
						}
						
						requiredPos = Vector3.Lerp (transform.position, new Vector3(transform.position.x , wantedY, wantedPos.z -10), Time.deltaTime * damping*4);
					}
				}
				else
				{
				
					// Bonus levels use a fixed height of 45 and sit 20 units back instead of 10.
					requiredPos = Vector3.Lerp (transform.position, new Vector3(transform.position.x , 45, wantedPos.z -20), Time.deltaTime * damping*4);
					
				
				}
			
				
				transform.position = requiredPos;
				
				if(PlyerMStright.boosterEnabled)
				{
				BoosterTimer.gameObject.SetActive(true);
				// Rounds the remaining boost time to whole units, e.g. 4.6 shows 5.
				BoosterTimer.text = "Booster Time : "+Mathf.Round(PlyerMStright.playerStraight.boosttime);
				}
				
				if(PlyerMStright.playerStraight.bonusLevel)
				{
					
					// Pitch eases toward 18 degrees for theme 1 and 40 otherwise, at half the
					// position rate.
					if(LoopTrackCs.looptrackCs.randomTheme==1)
					{
						transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.Euler(18,0,00),Time.deltaTime*damping/2);
						
					}
					else
					{
						transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.Euler(40,0,00),Time.deltaTime*damping/2);
					}
				}
				else 
				{
					if(LoopTrackCs.looptrackCs && LoopTrackCs.looptrackCs.randomTheme == 1 && distanceTraveled > 100)
					{
						transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.Euler(18,0,00),Time.deltaTime*damping/2);
					}
					else
					{
						transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.Euler(25,0,00),Time.deltaTime*damping/2);
					}
				}
				if(firstPoint == 1)
				{
					// For example, startPoint 0 and z 500 give 0 + 50 + 12 = 62.
					distanceTraveled =  Mathf.RoundToInt(startPoint + transform.position.z/10 + 12);
				}
				else
				{
					// For example, z 2000 gives 200 - 120 = 80.
					distanceTraveled =  Mathf.RoundToInt(transform.position.z/10 - 120);
					print("Is Strat False");
				}
				
				_distance.text = distanceTraveled.ToString();
				Gui_PlayArea.gui.coinsTxt.text = Gui_PlayArea.gui.Coins.ToString();
				dropsEffect.particleSystem.Stop();
				
			}else
			{
				
				distanceFun();
				
				// failed limits the drop to height 8 and 10 units back to the first stopped step.
				if(!failed)
				{
					if(runOnGround)
					{
						transform.position = new Vector3(transform.position.x,8,transform.position.z - 10);	
					}
					failed = true;
				}
				
				// Play is called only when the effect is not already playing, so it is not
				// restarted each step.
				if(dropsEffect.particleSystem.isPlaying)
				{
					
				}
				else
				{
					dropsEffect.particleSystem.Play();
				}
			}
		}
		
		
	}
	
	
	void distanceFun()
	{
		// Writes only a new best; an unset key reads as 0.
		if(distanceTraveled > PlayerPrefs.GetInt(GameEnums.Distance))
		{
			PlayerPrefs.SetInt(GameEnums.Distance , distanceTraveled);
		}
	}
	
	void SmoothLookAt () 
	{
	Vector3 relativePos = target.position - transform.position;
     
       // the second argument, upwards, defaults to Vector3.up
      Quaternion rotation = Quaternion.LookRotation (relativePos, Vector3.up);
      // Eases toward facing the target by smooth1*deltaTime per call, e.g. 6*0.016 ≈ 0.1 of the
      // remaining turn.
      transform.rotation = Quaternion.Lerp (transform.rotation, rotation, smooth1 * Time.deltaTime);
	}
	
	
	public void addSmoothFollow()
	{
		// GetComponent returns null when this object has no Animator, and the call then throws.
		GetComponent<Animator>().enabled =false;
	}
}
