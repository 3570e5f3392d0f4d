// Stand-ins for the sign-in (PlayGameServices), ads and sharing (gameConfigs, GameConfigs2015),
// analytics (Analytics) and more-games web view (WebViewTest) plug-ins. There is no such service
// here: each call logs what it would have done.
using UnityEngine;

public static class PlayGameServices
{
	static bool signedIn;

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void authenticate()
	{
		signedIn = true;
		Debug.Log("sign-in: signed in");
	}

	public static void showAchievements()
	{
		Debug.Log("sign-in: would open the achievements");
	}

	public static void showLeaderboard(string leaderboardId)
	{
		Debug.Log("sign-in: would open leaderboard " + leaderboardId);
	}
}

public class gameConfigs
{
	public const string MENU_page = "MENU_page";
	public const string INGAME_page = "INGAME_page";
	public const string LEVELFAIL_page = "LEVELFAIL_page";
	public const string LEVELCOMPLETE_page = "LEVELCOMPLETE_page";
	public const string OTHER_page = "OTHER_page";
	/// <summary>The PlayerPrefs key that is "true" once ads are bought off.</summary>
	public const string NoAdsDone = "NoAdsDone";
	public static gameConfigs mee = new gameConfigs();

	public void runActions(string page)
	{
		Debug.Log("ads: actions for " + page);
	}

	public void showAdFreeMessage()
	{
		Debug.Log("ads: ad-free message");
	}
}

public static class GameConfigs2015
{
	public static void shareNew()
	{
		Debug.Log("share: would open the share sheet");
	}
}

public class Analytics
{
	public static Analytics gua = new Analytics();

	public void sendEventHit(string category, string action, string label, int value)
	{
		Debug.Log("analytics: " + category + " " + action);
	}
}

public static class WebViewTest
{
	/// <summary>The more-games view never opens here.</summary>
	public static bool ismoreGamesShowing;
}
