/*
 * Runs a store screen. Start finds the scene buttons, starts the billing plugin, subscribes to its
 * purchase and inventory events, and hides the second tab's panels off screen. Each frame,
 * LateUpdate passes mouse presses and releases to the handlers unless the more-games view is
 * showing, then reapplies checkLocks. Pressing a buy button requests the product with the same
 * index and shrinks the button; releasing scales it back. Purchase and inventory callbacks add
 * coins or set the no-ads flag in PlayerPrefs through checkWithProductId, and free-coin panels pay
 * a reward after a delay that is stored as "true", so each pays only once.
 */
using UnityEngine;
using Prime31;
using MiniJSON;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System;

public class StorePage : MonoBehaviour
{
	/// <summary>
	/// Filled by name in Start; buyN buys skus[N-1] in MouseDownCtrl.
	/// </summary>
	private GameObject buy1;
	private GameObject buy2;
	private GameObject buy3;
	private GameObject buy4;
	private GameObject buy5;
	
	private GameObject free1;
	private GameObject free2;
	private GameObject free3;
	
	private GameObject tab1;
	private GameObject tab2;
	
	private GameObject window1;
	private GameObject window2;
	private GameObject window3;
	private GameObject window4;
	
	private Rect Originalsize;
	
	/// <summary>
	/// Last buy button pressed. MouseReleaseCtrl scales it back, and it stays set after release, so
	/// every later release tweens it again.
	/// </summary>
	private GUITexture currentButton;
	
	
	/// <summary>
	/// The same strings are compared literally in checkWithProductId, so changing one entry here
	/// without changing it there means the purchase completes but nothing is credited.
	/// </summary>
	string[] skus = {"com.timuzsolutions.skyskates.noads"
					, "com.timuzsolutions.skyskates.40kcash"
					, "com.timuzsolutions.skyskates.80kcash"
					, "com.timuzsolutions.skyskates.300kcash"
					, "com.timuzsolutions.skyskates.650kcash"};
	
