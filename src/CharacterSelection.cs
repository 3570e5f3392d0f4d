/*
 * Drives a seven-character selection screen: Prev and Nxt slide a Player object along x, a play
 * button either starts the game or buys the shown character, and a store button leaves for the
 * store page. Unlocks and coins persist in PlayerPrefs; Start loads them, LateUpdate redraws
 * buttons and text each frame from clickCount, and the press and release handlers change
 * clickCount and unlocks. The play button's alpha doubles as the unlocked flag: 0.5 means
 * playable, 0.2 means buyable.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour 
{
	/// <summary>
	/// Price per character index, matching clickCount; index 0 is free and its string reads "Free".
	/// </summary>
	private int[] coinsToSpend = new int[7]{0,20000,50000,100000,150000,200000,300000};
	private string[] coinsToSpendString = new string[7]{"Free","20000","50000","100000","150000","200000","300000"};
	/// <summary>
	/// Only the first character starts unlocked; Start turns on others from stored flags.
	/// </summary>
	private bool[] charsAvailable = new bool[7]{true,false,false,false,false,false,false};
	
	/// <summary>
	/// X distance between character slots, so slot n sits at n * 10, e.g. the last (6) at 60.
	/// </summary>
	private int increase=10;
	private Color _color;						   
	private GameObject Prev;
	private GameObject Nxt;
	private  GUITexture playChSel;
	private  GUITexture StoreChSel;
	public static string charSelected;
	public  GUIText coinsAvail;
	public  GUIText coinsAlertText;
	public  GUIText coinsToSpendText;
	private  int clickCount=0;
	
	private int CharsUnlocked=1;
	private int totalChars=7;
	public GameObject Player;
	private Rect Originalsize;
	private GUITexture currentButton;
	// Use this for initialization
	void Start () 
	{
		Prev=GameObject.Find("Prev");
		Nxt=GameObject.Find("Nxt");
		playChSel=GameObject.Find("playChSel").guiTexture;
		StoreChSel=GameObject.Find("storeChSel").guiTexture;
		_color=playChSel.color;
		_color.a=0.5f;
		coinsAlertText=GameObject.Find("NoEnoughCoins").guiText;
		// Font sizes scale with screen width, e.g. 1080 pixels gives 60.
		coinsAlertText.fontSize=Screen.width/18;
		coinsAvail.fontSize=Screen.width/18;
		coinsToSpendText.fontSize=Screen.width/18;
		// Seeds the coin balance so later reads and the purchase subtraction start from 0.
		if(!PlayerPrefs.HasKey(GameEnums.Coins))
				{
			PlayerPrefs.SetInt(GameEnums.Coins,0);
				}
		coinsAvail.text=PlayerPrefs.GetInt(GameEnums.Coins).ToString();
		// Flags are stored as the string "true"; any other value, including a missing key, leaves
		// the character locked.
		if(PlayerPrefs.GetString(GameEnums.Char2Unlocked) =="true")
			charsAvailable[1]=true;
		if(PlayerPrefs.GetString(GameEnums.Char3Unlocked) =="true")
			charsAvailable[2]=true;
		if(PlayerPrefs.GetString(GameEnums.Char4Unlocked) =="true")
			charsAvailable[3]=true;
		if(PlayerPrefs.GetString(GameEnums.Char5Unlocked) =="true")
			charsAvailable[4]=true;
		if(PlayerPrefs.GetString(GameEnums.Char6Unlocked) =="true")
			charsAvailable[5]=true;
		if(PlayerPrefs.GetString(GameEnums.Char7Unlocked) =="true")
			charsAvailable[6]=true;
		
		
	}
	
	
	void LateUpdate () 
	{
		
		
		// Clicks are ignored while the more-games view is showing.
		if (Input.GetMouseButtonDown (0)&& !WebViewTest.ismoreGamesShowing) {
			MouseDownCtrl(Input.mousePosition);
		}
		
		if (Input.GetMouseButtonUp (0)&& !WebViewTest.ismoreGamesShowing) {
			MouseReleaseCtrl(Input.mousePosition);
		}
		
		// Prev hides on the first character and Nxt on the last, which keeps clickCount within 0
		// to 6.
		if(clickCount <= 0)
				{
			if(Prev.activeSelf)
			{
				Prev.SetActive(false);
			}
				}
		else
		{	Prev.SetActive(true);
			
		}
		if(clickCount >= totalChars-1)
				{
			if(Nxt.activeSelf)
			{
				Nxt.SetActive(false);
			}
				}
		else
		{	Nxt.SetActive(true);
			
		}
		// Sets the alpha that both mouse handlers test to choose between playing and buying.
		if(charsAvailable[clickCount])
		{
			_color.a=0.5f;
			playChSel.guiTexture.color =_color;
		}
		else
		{
			_color.a=0.2f;
			playChSel.guiTexture.color =_color;
		}
		coinsAvail.text=PlayerPrefs.GetInt(GameEnums.Coins).ToString();
		coinsToSpendText.text=coinsToSpendString[clickCount];
	}
	
	private void MouseDownCtrl(Vector2 position)
	{
		if(clickCount < totalChars-1)
				{
			
			if(Nxt.guiTexture.GetScreenRect().Contains(position))
			{
				GUITexture myButton=Nxt.guiTexture;
				Originalsize =new Rect(myButton.pixelInset.x,myButton.pixelInset.y,myButton.pixelInset.width,myButton.pixelInset.height);
				
				// The pressed button shrinks by 0.02 and is remembered in currentButton so the
				// release can restore it; the no-coins alert slides off to y -0.26.
				iTween.ScaleTo(myButton.gameObject,iTween.Hash("x",-0.02, "y", -0.02, "time",0.1,"delay",0,"easetype", "easeOutQuint"));
				currentButton=myButton;
				iTween.MoveTo(coinsAlertText.gameObject,iTween.Hash("y", -0.26, "time", 0.1f,"delay", 0, "easetype","easeOutExpo"));
			}
				}	
		if(clickCount > 0)
				{
			if(Prev.guiTexture.GetScreenRect().Contains(position))
			{
				
				GUITexture myButton=GameObject.Find("Prev").guiTexture;
				Originalsize =new Rect(myButton.pixelInset.x,myButton.pixelInset.y,myButton.pixelInset.width,myButton.pixelInset.height);
				
				iTween.ScaleTo(myButton.gameObject,iTween.Hash("x",-0.02, "y", -0.02, "time",0.1,"delay",0,"easetype", "easeOutQuint"));
				currentButton=myButton;
				iTween.MoveTo(coinsAlertText.gameObject,iTween.Hash("y", -0.26, "time", 0.1f,"delay", 0, "easetype","easeOutExpo"));
			}
				}	
		
		if(playChSel.GetScreenRect().Contains(position))
		{
			if(playChSel.color.a==0.5f)
			{				
				GUITexture myButton=GameObject.Find("playChSel").guiTexture;
				Originalsize =new  Rect(myButton.pixelInset.x,myButton.pixelInset.y,myButton.pixelInset.width,myButton.pixelInset.height);
				iTween.ScaleTo(myButton.gameObject,iTween.Hash("x",-0.02, "y", -0.02, "time",0.1,"delay",0,"easetype", "easeOutQuint"));
				currentButton=myButton;
			}
			else
			{
				
			}
		}
		if(StoreChSel.GetScreenRect().Contains(position))
		{
			GUITexture myButton=StoreChSel;
			Originalsize =new Rect(myButton.pixelInset.x,myButton.pixelInset.y,myButton.pixelInset.width,myButton.pixelInset.height);
			MenuPage.mee.mgTweenStore(3);
			currentButton=myButton;
		}
			// Every press, wherever it lands, records the Player name for the current index, index
			// 0 giving Player1.
			if(clickCount==0)
					{
			charSelected ="Player1";
					}
			else if(clickCount==1)
			{
			charSelected="Player2";
			}
			else if(clickCount==2)
			{
			charSelected="Player3";	
			}
			else if(clickCount==3)
			{
			charSelected="Player4";	
			}	
					else if(clickCount==4)
					{
			charSelected="Player5";	
					}	
					else if(clickCount==5)
					{
			charSelected="Player6";	
					}	
					else if(clickCount==6)
					{
			charSelected="Player7";	
					}	
		
	}
	
	void OpenGame()
	{
		Loading.levelName ="Game";
		Application.LoadLevel("LoadingScene");	
	}
	
	
	private void MouseReleaseCtrl(Vector2 position)
	{
		
		if(clickCount < totalChars-1)
				{
			if(Nxt.guiTexture.GetScreenRect().Contains(position))
			{
				
				clickCount++;
				// If Player is still at x 0, the index is forced to 1 so the tween targets the
				// second slot.
				if(Player.transform.position.x==0)
				{
					clickCount=1;
					
				}
				// No tween once Player already sits at the last slot, x 60.
				if(Player.transform.position.x != increase*(totalChars-1) )
				{
					iTween.MoveTo(Player,iTween.Hash("x",clickCount*increase,"time",0.5f));
				}
				
			}
				}
		if(clickCount > 0)
				{
		if(Prev.guiTexture.GetScreenRect().Contains(position))
		{
			
			clickCount--;
			// Back at index 0 the target is 0 * -10 = 0; otherwise Player moves one step left from
			// where it is now.
			if(clickCount<1)
			{
				iTween.MoveTo(Player,iTween.Hash("x",clickCount*-increase,"time",0.5));
			}
			else
			{
				
				iTween.MoveTo(Player,iTween.Hash("x",Player.transform.position.x-increase,"time",0.5f));
				
			}
		}
				}
		
		
		// Launching is checked before buying, so a purchase that raises the alpha to 0.5 below
		// does not also start the game on the same release.
		if(playChSel.GetScreenRect().Contains(position))
					{
			if(playChSel.color.a==0.5f)
			{
				Invoke("OpenGame",0.5f);	
			}
			
		}
		
		if(playChSel.GetScreenRect().Contains(position))
		{
			if(playChSel.color.a<0.5f)
			{
				
				// Example: with 60000 coins on index 2 (price 50000) the flag for character 3 is
				// saved and 10000 coins remain; with less, the alert slides up to y 0.26.
				if(PlayerPrefs.GetInt(GameEnums.Coins)>= coinsToSpend[(int)clickCount])
				{
					if(clickCount==1)
					{
						PlayerPrefs.SetString(GameEnums.Char2Unlocked,"true");
					}
					else if(clickCount==2)
					{
						PlayerPrefs.SetString(GameEnums.Char3Unlocked,"true");
					}
					else if(clickCount==3)
					{
						PlayerPrefs.SetString(GameEnums.Char4Unlocked,"true");
					}
					else if(clickCount==4)
					{
						PlayerPrefs.SetString(GameEnums.Char5Unlocked,"true");
					}
					else if(clickCount==5)
					{
						PlayerPrefs.SetString(GameEnums.Char6Unlocked,"true");
					}
					else if(clickCount==6)
					{
						PlayerPrefs.SetString(GameEnums.Char7Unlocked,"true");
					}
					
					
					charsAvailable[(int)clickCount]= true;
					_color.a =0.5f;
					playChSel.guiTexture.color=_color;
					
					PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)-coinsToSpend[(int)clickCount]);
					coinsAvail.text=PlayerPrefs.GetInt(GameEnums.Coins).ToString();
					
				}
				else
				{
					iTween.MoveTo(coinsAlertText.gameObject,iTween.Hash("y", 0.26, "time", 0.5f,"delay", 0, "easetype","easeOutExpo"));
				}
				
				
				
			}
			
			
		}
		if(StoreChSel.GetScreenRect().Contains(position))
		{
			// StorePage slides in after 0.5 seconds while this page slides right, then jumps to x
			// -1 after 1 second with zero duration.
			iTween.MoveTo(GameObject.Find("StorePage"), iTween.Hash("x",0,"time",1,"delay",0.5f,"easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("CharSelectionpage"), iTween.Hash("x",1,"time",1,"delay",0,"easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("CharSelectionpage"), iTween.Hash("x",-1,"time",0,"delay",1,"easetype", "easeOutExpo"));
			MenuPage.wantedCameraPosition =MenuPage.initCameraPosition;
			print ("store Sel");
			
		}
		print ("char Count" + clickCount);
		
		if(currentButton!=null)
		{
			// currentButton is never cleared, so each later release re-tweens the last pressed
			// button.
			iTween.ScaleTo (currentButton.gameObject, iTween.Hash ("x",0, "y", 0, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
		}
	
		
	}
	
	
		
}
