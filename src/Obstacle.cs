/*
 * Recycles one obstacle along the track. Once the player is 50 units past it, Update moves it 700
 * units beyond that point at height 35. Touching the ground stops it, while touching another
 * obstacle, a pickup or the ramp pushes it another 700 units ahead. Update does nothing until wait
 * has read the player.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour {

	Transform player;
	
	int[] coinPos = new int[]{10, 0, -10};
	
	float PlayerZpos;
	int RandomX;
	float RandomZ;
	int respawnHeight = 35;
	
	public bool isCenterObj;
	
	float farDistance = 700;
	
	float[] vals = new float[3]{400f, 600f, 800};
	
	// Use this for initialization
	void Start () {
		StartCoroutine(wait());
	}
	
	void Update () {
		
		if (player)
		{
			// Example: a player at z 1000 gives 950, so an obstacle at z 900 respawns at z 1650.
			PlayerZpos = player.position.z - 50;
			
			
			if (PlayerZpos > transform.position.z)
			{
				RandomX = Random.Range(0, 3);
				// Wakes the body that OnTriggerEnter put to sleep on the ground, so physics moves
				// it again after the respawn.
				rigidbody.WakeUp();
				
				rigidbody.velocity = Vector3.zero;
				transform.rotation = Quaternion.Euler(0, 0, 0);
				// Centre obstacles go back to x 0; the others keep their current x lane.
				if(isCenterObj){
					transform.position = new Vector3(0, respawnHeight, PlayerZpos + farDistance);
				}else{
					transform.position = new Vector3(transform.position.x, respawnHeight, PlayerZpos + farDistance);
				}
			}
			
			Debug.DrawRay (transform.position, transform.forward, Color.red);
			
			RaycastHit hit1;
			// Anything tagged as an obstacle within 300 units ahead causes a further 700-unit jump
			// to avoid clustering.
			if (Physics.Raycast (transform.position, transform.forward, out hit1, 300f))
			{
				
				if (hit1.collider.tag == "Obstacle" || hit1.collider.tag == "SlideObstacles")
				{
					transform.position = new Vector3(transform.position.x, respawnHeight, transform.position.z + farDistance);
				}        
			}
			
		}
		
	}
	
	void OnTriggerEnter (Collider other)
	{
		
		if (other.tag == "Ground")
		{
			// Sleeping the body and zeroing both velocities hold it still until the next respawn
			// wakes it; it is then raised 1 unit.
			rigidbody.Sleep();
			transform.rotation = Quaternion.Euler(0, 0, 0);

			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			transform.position = new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z);
		}
		
		else if (other.tag == "Obstacle")
		{
			transform.position = new Vector3(transform.position.x, respawnHeight, transform.position.z + farDistance);
		}
		
		else if (other.tag == "SlideObstacles")
		{
			transform.position = new Vector3(transform.position.x, respawnHeight, transform.position.z + farDistance);
		}
		else if(other.name == "ramp"){
			transform.position = new Vector3(transform.position.x, respawnHeight, transform.position.z + farDistance);
		}
		
	}
	
	/// <summary>
	/// Mirrors OnTriggerEnter for solid contacts, except that ground contact only zeroes velocity
	/// and pickups tagged MagicBox, Shield or Key also push the obstacle ahead.
	/// </summary>
	void OnCollisionEnter (Collision collision)
	{
		
		if (collision.gameObject.tag == "Ground")
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
		
		else if (collision.gameObject.tag == "Obstacle")
		{
			transform.position = new Vector3(transform.position.x, respawnHeight, transform.position.z + farDistance);
		}
		
		else if (collision.gameObject.tag == "SlideObstacles")
		{
			transform.position = new Vector3(transform.position.x, respawnHeight, transform.position.z + farDistance);
		}
		
		else if ( collision.gameObject.tag == "MagicBox"
			|| collision.gameObject.tag == "Shield"
			|| collision.gameObject.tag == "Key")
		{
			transform.position = new Vector3(transform.position.x, respawnHeight, transform.position.z + farDistance);
		}
		else if(collision.gameObject.name == "ramp"){
			transform.position = new Vector3(transform.position.x, respawnHeight, transform.position.z + farDistance);
		}
		
	}
	
	/// <summary>
	/// Reads the player from LoopTrackCs one second after Start; until then player is null and
	/// Update skips everything.
	/// </summary>
	IEnumerator wait()
	{
        yield return new WaitForSeconds(1);
		player = LoopTrackCs.looptrackCs.Player;
	}
}
