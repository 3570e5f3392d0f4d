using UnityEngine;

public class Ingame : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
		// Runs the actions registered for the in-game page at scene start.
		gameConfigs.mee.runActions(gameConfigs.INGAME_page);
		
	}
	
	// Update is called once per frame
	void Update ()
	{



	}
	
	void OnGUI()
	{
		// These buttons load the result scenes directly.
		if(GUI.Button(new Rect(50,50,100,100),"LevelFail" ))
		{
			Application.LoadLevel("LevelFail");
		}
		if(GUI.Button(new Rect(200,50,100,100),"LevelComplete" ))
		{
			Application.LoadLevel("LevelComplete");
		}
		
		
		
	}

}
