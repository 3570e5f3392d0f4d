/*
 * Drives the main menu scene. On Start it caches the button textures, sizes every child GUITexture
 * from the screen width, records where the camera starts and opens either the main menu or the
 * character selection page. LateUpdate passes left-button presses to MouseDownCtrl and releases to
 * MouseReleaseCtrl, and it eases the main camera toward the static wantedCameraPosition. A press
 * shrinks the touched button and can reposition the more-games camera. A release slides pages in
 * and out with iTween, changes wantedCameraPosition, or opens Play Games achievements and
 * leaderboards.
 */
using UnityEngine;
using System.Collections;

public class MenuPage : MonoBehaviour 
{
	public GameObject Player;
	public GameObject whitescreen;
	private GUITexture[] AllPages;
	/// <summary>
	/// Static, so the count carries across scene loads; Start adds one each time this menu starts.
	/// </summary>
	public static int showedtimes;
	
	GameObject menuupmainposs; 
	GameObject menuupupposs;
	GameObject menudownmainposs;
	GameObject menudowndownposs;
	
	/// <summary>
	/// When this is true as Start runs, the menu opens on character selection; Start then clears
	/// it, so a later load opens the main menu unless it is set again.
	/// </summary>
	public static bool showCharSel;
	
	public AudioClip clickAudio;
	
	GUITexture playmenu;
	GUITexture achivmenu;	
	GUITexture lboardmenu;
	GUITexture settingsmenu;	
	GUITexture storeMenu;
	
	GUITexture HomeChSel;	
	GUITexture HomeSettings;	
	GUITexture HomeStore;	
	
	public GameObject moreGamesCamera;
	public Vector3[] newMgPoses;
	public GameObject adFreeBTN;
	
	/// <summary>
	/// Captured in Start. The character-selection camera target is an offset from it, and going
	/// home restores it.
	/// </summary>
	public static Vector3 initCameraPosition;
	/// <summary>
	/// LateUpdate eases the main camera toward this every frame; being static, it keeps its last
	/// value across scene loads until Start sets it again.
	/// </summary>
	public static Vector3 wantedCameraPosition;
	
	Quaternion wantedCameraRotation;
	Rect Originalsize;
	
	/// <summary>
	/// Last button hit by MouseDownCtrl; MouseReleaseCtrl tweens it back to zero scale.
	/// </summary>
	GUITexture currentButton;
	
	/// <summary>
	/// Static handle to the most recently started instance, assigned first thing in Start.
	/// </summary>
	public static MenuPage mee = null;
	
	void Start () 
	{
		mee = this;
		showedtimes++;
		// Collected before resolutionIndependent runs, because that method resizes every entry in
		// this array.
		AllPages = transform.GetComponentsInChildren<GUITexture>();
		
		menuupmainposs = GameObject.Find("menuupmainposs");
		menuupupposs = GameObject.Find("menuupupposs");
		menudownmainposs = GameObject.Find("menudownmainposs");
		menudowndownposs = GameObject.Find("menudowndownposs");
		
		// Each of these Find calls must succeed: a missing object makes .guiTexture throw, and the
		// rest of Start, including sizing and page setup, never runs.
		playmenu = GameObject.Find("playmenu").guiTexture;
		achivmenu = GameObject.Find("achivmenu").guiTexture;
		lboardmenu = GameObject.Find("lboardmenu").guiTexture;
		settingsmenu = GameObject.Find("settingsmenu").guiTexture;
		storeMenu = GameObject.Find("storeMenu").guiTexture;
		
		HomeChSel = GameObject.Find("HomeChSel").guiTexture;
		HomeSettings = GameObject.Find("HomeSettings").guiTexture;
		HomeStore = GameObject.Find("HomeStore").guiTexture;
		
		resolutionIndependent();
		
		// Captured before either branch because both branches compute wantedCameraPosition from
		// it.
		initCameraPosition = Camera.main.transform.position;
		if(showCharSel){
			showCharSelection();
		}else{
			showMenuPage();
			wantedCameraPosition = initCameraPosition;
		}
		
		gameConfigs.mee.runActions(gameConfigs.MENU_page);
		showCharSel = false;
	}
	
	
	/// <summary>
	/// Deactivates adFreeBTN as soon as the coroutine starts; it is started from the play press and
	/// the settings release.
	/// </summary>
	IEnumerator showAdFreeBTN(bool show){
		adFreeBTN.SetActive(false);
		yield return new WaitForSeconds(1);
	}
	
	
	/// <summary>
	/// A zero-time tween snaps the more-games camera, in local space, to 30 units left of
	/// newMgPoses[0]; after 0.7 s a second tween slides it to newMgPoses[_index] over 0.5 s.
	/// Callers pass 0 to 3, so newMgPoses needs at least four entries or the indexing throws.
	/// </summary>
	void moveMoregameCAM(int _index){
		iTween.MoveTo(moreGamesCamera, iTween.Hash("position", newMgPoses[0] - new Vector3(30, 0, 0), "time", 0, "delay", 0, "islocal", true));
		iTween.MoveTo(moreGamesCamera, iTween.Hash("position", newMgPoses[_index], "time", 0.5f, "delay", 0.7f, "islocal", true));
	}
	
	
	
