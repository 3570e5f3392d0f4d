/*
 * Recycles a coin set along the track: once the player is over 150 units past it, it re-enables
 * its child coins on half of the passes and moves 700 units ahead at height 7.
 */
using UnityEngine;

public class coinsVisibleCheck : MonoBehaviour {

	GameObject coinSet;

	float PlayerZpos;
	// Use this for initialization
	void Start () {
		coinSet=gameObject;
	}
	
	int tempNum;
	bool temp;
	// Update is called once per frame
	void Update () {
	if(LoopTrackCs.looptrackCs.Player)
	{
	PlayerZpos=LoopTrackCs.looptrackCs.Player.position.z-150;
	
		if(PlayerZpos>transform.position.z  )
		{
			// An integer Range excludes the upper bound, giving 0 or 1.
			tempNum=UnityEngine.Random.Range(0,2);
			if(tempNum==1)
			{
				restoreCoins();
			}
		}
		if(PlayerZpos>transform.position.z  )
		{
			transform.position = new Vector3(transform.position.x,7 , transform.position.z+700);
		}
	}
	}
	
	
	void restoreCoins()
	{
		for(int i=0;i<coinSet.transform.GetChildCount();i++)
		{
			coinSet.transform.GetChild(i).gameObject.SetActive(true);
		}
	}
}
