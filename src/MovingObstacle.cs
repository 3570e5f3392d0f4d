/*
 * Recycles an obstacle along a forward run: once the player has passed it, the obstacle is dropped
 * back in ahead of the player at a fixed height. Start launches a coroutine that fetches the
 * player after one second, and until then all player-guarded logic is skipped. Update does the
 * recycling plus a forward raycast check, while the trigger and collision callbacks stop motion on
 * ground contact and shift the obstacle along z when it touches other objects, but only while it
 * is far enough ahead of the player.
 */
using UnityEngine;
using System.Collections;

public class MovingObstacle : MonoBehaviour {
	
	private Transform player;
	private float PlayerZpos;
	private int RandomX;
	private float RandomZ;
	public bool isBackward;
	private bool canMoveNow = false;
	private int[] coinPos = {10,0,-10};
	public float speed = 0.2f;
	private int respawnHeight = 35;
	private float farDistance = 700;
	private float[] vals = { 400, 600, 800 };
	// Use this for initialization
	void Start () {
		StartCoroutine (wait ());
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(player)
		{
			// The threshold sits 50 units behind the player, so recycling happens only after the
			// player has cleared the obstacle.
			PlayerZpos = player.position.z - 50;
			if(PlayerZpos > this.transform.position.z)
			{
				RandomX = Random.Range(0,3);
				this.rigidbody.WakeUp();
				this.rigidbody.velocity = Vector3.zero;
				if(!isBackward)
				{
					// Forward obstacles reroll over indices 0 and 1 only, because the int upper
					// bound is exclusive, so they land 400 or 600 past the threshold. Backward
					// ones keep the 0 to 2 roll and can also land 800 past it. Example: with the
					// player at z 1000 the threshold is 950, so a forward respawn goes to z 1350
					// or 1550.
					RandomX = Random.Range(0,2);
					this.transform.position = new Vector3(this.transform.position.x, respawnHeight, PlayerZpos + vals[RandomX]);
					canMoveNow = false;	
				}
				else
				{
					this.transform.position = new Vector3(this.transform.position.x, respawnHeight, PlayerZpos + vals[RandomX]);
					canMoveNow = false;
				}

				this.transform.rotation = Quaternion.Euler(0,0,0);
			}
			
			RaycastHit hit;
			// If another obstacle or slide obstacle lies within 300 units along this object's
			// forward axis, this one is moved a further 700 ahead.
			if (Physics.Raycast (transform.position, transform.forward, out hit, 300)) {
				
				if (hit.collider.tag == "Obstacle" || hit.collider.tag == "SlideObstacles") {
					this.transform.position = new Vector3(this.transform.position.x,respawnHeight,this.transform.position.z+farDistance);	
				}
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		this.transform.rotation = Quaternion.Euler(0,0,0);
		// Ground contact stops all motion, puts the body to sleep, then lifts it one unit.
		if(other.tag == "Ground")
		{
			this.rigidbody.Sleep();
			print("Moooving hit with ground");
			this.rigidbody.velocity = Vector3.zero;
			this.rigidbody.angularVelocity = Vector3.zero;
			this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y+1,this.transform.position.z);
		}

		if(other.tag == "Obstacle")
		{
			// Shifts happen only when the obstacle is more than 250 ahead of the player. Int
			// bounds make the jump 300 to 699.
			if(player && this.transform.position.z-player.position.z > 250) 
			{
				float ObstacleDistance = Random.Range(300,700);
				this.transform.position = new Vector3(this.transform.position.x,respawnHeight,this.transform.position.z+ObstacleDistance);
			}
		}
		if(other.gameObject.tag == "SlideObstacles")
		{
			if(player && this.transform.position.z-player.position.z > 250)
			{
				this.transform.position = new Vector3(this.transform.position.x,respawnHeight,this.transform.position.z+60);
			}
		}
		// This branch and the ground branch have no player check, so they run during the first
		// second too.
		if(other.gameObject.name == "ramp")
		{
			canMoveNow = true;
		}
	}
	
	/// <summary>
	/// Applies the same shifts as the trigger handler but with a 350-unit margin, and adds pickups
	/// as a case.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if(player)
		{
			this.transform.rotation = Quaternion.Euler(0,0,0);
			if(collision.gameObject.tag == "Ground")
			{
				print("Moooving hit with ground");
				this.rigidbody.velocity = Vector3.zero;
				this.rigidbody.angularVelocity = Vector3.zero;
			}
			
			if(collision.gameObject.tag == "Obstacle")
			{
				float ObstacleDistance = Random.Range(300,700);
				if(this.transform.position.z-player.position.z > 350) 
				{
					
					this.transform.position = new Vector3(this.transform.position.x,respawnHeight,this.transform.position.z+ObstacleDistance);
				}
			}
			if(collision.gameObject.tag == "MagicBox" || collision.gameObject.tag == "Shield" || collision.gameObject.tag == "Key")
			{
				if(this.transform.position.z-player.position.z > 350)
				{
					// Pickup hits reset the height to 10 rather than respawnHeight.
					this.transform.position = new Vector3(this.transform.position.x,10,this.transform.position.z+60);
				}
			}
			if(collision.gameObject.tag == "SlideObstacles")
			{
				if(this.transform.position.z-player.position.z > 350)
				{
					this.transform.position = new Vector3(this.transform.position.x,respawnHeight,this.transform.position.z+60);
				}
			}

			if(collision.gameObject.name == "ramp")
			{
				if(this.transform.position.z-player.position.z > 350)
				{
					this.transform.position = new Vector3(this.transform.position.x,respawnHeight,this.transform.position.z+60);
				}
				canMoveNow = true;
			}
		}
	}

	/// <summary>
	/// Runs on every physics step while contact lasts, so the obstacle keeps moving ahead until it
	/// is clear or within 350 of the player.
	/// </summary>
	void OnCollisionStay(Collision collision)
	{
		if(player)
		{
			if(collision.gameObject.tag == "Obstacle")
			{
				float ObstacleDistance = Random.Range(300,700);
				if(this.transform.position.z-player.position.z > 350) 
				{
					
					this.transform.position = new Vector3(this.transform.position.x,respawnHeight,this.transform.position.z+ObstacleDistance);
				}
			}
			
			if(collision.gameObject.tag == "SlideObstacles")
			{
				if(this.transform.position.z-player.position.z > 350)
				{
					this.transform.position = new Vector3(this.transform.position.x,respawnHeight,this.transform.position.z+60);
				}
			}
		}
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(1f);
		// Read once only; if this is null, every player-guarded branch stays off for good.
		player = LoopTrackCs.looptrackCs.Player;
	}
}