	/// <summary>
	/// Main-menu entry state: fades the white screen out after 0.5 s, fades the title from zero to
	/// full over one second after a one-second delay, and parks the settings, store and
	/// character-selection pages at x -3 at once.
	/// </summary>
	void showMenuPage(){
		iTween.FadeTo(whitescreen, iTween.Hash("alpha", 0, "time", 0.5f, "delay", 0.5, "easetype", "easeOutExpo"));
		iTween.MoveTo(whitescreen, iTween.Hash("x", -3, "time", 0, "delay", 0, "easetype", "easeOutExpo"));
		
		print("showMenu");
		iTween.FadeTo(GameObject.Find("Title"), iTween.Hash("alpha", 0, "time", 0f, "delay", 0, "easetype", "easeOutExpo"));
		iTween.FadeTo(GameObject.Find("Title"), iTween.Hash("alpha", 1, "time", 1f, "delay", 1));
		iTween.MoveTo(GameObject.Find("SettingsPage"), iTween.Hash("x", -3, "time", 0, "delay", 0, "easetype", "easeOutExpo"));
		iTween.MoveTo(GameObject.Find("StorePage"), iTween.Hash("x", -3, "time", 0, "delay", 0, "easetype", "easeOutExpo"));
		iTween.MoveTo(GameObject.Find("CharSelectionpage"), iTween.Hash("x", -3, "time", 0, "delay", 0, "easetype", "easeOutExpo"));
		moveMoregameCAM(0);
	}
	
	/// <summary>
	/// Opens straight onto character selection. It uses the same menupage and CharSelectionpage
	/// tweens that the play button runs on release, and it sets the camera target 3.5 left, 1.5
	/// down and 3 back from initCameraPosition.
	/// </summary>
	void showCharSelection(){
		iTween.FadeTo(whitescreen, iTween.Hash("alpha", 0, "time", 0.5f, "delay", 0.5, "easetype", "easeOutExpo"));
		iTween.MoveTo(whitescreen, iTween.Hash("x", -3, "time", 0, "delay", 0, "easetype", "easeOutExpo"));
		
		// Slides menupage to x 1 over one second. A zero-time tween delayed one second then parks
		// it at x -1, so the later return to x 0 comes in from the other side.
		iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", 1, "time", 1f, "delay", 0f, "easetype", "easeOutExpo"));
		iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", -1, "time", 0f, "delay", 1f, "easetype", "easeOutExpo"));
		iTween.MoveTo(GameObject.Find("SettingsPage"), iTween.Hash("x", -3, "time", 0, "delay", 0, "easetype", "easeOutExpo"));
		iTween.MoveTo(GameObject.Find("StorePage"), iTween.Hash("x", -3, "time", 0, "delay", 0, "easetype", "easeOutExpo"));
		iTween.MoveTo(GameObject.Find("CharSelectionpage"), iTween.Hash("x", 0, "time", 1, "delay", 0.5f, "easetype", "easeOutExpo"));
		wantedCameraPosition = new Vector3(initCameraPosition.x - 3.5f, initCameraPosition.y - 1.5f, initCameraPosition.z - 3);
		moveMoregameCAM(1);
	}
	
