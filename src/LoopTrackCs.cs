/*
 * Runs an endless track by leapfrogging two track segments along z ahead of the player, dressing
 * each one with a randomly chosen theme and object layout. Start loads the selected character,
 * places it according to whether this is the first scene load, and on first app launch starts a
 * chain of iTween callbacks that cycles four tutorial images. Each frame, Update compares the
 * player's z minus 50 with both segment positions. When the player passes a segment, that segment
 * is moved ahead, the player speeds up, and every second pass of segment 0 picks a new theme and
 * may spawn a power-up. Power-up spawns are throttled by canSpawnPowerUp and a 5 second coroutine,
 * and ResetObstacles chains coroutines that drop obstacles into random lanes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LoopTrackCs : MonoBehaviour
{
	/// <summary>
	/// Objects for one track: track1 dresses segment 0 and track2 dresses segment 1, and both
	/// themes arrays are indexed by the same randomTheme.
	/// </summary>
	[System.Serializable]
	public class Tracks
	{
		public GameObject[] themes;
		public Transform[] boosterPlaces;
		public Transform[] PowerCandiePlaces;
		public GameObject[] Obstacles;
		public GameObject[] ObstacPoses;
	}
	
	public Transform Player;
	/// <summary>
	/// Set in Awake, so other scripts can reach this instance before any Start runs.
	/// </summary>
	public static LoopTrackCs looptrackCs;
	public ParticleEmitter waterDrops;
	public GameObject dresspowerup;
	private float boosterplacedpos;
	public Transform playerStartPos2;
	public Transform playerStartPos;
	private GameObject playerObj;
	public static Transform Aj;
	public GUITexture help1;
	public GUITexture help2;
	public GUITexture help3;
	public GUITexture help4;
	private int h1Count;
	private bool secondSegmentMoved;
	private bool watchSecondSegment;
	private bool bool3;
	private bool track3Bool;
	private bool track4Bool;
	
	public GameObject[] TrackGroup2 = new GameObject[2];
	private int tnum0 = 0;
	private int tnum1 = 1;
	private int buildDistance = 100;
	private float limitToCreatTrack = 380;
	/// <summary>
	/// Spacing between the two segments: if segment 0 sits at z 1000, segment 1 is placed at z
	/// 1434.
	/// </summary>
	private float tempLength = 434;
	private float Speed = 0.5f;
	
	public Tracks track1;
	public Tracks track2;
	
	public int[] coinPos;
	public GameObject[] coinSet;
	public GameObject magnet;
	public GameObject Key;
	public GameObject shield;
	public GameObject[] SpecialCandies;
	public GameObject BonusLevel;
	private int RandomPlace;
	
	bool canSpawnPowerUp = true;
	
	private int RandomTrackChangeCount;
	private int crossingCount;
	private int crossingCount2;
	public float PlayerXpos;
	public int randomTheme;
	private int MinRandomRange = 0;
	/// <summary>
	/// Exclusive upper bound for theme rolls; Update raises it to 7 once PlayerXpos passes 4000,
	/// that is, when the player's z passes 4050.
	/// </summary>
	int MaxRandomRange = 3;
	private int lastTheme;
	private int totalTracks = 11;
	
	/// <summary>
	/// Static, so it stays false when the scene is loaded again; later loads then start at
	/// playerStartPos2 and skip the tutorial.
	/// </summary>
	public static bool isStart = true;
	string ChartoLoad = string.Empty;
	public float lenght;
	public float lenght2;
	
	
	
	void Awake()
	{
		looptrackCs = this;
	}
	
	public static GameObject boosterr;
	public GameObject bostertimerrr;
	
	private bool once;
	
	
	// Use this for initialization
	void Start()
	{		
		// Objects on layer 9 no longer collide with each other.
		Physics.IgnoreLayerCollision(9, 9);
		canSpawnPowerUp = true;
		boosterr = bostertimerrr;
		boosterr.SetActive(false);
		
		// Lane x positions, also used by ResetObstacles to pick an obstacle lane.
		coinPos = new int[3] {
			10,
			0,
			-10
		};
		
		//***** TUTORIAL IMAGE ON START **********
		help1.pixelInset = new Rect(0, 0, Screen.width / 4.2f, Screen.width / 3f);
		// Sizes depend only on screen width, so each image keeps a fixed aspect ratio; help3 and
		// help4 use the swapped proportions.
		help2.pixelInset = new Rect(0, 0, Screen.width / 4.2f, Screen.width / 3f);
		help3.pixelInset = new Rect(0, 0, Screen.width / 3, Screen.width / 4.2f);
		help4.pixelInset = new Rect(0, 0, Screen.width / 3, Screen.width / 4.2f);
		
		//*****TUTORIAL ENDS HERE ***********
		
		ChartoLoad = CharacterSelection.charSelected;
		// With no selection, the "Player1" prefab from Resources is loaded.
		if (ChartoLoad == null || ChartoLoad == string.Empty)
			ChartoLoad = "Player1";
		
		playerObj = Instantiate(Resources.Load(ChartoLoad)) as GameObject;
		Player = playerObj.transform;
		Player.gameObject.name = "Player";
		Aj = GameObject.Find("AJ").transform;
		bool3 = true;
		
		
		playerStartPos = GameObject.Find("PlayerStartPos").transform;
		playerStartPos2 = GameObject.Find("PlayerPos2").transform;
		
		// The key is written only when missing, and it is set to "false" once the tutorial has
		// shown, so the tutorial plays only while the stored preference reads "true".
		if (!PlayerPrefs.HasKey(GameEnums.IsAppStart))
			PlayerPrefs.SetString(GameEnums.IsAppStart, "true");
		
		if (isStart)
		{
			Player.position = playerStartPos.position;
			isStart = false;
			
			if (PlayerPrefs.GetString(GameEnums.IsAppStart) == "true")
			{
				iTween.FadeTo(help1.gameObject, iTween.Hash("alpha", 1, "time", 0.5, "delay", 3.5, "easetype", "easeincubic"));
				iTween.MoveTo(help1.gameObject, iTween.Hash("y", 0.65, "time", 0.7, "delay", 4, "onComplete", "moveComplete", "onCompleteTarget", this.gameObject));
				PlayerPrefs.SetString(GameEnums.IsAppStart, "false");
			}
		}
		else
		{
			Player.position = playerStartPos2.position;
			Camera.main.transform.position = playerStartPos2.position;
			// Later loads move the camera straight to the start point before attaching the follow
			// behaviour.
			SmoothFollowCs.mee.addSmoothFollow();
		}
		

		once = true;
		RandomTrackChangeCount = Random.Range(3, 5);
		// The integer overload excludes the upper bound, so the first theme is 0, 1 or 2; theme 1
		// never gets arrangeObjects.
		randomTheme = Random.Range(0, 3);
		
		track1.themes[randomTheme].transform.position = TrackGroup2[tnum0].transform.position;
		if (randomTheme != 1)
			RandomObjsManager.mee.arrangeObjects(RandomObjsManager.mee.objsSet_start, track1.themes[randomTheme].transform.position.z);
	
	}
	
	
	/// <summary>
	/// Ends one help1 cycle: the image snaps back and hides, then moveComplete2 decides what shows
	/// next. If the player has stopped running, the image just hides and the chain ends.
	/// </summary>
	void moveComplete()
	{
		if (!PlyerMStright.playerStraight.StopRun)
		{
			iTween.MoveTo(help1.gameObject, iTween.Hash("y", 0.5, "time", 0.1, "delay", 0, "onComplete", "moveComplete2", "onCompleteTarget", this.gameObject));
			iTween.FadeTo(help1.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0, "easetype", "easeincubic"));
		}
		else
		{
			iTween.FadeTo(help1.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0));
		}
	}
	
	/// <summary>
	/// Each call counts one finished cycle. Counts 1–2 replay help1 (three showings with the
	/// first), 3–5 show help2, 6–7 show help3 and 8–9 show help4. At 10 no branch matches and the
	/// chain stops.
	/// </summary>
	void moveComplete2()
	{
		h1Count++;
		if (!PlyerMStright.playerStraight.StopRun)
		{
			if (h1Count < 3)
			{
				iTween.FadeTo(help1.gameObject, iTween.Hash("alpha", 1, "time", 0, "delay", 0, "easetype", "easeincubic"));
				iTween.MoveTo(help1.gameObject, iTween.Hash("y", 0.65, "time", 0.7, "delay", 0, "onComplete", "moveComplete", "onCompleteTarget", this.gameObject));
			}
			else if (h1Count >= 3 && h1Count < 6)
			{
				iTween.FadeTo(help2.gameObject, iTween.Hash("alpha", 1, "time", 0.1, "delay", 0, "easetype", "easeincubic"));
				iTween.MoveTo(help2.gameObject, iTween.Hash("y", 0, "time", 1, "delay", 0, "onComplete", "moveComplete3", "onCompleteTarget", this.gameObject));
			}
			else if (h1Count >= 6 && h1Count < 8)
			{
				iTween.FadeTo(help3.gameObject, iTween.Hash("alpha", 1, "time", 0.1, "delay", 0, "easetype", "easeincubic"));
				iTween.MoveTo(help3.gameObject, iTween.Hash("x", 0.6, "time", 1, "delay", 0, "onComplete", "moveComplete4", "onCompleteTarget", this.gameObject));
			}
			else if (h1Count >= 8 && h1Count < 10)
			{
				iTween.FadeTo(help4.gameObject, iTween.Hash("alpha", 1, "time", 0.1, "delay", 0, "easetype", "easeincubic"));
				iTween.MoveTo(help4.gameObject, iTween.Hash("x", 0, "time", 1, "delay", 0, "onComplete", "moveComplete5", "onCompleteTarget", this.gameObject));
			}
		}
		else
		{
			iTween.FadeTo(help1.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0));
			iTween.FadeTo(help2.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0));
			iTween.FadeTo(help3.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0));
			iTween.FadeTo(help4.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0));
		}
	}
	
	/// <summary>
	/// Like moveComplete4 and moveComplete5, this hides its image, resets it and hands control back
	/// to moveComplete2.
	/// </summary>
	void moveComplete3()
	{
		iTween.FadeTo(help2.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0, "easetype", "easeincubic"));
		iTween.MoveTo(help2.gameObject, iTween.Hash("y", 0.5, "time", 0.1, "delay", 0, "onComplete", "moveComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void moveComplete4()
	{
		iTween.FadeTo(help3.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0, "easetype", "easeincubic"));
		iTween.MoveTo(help3.gameObject, iTween.Hash("x", 0.5, "time", 0.1, "delay", 0, "onComplete", "moveComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void moveComplete5()
	{
		iTween.FadeTo(help4.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0, "easetype", "easeincubic"));
		iTween.MoveTo(help4.gameObject, iTween.Hash("x", 0.5, "time", 0.1, "delay", 0, "onComplete", "moveComplete2", "onCompleteTarget", this.gameObject));
	}
	
	List<int> usedValues = new List<int>();
	
	/// <summary>
	/// Draws from num1 up to num2 minus 1 until the value is not in usedValues, so usedValues must
	/// never hold every value in that range or the loop never ends.
	/// </summary>
	int RandNoRepeat(int num1, int num2)
	{
		int result = Random.Range(num1, num2);
		while (usedValues.Contains(result))
		{
			result = Random.Range(num1, num2);
		}
		return result;
	}
	
	// Update is called once per frame
	void Update()
	{
		// A crossing is detected once the player is 50 units past a segment's z.
		PlayerXpos = Player.position.z - 50;
		
		// secondSegmentMoved and watchSecondSegment act as a two-state toggle, so only one segment
		// is moved per crossing and the same crossing is not handled again on later frames.
		if (!secondSegmentMoved)
		{
			if (PlayerXpos >= TrackGroup2[tnum0].transform.position.z)
			{			
				// Segment 1 jumps ahead of segment 0, so the player always has the next segment in
				// front.
				TrackGroup2[tnum1].transform.position = new Vector3(TrackGroup2[tnum0].transform.position.x, TrackGroup2[tnum0].transform.position.y, TrackGroup2[tnum0].transform.position.z + tempLength);
				
				secondSegmentMoved = true;
				watchSecondSegment = true;
				
				once = true;
				
				// The check comes before the add, so speed can reach at most 251.5.
				if (PlyerMStright.playerStraight != null && PlyerMStright.playerStraight.PlayerVelocity <= 250)
				{
					PlyerMStright.playerStraight.PlayerVelocity += 1.5f;
				}
				
				crossingCount++;
				
				// crossingCount reaches 2 on every second pass of segment 0; only then is a new
				// theme rolled and a power-up tried.
				if (crossingCount > 1 && !PlyerMStright.playerStraight.bonusLevel)
				{
					randomTheme = Random.Range(MinRandomRange, MaxRandomRange);
					
					// If the roll repeats the previous theme, it is bumped by one. With
					// MaxRandomRange 3 and lastTheme 2, a roll of 2 becomes 3.
					if (randomTheme == lastTheme)
						randomTheme = randomTheme + 1;
					else if (randomTheme > totalTracks - 1)
						randomTheme = randomTheme - 2;
					
					crossingCount = 0;
					
					powerUpCheck();
					
				}
				
				lastTheme = randomTheme;
				
				
				// With the bump on repeats, themes can reach index MaxRandomRange, so both themes
				// arrays need at least 8 entries once this raise happens.
				if (PlayerXpos > 4000 && MaxRandomRange < totalTracks)
					MaxRandomRange = 7;
				
				// A themes object serves only one segment, so it is moved to the segment rather
				// than copied.
				track2.themes[randomTheme].transform.position = TrackGroup2[tnum1].transform.position;
				
				if (randomTheme != 1)
					RandomObjsManager.mee.arrangeObjects(RandomObjsManager.mee.objsSet2, track2.themes[randomTheme].transform.position.z);
				
			}
		}
		
		if (watchSecondSegment)
		{
			if (PlayerXpos >= TrackGroup2[tnum1].transform.position.z)
			{				
				TrackGroup2[tnum0].transform.position = new Vector3(TrackGroup2[tnum1].transform.position.x, TrackGroup2[tnum1].transform.position.y, TrackGroup2[tnum1].transform.position.z + tempLength);
				watchSecondSegment = false;
				secondSegmentMoved = false;
				once = true;
				
				if (PlyerMStright.playerStraight != null && PlyerMStright.playerStraight.PlayerVelocity <= 250)
				{
					PlyerMStright.playerStraight.PlayerVelocity += 1.4f;
				}
				
				crossingCount2++;
				// Segment 0 reuses the theme rolled at the last pass of segment 0, so both
				// segments share a theme until the next roll.
				track1.themes[randomTheme].transform.position = TrackGroup2[tnum0].transform.position;
				
				crossingCount2 = 0;
				
				if (randomTheme != 1)
					RandomObjsManager.mee.arrangeObjects(RandomObjsManager.mee.objsSet1, track1.themes[randomTheme].transform.position.z);
				
			}
		}
		
		
	}
	
	void powerUpCheck()
	{
		// Clearing canSpawnPowerUp blocks another pickup from spawning until callbackmagnet sets it
		// again 5 seconds later.
		if (canSpawnPowerUp && !PlyerMStright.playerStraight.bonusLevel)
		{
			int rand = Random.Range(0, 2);
			// Each case has an equal 1 in 4 chance. A key spawns only on a further coin flip, and
			// the bonus level never spawns on theme 1. When neither spawns, canSpawnPowerUp stays
			// true.
			int RandPU = Random.Range(0, 4);
			switch (RandPU)
			{
			case 0:
				canSpawnPowerUp = false;
				GameObject magnetclone = Instantiate(magnet) as GameObject;
				// The pickup appears 300 units ahead of the player and 10 units up; the shield and
				// the bonus level use 200.
				magnetclone.transform.position = Player.position + new Vector3(0, 10, 300);
				StartCoroutine("callbackmagnet");
				break;
				
			case 1:
				int rndn = Random.Range(0, 2);
			
				if (rndn == 1)
				{
					canSpawnPowerUp = false;
					GameObject keyclone = Instantiate(Key) as GameObject;
					keyclone.transform.position = Player.position + new Vector3(0, 10, 300);
					StartCoroutine("callbackmagnet");
				}
				break;
				
			case 2:
				canSpawnPowerUp = false;
				GameObject shieldclone = Instantiate(shield) as GameObject;
				shieldclone.transform.position = Player.position + new Vector3(0, 10, 200);
				StartCoroutine("callbackmagnet");
				break;
				
			case 3:
				if (randomTheme != 1)
				{
					canSpawnPowerUp = false;
					GameObject bonusclone = Instantiate(BonusLevel) as GameObject;
					bonusclone.transform.position = Player.position + new Vector3(0, 10, 200);
					StartCoroutine("callbackmagnet");
				}
				break;
				
			}
		}
	}
	
	
	
	/// <summary>
	/// Re-enables power-up spawning 5 seconds after any spawn.
	/// </summary>
	IEnumerator callbackmagnet()
	{
		yield return new WaitForSeconds(5f);
		canSpawnPowerUp = true;
	}
	
	void DisableAlltrcks()
	{		
	}
	
	
	List<int> fillArray = new List<int>();
	int obstaclesUsing = 6;
	int objIndex;
	int objPosIndex;
	
	
	/// <summary>
	/// Each run waits 0.2 s, then drops obj at height 50 in a random lane, at the z of
	/// track1.Obstacles[objPosIndex]. It then starts the next run for track1.Obstacles[objIndex].
	/// Starting from an empty fillArray and objIndex 0, the chain moves obj and then Obstacles[1]
	/// through Obstacles[6], so Obstacles needs at least 7 entries.
	/// </summary>
	IEnumerator ResetObstacles(GameObject obj)
	{
		 yield return new WaitForSeconds (0.2f);
		 objIndex++;
		
		
		RandomPlace = Random.Range(0, 3);
		
		obj.transform.position = new Vector3(coinPos[RandomPlace], 50, track1.Obstacles[objPosIndex].transform.position.z);
		obj.rigidbody.WakeUp();
		
		fillArray.Add(objIndex);
		
		// fillArray is not cleared here, so once it holds more than obstaclesUsing entries, each
		// call moves only its own object.
		if (fillArray.Count <= obstaclesUsing)
		{
			objPosIndex = RandNoRepeat(0, 5);
			StartCoroutine(ResetObstacles(track1.Obstacles[objIndex]));
		}
	}
	
	
	GUIStyle myStyle = new GUIStyle();
	

}
