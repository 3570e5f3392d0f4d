/*
 * Runs the in-app store screen: it starts billing, listens for purchase and inventory results, and
 * turns taps on two lock buttons into purchases of the two product ids. Both purchase and
 * inventory results pass through checkWithProductId, which saves unlock flags to PlayerPrefs;
 * checkLocks then hides the buttons those flags cover.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the no-ads product and index 1 the pack that unlocks characters and grants coins;
	/// checkWithProductId matches these exact strings.
	/// </summary>
	string[] skus = {
		"com.calvivia.runrun3d.noads" ,
		"com.calvivia.runrun3d.propack"
	};
	
	private GameObject lockTex1;
	private GameObject lockTex2;
	private int CoinstoBuy;
	
	public GUITexture homeBtn;
	
	void Start()
	{
		// initialize the plugin with the public key
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init( publicKey );
		
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		
		
		// listen for query inventory completion
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
	
		
		// Found by name; Update compares raycast hits against the same names.
		lockTex1=GameObject.Find("UnlockAdsBtn");
		lockTex2=GameObject.Find("UnlockCharBtn");
		checkLocks();
		
		
		// A square home button an eighth of the screen width wide, e.g. 100 px on an 800 px
		// screen.
		homeBtn.pixelInset=new Rect(0,0,Screen.width/8,Screen.width/8);
	}
	
	RaycastHit hit = new RaycastHit();
	Ray ray = new Ray();
	
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast( ray , out hit ))
			{
				if(hit.transform.name=="UnlockAdsBtn")
				{
					GoogleIAB.purchaseProduct( skus[0], "payload that gets stored and returned" );
				}
				
				if(hit.transform.name=="UnlockCharBtn")
				{
					GoogleIAB.purchaseProduct( skus[1], "payload that gets stored and returned" );
				}
			}
			
			MovementControl(Input.mousePosition);
			checkLocks();
		}
	}
	
	
	
	
	void MovementControl(Vector2 position)
	{
		// GetScreenRect and Input.mousePosition both measure pixels from the bottom-left, so the
		// rect can test the tap directly.
		if(homeBtn.GetScreenRect().Contains(position))
		{
			Loading.levelName="Menu";
			Application.LoadLevel("LoadingScene");
		}
	}
	
	
	void checkLocks()
	{
		
		// Flags are stored as the string true; any other value, including an unset key, leaves the
		// button shown.
		if(PlayerPrefs.GetString(gameConfigs.NoAdsDone)=="true")
		{
			lockTex1.SetActive(false);
		}
		
		
		if(PlayerPrefs.GetString(GameEnums.TotalUnlockedChars)=="true")
		{
			lockTex2.SetActive(false);
		}
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		checkWithProductId(purchase.productId);
		
		checkLocks();
	}
	
	void checkWithProductId(string _productId)
	{
		if(_productId == skus[0])
		{
			PlayerPrefs.SetString(gameConfigs.NoAdsDone,"true");
			lockTex1.SetActive(false);
		}
		
		if(_productId == skus[1])
		{
			PlayerPrefs.SetString(GameEnums.Char2Unlocked,"true");
			PlayerPrefs.SetString(GameEnums.Char3Unlocked,"true");
			PlayerPrefs.SetString(GameEnums.TotalUnlockedChars,"true");
			// Adds 700000 coins on top of the saved total.
			PlayerPrefs.SetInt(GameEnums.Coins , PlayerPrefs.GetInt(GameEnums.Coins) + 700000 );
			lockTex2.SetActive(false);
		}
	}
	void purchaseFailedEvent( string error, int dummyParam )
	{
	}


void queryInventoryFailedEvent( string error )
{
}
	// Handles reporting the results from a queryInventory call.
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		// The skus parameter hides the field here; checkWithProductId still compares against the
		// field's product ids.
		Debug.Log( string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// Reapplies each owned purchase so unlock flags are restored from the store's records.
		foreach(GooglePurchase _p in purchases)
		{
			checkWithProductId(_p.productId);
		}
		
		checkLocks();
	}
}
