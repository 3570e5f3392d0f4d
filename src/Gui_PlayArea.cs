using UnityEngine;

/// <summary>
/// The run's HUD: the countdown text, the coins of the run, the shield timer and the continue
/// prompt that Fall raises through showKeyPop.
/// </summary>
public class Gui_PlayArea : MonoBehaviour
{
	public static Gui_PlayArea gui;
	public static GUIText TimerText;
	public int Coins;
	public GUIText coinsTxt;
	public GUITexture coinsDoubler;
	public GUIText coinsDoublerTxt;
	
	void Awake ()
	{
		gui = this;
		TimerText = GameObject.Find("TimerText").guiText;
	}
	
	void OnGUI ()
	{
		if (PlyerMStright.playerStraight && PlyerMStright.playerStraight.showKeyPop)
		{
			// A saved key buys a revive.
			if (PlayerPrefs.GetInt(GameEnums.Keys) > 0 && GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 120, 200, 100), "Continue"))
			{
				PlayerPrefs.SetInt(GameEnums.Keys, PlayerPrefs.GetInt(GameEnums.Keys) - 1);
				PlyerMStright.playerStraight.Restart2();
			}
			if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 20, 200, 100), "Menu"))
			{
				PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins) + Coins);
				MenuPage.showCharSel = true;
				Loading.levelName = "Menu";
				Application.LoadLevel("LoadingScene");
			}
		}
	}
}
