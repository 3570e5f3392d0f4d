using UnityEngine;

/// <summary>
/// Places the sets of objects on a track segment: each on a random lane, spread over the segment.
/// </summary>
public class RandomObjsManager : MonoBehaviour
{
	public static RandomObjsManager mee;
	public GameObject[] objsSet_start;
	public GameObject[] objsSet1;
	public GameObject[] objsSet2;
	private int[] lanes = new int[3]{10, 0, -10};
	private float segmentLength = 434;
	
	void Awake ()
	{
		mee = this;
	}
	
	public void arrangeObjects (GameObject[] objs, float z)
	{
		for (int i = 0; i < objs.Length; i++)
		{
			objs[i].transform.position = new Vector3(lanes[Random.Range(0, 3)], objs[i].transform.position.y, z + segmentLength * (i + 1) / (objs.Length + 1));
			objs[i].SetActive(true);
		}
	}
}