	void LateUpdate() {
		// Clicks are ignored while WebViewTest.ismoreGamesShowing is true. Down and up are checked
		// separately, so if a press and release fall in the same frame, both handlers run in that
		// order.
		if(Input.GetMouseButtonDown(0) && !WebViewTest.ismoreGamesShowing)//check the left click
			MouseDownCtrl(Input.mousePosition);
		if(Input.GetMouseButtonUp(0) && !WebViewTest.ismoreGamesShowing)//check the left click
			MouseReleaseCtrl(Input.mousePosition);
		
		// Exponential easing: each frame covers 2 * deltaTime of the remaining distance. At 60 fps
		// that is about 3.3% per frame, or roughly 87% of a jump within one second; Lerp clamps
		// the factor, so a frame longer than 0.5 s snaps the camera to the target.
		Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, wantedCameraPosition,2.0f * Time.deltaTime);
	}
	
	void ShakeComplete()
	{
		Debug.Log("The shake completed!");
	}

	/// <summary>
	/// Each button is tested on its own rather than in an else-if chain, so overlapping rectangles
	/// would all react and currentButton would end as the last match. Every hit copies the inset
	/// into Originalsize, tweens the button's scale to a small negative value and records the
	/// button in currentButton.
	/// </summary>
	void MouseDownCtrl(Vector2 position) {
		if (playmenu.GetScreenRect().Contains(position)) {
			GUITexture guiButton = GameObject.Find("playmenu").guiTexture;
			Originalsize = new Rect (guiButton.pixelInset.x,guiButton.pixelInset.y, guiButton.pixelInset.width, guiButton.pixelInset.height);
			// A GUITexture is drawn at its pixelInset size plus its scale times the screen size. A
			// scale of -0.04 by -0.02 therefore shrinks the play button by 4% of screen width and
			// 2% of screen height while it is held.
			iTween.ScaleTo(guiButton.gameObject, iTween.Hash("x", -0.04, "y", -0.02, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = guiButton;
			
			// The more-games camera moves on press, not on release: slot 1 for play, 2 for
			// settings and 0 for the home buttons.
			moveMoregameCAM(1);
			StartCoroutine(showAdFreeBTN(false));
		}
        if (achivmenu.GetScreenRect().Contains(position)) {
			GUITexture guiButton = GameObject.Find("achivmenu").guiTexture;
			Originalsize = new Rect (guiButton.pixelInset.x,guiButton.pixelInset.y, guiButton.pixelInset.width, guiButton.pixelInset.height);
			iTween.ScaleTo(guiButton.gameObject, iTween.Hash("x", -0.02, "y", -0.02, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = guiButton;
			
		}
        if (lboardmenu.GetScreenRect().Contains(position)) {
			GUITexture guiButton = GameObject.Find("lboardmenu").guiTexture;
			Originalsize = new Rect (guiButton.pixelInset.x,guiButton.pixelInset.y, guiButton.pixelInset.width, guiButton.pixelInset.height);
			iTween.ScaleTo(guiButton.gameObject, iTween.Hash("x", -0.02, "y", -0.02, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = guiButton;
		}
		if (settingsmenu.GetScreenRect().Contains(position)) {
			GUITexture guiButton = GameObject.Find("settingsmenu").guiTexture;
			Originalsize = new Rect (guiButton.pixelInset.x,guiButton.pixelInset.y, guiButton.pixelInset.width, guiButton.pixelInset.height);
			iTween.ScaleTo(guiButton.gameObject, iTween.Hash("x", -0.02, "y", -0.02, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = guiButton;
			moveMoregameCAM(2);
		}
		if (storeMenu.GetScreenRect().Contains(position)) {
			GUITexture guiButton = GameObject.Find("storeMenu").guiTexture;
			Originalsize = new Rect (guiButton.pixelInset.x,guiButton.pixelInset.y, guiButton.pixelInset.width, guiButton.pixelInset.height);
			iTween.ScaleTo(guiButton.gameObject, iTween.Hash("x", -0.02, "y", -0.02, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = guiButton;
		}
		
		// mgMenu is found by name on every press rather than cached in Start.
		if (GameObject.Find("mgMenu").guiTexture.GetScreenRect().Contains(position)) {
			GUITexture guiButton = GameObject.Find("mgMenu").guiTexture;
			Originalsize = new Rect (guiButton.pixelInset.x,guiButton.pixelInset.y, guiButton.pixelInset.width, guiButton.pixelInset.height);
			iTween.ScaleTo(guiButton.gameObject, iTween.Hash("x", -0.02, "y", -0.02, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = guiButton;
		}
		
		
		
		if (HomeChSel.GetScreenRect().Contains(position)) {
			GUITexture guiButton = GameObject.Find("HomeChSel").guiTexture;
			Originalsize = new Rect (guiButton.pixelInset.x,guiButton.pixelInset.y, guiButton.pixelInset.width, guiButton.pixelInset.height);
			iTween.ScaleTo(guiButton.gameObject, iTween.Hash("x", -0.02, "y", -0.02, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = guiButton;
			moveMoregameCAM(0);
		}
        if (HomeSettings.GetScreenRect().Contains(position)) {
			GUITexture guiButton = GameObject.Find("HomeSettings").guiTexture;
			Originalsize = new Rect (guiButton.pixelInset.x,guiButton.pixelInset.y, guiButton.pixelInset.width, guiButton.pixelInset.height);
			iTween.ScaleTo(guiButton.gameObject, iTween.Hash("x", -0.02, "y", -0.02, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = guiButton;
			moveMoregameCAM(0);
		}
        if (HomeStore.GetScreenRect().Contains(position)) {
			GUITexture guiButton = GameObject.Find("HomeStore").guiTexture;
			Originalsize = new Rect (guiButton.pixelInset.x,guiButton.pixelInset.y, guiButton.pixelInset.width, guiButton.pixelInset.height);
			iTween.ScaleTo(guiButton.gameObject, iTween.Hash("x", -0.02, "y", -0.02, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
			currentButton = guiButton;
			moveMoregameCAM(0);
		}
	}
	
	
	/// <summary>
	/// Acts on where the button is released, so pressing one button and releasing over another runs
	/// the second button's action. The scale reset at the end targets currentButton, the last
	/// button pressed.
	/// </summary>
	void MouseReleaseCtrl(Vector2 position)
	{
		if (playmenu.GetScreenRect().Contains(position)) {
			iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", 1, "time", 1f, "delay", 0f, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", -1, "time", 0f, "delay", 1f, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("CharSelectionpage"), iTween.Hash("x", 0, "time", 1, "delay", 0.5f, "easetype", "easeOutExpo"));
			// Same offset as showCharSelection. Example: initCameraPosition (0, 10, -20) gives a
			// target of (-3.5, 8.5, -23).
			wantedCameraPosition = new Vector3(initCameraPosition.x - 3.5f, initCameraPosition.y - 1.5f, initCameraPosition.z - 3);
			
		}
        if (achivmenu.GetScreenRect().Contains(position)) {
			// When the player is not signed in, this only starts authentication; showing
			// achievements takes another tap after sign-in.
			if(!PlayGameServices.isSignedIn()){
				PlayGameServices.authenticate();
			}else{
				PlayGameServices.showAchievements();
			}
		}
        if (lboardmenu.GetScreenRect().Contains(position)) {
			if(!PlayGameServices.isSignedIn()){
				PlayGameServices.authenticate();
			}else{
				PlayGameServices.showLeaderboard(GSConfig.LB_1);
			}
		}
		if (settingsmenu.GetScreenRect().Contains(position)) {
			iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", 1, "time", 1f, "delay", 0f, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", -1, "time", 0f, "delay", 1f, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("SettingsPage"), iTween.Hash("x", 0, "time", 1, "delay", 0.5f, "easetype", "easeOutExpo"));
			
			StartCoroutine(showAdFreeBTN(false));
		}
		if (storeMenu.GetScreenRect().Contains(position)) {
			iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", 1, "time", 1f, "delay", 0f, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", -1, "time", 0f, "delay", 1f, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("StorePage"), iTween.Hash("x", 0, "time", 1, "delay", 0.5f, "easetype", "easeOutExpo"));
			moveMoregameCAM(3);
		}
		
		
		if (GameObject.Find("mgMenu").guiTexture.GetScreenRect().Contains(position)) {
		}
		
		
		
		// Return path: the open page slides to x 1 and is parked at x -1 after one second, while
		// menupage, parked at -1 earlier, slides back to x 0 after a 0.5 s delay.
		if (HomeChSel.GetScreenRect().Contains(position)) {
			iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", 0, "time", 1f, "delay", 0.5f, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("CharSelectionpage"), iTween.Hash("x", 1, "time", 1, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("CharSelectionpage"), iTween.Hash("x", -1, "time", 0, "delay", 1, "easetype", "easeOutExpo"));
			
			wantedCameraPosition = initCameraPosition;
			moveMoregameCAM(0);
		}
        if (HomeSettings.GetScreenRect().Contains(position)) {
			iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", 0, "time", 1f, "delay", 0.5f, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("SettingsPage"), iTween.Hash("x", 1, "time", 1, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("SettingsPage"), iTween.Hash("x", -1, "time", 0, "delay", 1, "easetype", "easeOutExpo"));
			moveMoregameCAM(0);
		}
        if (HomeStore.GetScreenRect().Contains(position)) {
			iTween.MoveTo(GameObject.Find("menupage"), iTween.Hash("x", 0, "time", 1f, "delay", 0.5f, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("StorePage"), iTween.Hash("x", 1, "time", 1, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("StorePage"), iTween.Hash("x", -1, "time", 0, "delay", 1, "easetype", "easeOutExpo"));
			moveMoregameCAM(0);
		}
		
		// Null until some button has been pressed.
		if(currentButton != null){
			// At scale 0 only the pixelInset size set in resolutionIndependent remains.
			iTween.ScaleTo(currentButton.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.1, "delay", 0, "easetype", "easeOutQuint"));
		}
	}

	
	public void mgTweenStore(int _val){
		moveMoregameCAM(0);
		
		gameConfigs.mee.runActions(gameConfigs.OTHER_page);
	}
	
	
	/// <summary>
	/// Sizes every child GUITexture from the screen width alone. A button whose authored inset is w
	/// by h becomes w * Screen.width / 480 by h * Screen.width / 480, centred by the negative half
	/// offsets, while bg-tagged textures fill the whole screen. Example: a 120 by 60 button on a
	/// 960-wide screen becomes 240 by 120 with inset (-120, -60). Because it reads the current
	/// inset, a second call would scale again.
	/// </summary>
	void resolutionIndependent(){
		foreach (GUITexture button in AllPages)
		{
			if (button.gameObject.tag != "bg")
			{
				buttoncalculations(button.pixelInset.width, button.pixelInset.height, 480, 1280);
				button.pixelInset = new Rect(-(Screen.width / ydashval) / 2, -(Screen.width / zval) / 2, Screen.width / ydashval, Screen.width / zval);
			}
			else
			{
				button.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
			}
		}
	}
    /// <summary>
    /// Scratch results of buttoncalculations, which resolutionIndependent reads right after each
    /// call.
    /// </summary>
    float xval;
    float xdashval;
    float ydashval;
    float zval;

    /// <summary>
    /// The helpers must run in this order because each reads the field set before it: xval = w/h,
    /// xdashval = w*minscreen/pageres, ydashval cancels to pageres/w, and zval = pageres/h. A zero
    /// width or height yields infinity or NaN rather than an exception.
    /// </summary>
    void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
    {
        xfun(buttonwidth, buttonheight);
        xdashfun(buttonwidth, pageres, minscreen);
        ydashfun(minscreen, xdashval);
        zfun();

    }
    void xfun(float buttonwidth, float buttonheight)
    {
        xval = buttonwidth / buttonheight;
    }

    void xdashfun(float buttonwidth, float pageres, float minscreen)
    {
        xdashval = buttonwidth * minscreen / pageres;
    }

    /// <summary>
    /// The parameter shadows the xdashval field, which xdashfun has just set to the same value.
    /// </summary>
    void ydashfun(float minscreen, float xdashval)
    {

        ydashval = minscreen / xdashval;
    }

    void zfun()
    {
        zval = xval * ydashval;
    }
}
