/*
 * Spins a coin each frame and puts it back after pickups. Two seconds after Start it caches the
 * camera's target as player, which turns on a respawn at height 35 for coins that fell below -30.
 * Two seconds after a Player touch it returns to its starting positions.
 */
using UnityEngine;
using System.Collections;

public class cointRotation : MonoBehaviour {
	private float rotVal;
	public static bool magnetEnabled;
	private Transform player;
	private float range;
	private Vector3 oldLocalPos;
	private Vector3 oldWorldPos;
	private float PlayerZpos;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(wait("start"));
		rotVal=Random.Range(1.2f,1.6f);
		
		oldLocalPos=transform.localPosition;
		oldWorldPos=transform.position;
	}
	
	int magDelay;
	// Update is called once per frame
	void Update ()
	{
		
		transform.Rotate(rotVal,0,0);
		
		if(player)	
		{
			
			if(transform.position.y<-30)
			{
				rigidbody.velocity=Vector3.zero;
				transform.position = new Vector3(transform.position.x, 35, transform.position.z);
			}	
		
		}
		
	}
	
	public AudioClip ac;
	
	void OnEnabled()
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Player")
		{
			StartCoroutine(wait("resetPos"));
		}
		
	}
	
	IEnumerator wait(string str)
	{
		yield return new WaitForSeconds(2f);
		
		
		if(str=="start")
		{
			// Needs SmoothFollowCs.mee to be set by this time.
			player=SmoothFollowCs.mee.target;
		}
		
		else if(str=="resetPos")
		{
			print("restor coin Pos");
			transform.position=oldWorldPos;
			// Local position is applied last, so it wins if the parent has moved since Start.
			transform.localPosition=oldLocalPos;
		}
	}
}