	void Start(){
		// buy1 and buy2 are still null at this point, so the null checks in checkLocks make this
		// first call do nothing.
		checkLocks();
		string base64key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		
		buy1 = GameObject.Find("buy1Store");
		buy2 = GameObject.Find("buy2Store");
		buy3 = GameObject.Find("buy3Store");
		buy4 = GameObject.Find("buy4Store");
		buy5 = GameObject.Find("buy5Store");
		
		tab1 = GameObject.Find("Tab1");
		tab2 = GameObject.Find("Tab2");
		
		window1 = GameObject.Find("Window1");
		window2 = GameObject.Find("Window2");
		window3 = GameObject.Find("Window3");
		window4 = GameObject.Find("Window4");
		
		// The plugin is initialised before any purchaseProduct call can come from MouseDownCtrl,
		// and the handlers are subscribed right after.
		GoogleIAB.init( base64key );
		
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		// A tab faded to 0.2 marks the selected one; pressing tab1 or tab2 later dims the pressed
		// tab and restores the other to 1.
		iTween.FadeTo(tab1, iTween.Hash("alpha",0.2f, "time", 0.5f, "delay", 0.5, "easetype", "easeOutExpo"));
		
		// With time 0 the move is immediate; x -50 lies far outside the 0 to 1 screen range these
		// GUI objects use, so windows 2 to 4 start hidden and only the first tab's content is
		// visible.
		iTween.MoveTo(window2, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
		iTween.MoveTo(window3, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
		iTween.MoveTo(window4, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
		
		// MouseDownCtrl compares these flags to the exact string "false"; without seeding,
		// GetString returns its default, which never matches, so the free-coin panels would never
		// respond.
		if ( !PlayerPrefs.HasKey( GameEnums.freeCoins1 ) ){
			PlayerPrefs.SetString(GameEnums.freeCoins1, "false");
		}
		if ( !PlayerPrefs.HasKey( GameEnums.freeCoins2 ) ){
			PlayerPrefs.SetString(GameEnums.freeCoins2, "false");
		}
		if ( !PlayerPrefs.HasKey( GameEnums.freeCoins3 ) ){
			PlayerPrefs.SetString(GameEnums.freeCoins3, "false");
		}
	}
	
	void LateUpdate () {
		if( Input.GetMouseButtonDown(0) && !WebViewTest.ismoreGamesShowing){
			MouseDownCtrl(Input.mousePosition);
			print("-----");
		}
		if( Input.GetMouseButtonUp(0)  && !WebViewTest.ismoreGamesShowing){
			MouseReleaseCtrl(Input.mousePosition);
		}
		// Runs every frame so a flag set by a callback or elsewhere hides its button without
		// waiting for input.
		checkLocks();
    }
	
	/// <summary>
	/// Each check is a separate if, so every object whose rect holds the point reacts. Objects
	/// parked at x -50 are off screen and cannot match. A purchase starts on press, not release.
	/// </summary>
	void MouseDownCtrl ( Vector2 position ){
		if(buy1.guiTexture.GetScreenRect().Contains(position)){
			GUITexture button = buy1.guiTexture;
			Originalsize = new Rect(button.pixelInset.x,button.pixelInset.y, button.pixelInset.width,button.pixelInset.height);
			iTween.ScaleTo(button.gameObject, iTween.Hash("x",-0.02,"y",-0.02, "time",0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = button;
			GoogleIAB.purchaseProduct( skus[0], "payload that gets stored and returned" );
		}
		if(buy2.guiTexture.GetScreenRect().Contains(position)){
			GUITexture button = buy2.guiTexture;
			Originalsize = new Rect(button.pixelInset.x,button.pixelInset.y, button.pixelInset.width,button.pixelInset.height);
			iTween.ScaleTo(button.gameObject, iTween.Hash("x",-0.02,"y",-0.02, "time",0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = button;
			GoogleIAB.purchaseProduct( skus[1], "payload that gets stored and returned" );
		}
		if(buy3.guiTexture.GetScreenRect().Contains(position)){
			GUITexture button = buy3.guiTexture;
			Originalsize = new Rect(button.pixelInset.x,button.pixelInset.y, button.pixelInset.width,button.pixelInset.height);
			iTween.ScaleTo(button.gameObject, iTween.Hash("x",-0.02,"y",-0.02, "time",0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = button;
			
			GoogleIAB.purchaseProduct( skus[2], "payload that gets stored and returned" );
		}
		if(buy4.guiTexture.GetScreenRect().Contains(position)){
			GUITexture button = buy4.guiTexture;
			Originalsize = new Rect(button.pixelInset.x,button.pixelInset.y, button.pixelInset.width,button.pixelInset.height);
			iTween.ScaleTo(button.gameObject, iTween.Hash("x",-0.02,"y",-0.02, "time",0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = button;
			GoogleIAB.purchaseProduct( skus[3], "payload that gets stored and returned" );
		}
		if(buy5.guiTexture.GetScreenRect().Contains(position)){
			GUITexture button = buy5.guiTexture;
			Originalsize = new Rect(button.pixelInset.x,button.pixelInset.y, button.pixelInset.width,button.pixelInset.height);
			iTween.ScaleTo(button.gameObject, iTween.Hash("x",-0.02,"y",-0.02, "time",0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = button;
			
			GoogleIAB.purchaseProduct( skus[4], "payload that gets stored and returned" );
		}
		
		// Tab 1 brings window1 to x 0.51 and the buy buttons to x 0.73, and sends windows 2 to 4
		// off screen. Tab 2 does the reverse.
		if(tab1.guiTexture.GetScreenRect().Contains(position)){
			iTween.FadeTo(tab1, iTween.Hash("alpha",0.2f, "time", 0.2f, "delay", 0, "easetype", "easeOutExpo"));
			iTween.FadeTo(tab2, iTween.Hash("alpha",1f, "time", 0.2f, "delay", 0, "easetype", "easeOutExpo"));
			
			iTween.MoveTo(window2, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(window3, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(window4, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(window1, iTween.Hash("x", 0.51,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			
			
			iTween.MoveTo(buy1, iTween.Hash("x", 0.73,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(buy2, iTween.Hash("x", 0.73,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(buy3, iTween.Hash("x", 0.73,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(buy4, iTween.Hash("x", 0.73,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(buy5, iTween.Hash("x", 0.73,"time",0, "delay", 0, "easetype", "easeOutExpo"));
		}
		if(tab2.guiTexture.GetScreenRect().Contains(position)){
			iTween.FadeTo(tab2, iTween.Hash("alpha",0.2f, "time", 0.2f, "delay", 0, "easetype", "easeOutExpo"));
			iTween.FadeTo(tab1, iTween.Hash("alpha",1f, "time", 0.2f, "delay", 0, "easetype", "easeOutExpo"));
			
			iTween.MoveTo(window1, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(window2, iTween.Hash("x", 0.51,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(window3, iTween.Hash("x", 0.51,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(window4, iTween.Hash("x", 0.51,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			
			iTween.MoveTo(buy1, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(buy2, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(buy3, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(buy4, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(buy5, iTween.Hash("x", -50,"time",0, "delay", 0, "easetype", "easeOutExpo"));
		}
		
		// A panel only responds while its flag is "false". CancelInvoke before Invoke makes
		// repeated taps within five seconds restart one timer instead of queuing several rewards.
		// The reward is paid when the timer fires, whatever happened with the share.
		if(window2.guiTexture.GetScreenRect().Contains(position) && (PlayerPrefs.GetString(GameEnums.freeCoins1) == "false")){
			CancelInvoke("giveFreeCoins1");
			Invoke("giveFreeCoins1", 5.0f);
			
			GameConfigs2015.shareNew();
			// google play analytics share
			Analytics.gua.sendEventHit("ShareStore","SharePublishEvent",null,-1);
		}
		if(window3.guiTexture.GetScreenRect().Contains(position) && (PlayerPrefs.GetString(GameEnums.freeCoins2) == "false")){
			CancelInvoke("giveFreeCoins2");
			Invoke("giveFreeCoins2", 5.0f);
			Application.OpenURL("market://details?id=com.timuzsolutions.stuntman3d");
		}
		if(window4.guiTexture.GetScreenRect().Contains(position) && (PlayerPrefs.GetString(GameEnums.freeCoins3) == "false")){
			CancelInvoke("giveFreeCoins3");
			Invoke("giveFreeCoins3", 5.0f);
			
			GameConfigs2015.shareNew();
		}
		
		// The lookup by name runs on every press, not just once in Start.
		if (GameObject.Find("AdFree").guiTexture.HitTest(position)) {
			gameConfigs.mee.showAdFreeMessage();
		}
	}
	
	/// <summary>
	/// For example, with 12000 coins this stores 13000 and sets freeCoins1 to "true". From then on,
	/// the check in MouseDownCtrl fails for window2.
	/// </summary>
	void giveFreeCoins1(){
		PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+1000);
		PlayerPrefs.SetString(GameEnums.freeCoins1, "true");
	}
	void giveFreeCoins2(){
		PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+2500);
		PlayerPrefs.SetString(GameEnums.freeCoins2, "true");
	}
	void giveFreeCoins3(){
		PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+1000);
		PlayerPrefs.SetString(GameEnums.freeCoins3, "true");
	}
	
	
	/// <summary>
	/// Only the scale reset has an effect here; it returns the last pressed button to scale 0 over
	/// 0.1 seconds.
	/// </summary>
	void MouseReleaseCtrl ( Vector2 position ){
		if(buy1.guiTexture.GetScreenRect().Contains(position) && buy1.activeInHierarchy){
		}
		if(buy2.guiTexture.GetScreenRect().Contains(position) && buy2.activeInHierarchy){
		}
		
		if(currentButton != null){
			iTween.ScaleTo(currentButton.gameObject, iTween.Hash("x",0,"y",0, "time",0.1, "delay", 0, "easetype", "easeOutQuint"));
		}
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// Credits first, then rechecks locks, so a no-ads purchase hides buy1 in the same call.
		checkWithProductId(purchase.productId);
		checkLocks();
	}
	/// <summary>
	/// Matches exact id strings in separate ifs; an unknown id changes nothing. Each call adds its
	/// amount again, so an id passed in twice is credited twice. For example, 40kcash with 5000
	/// coins stores 45000.
	/// </summary>
	private void checkWithProductId(string _productId){
		if(_productId == "com.timuzsolutions.skyskates.noads"){
			PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
		}
		if(_productId == "com.timuzsolutions.skyskates.40kcash"){
			PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins)+40000);
		}
		if(_productId == "com.timuzsolutions.skyskates.80kcash"){
			PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins)+80000);
		}
		if(_productId == "com.timuzsolutions.skyskates.300kcash"){
			PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins)+300000);
		}
		if(_productId == "com.timuzsolutions.skyskates.650kcash"){
			PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins)+650000);
		}
	}
	
	/// <summary>
	/// A failed purchase changes no PlayerPrefs; the pressed button is restored only by
	/// MouseReleaseCtrl.
	/// </summary>
	void purchaseFailedEvent( string error, int dummyParam )
	{
	}
	
	void queryInventoryFailedEvent( string error )
	{
	}
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// Every purchase the inventory reports is sent through the same crediting path as a fresh
		// purchase.
		foreach(GooglePurchase p in purchases){
			checkWithProductId(p.productId);
		}
		
		checkLocks();
	}
	
	
	/// <summary>
	/// Only buy1 and buy2 can be hidden here. buy1 is hidden by the no-ads flag and buy2 by
	/// TotalUnlockedChars, each only when the stored string is exactly "true". A button is never
	/// reactivated here.
	/// </summary>
	void checkLocks(){
		if(buy1 != null && PlayerPrefs.GetString(gameConfigs.NoAdsDone) =="true"){
			buy1.SetActive(false);
		}
		if(buy2 != null && PlayerPrefs.GetString(GameEnums.TotalUnlockedChars)=="true"){
			buy2.SetActive(false);
		}
	}
}
