using UnityEngine;

public class Menu : MonoBehaviour
{
	
	public Menu ()
	{
	}
	// Use this for initialization
	void Start ()
	{
		
		// Runs the actions registered for the menu page.
		gameConfigs.mee.runActions(gameConfigs.MENU_page);
		

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnGUI()
	{
		
		if(GUI.Button(new Rect(10,70,50,30),"InGame" ))
		{
			Application.LoadLevel("Ingame");
		}


		
	}
}
