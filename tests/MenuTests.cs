/*
 * Drives the menu scenes through the host: each test starts a scene, taps buttons by name or by
 * screen point, lets simulated time pass with Wait, and then checks page positions, GUI texts and
 * colours, saved preferences, the loaded level and lines in log. Static state such as PlayerPrefs
 * and MenuPage.showCharSel is set before the scene starts, so it is in place from the first frame.
 * Purchases are completed by calling GoogleIABManager.purchaseSucceeded directly after the tap
 * that asks for them. OpenCharacterSelection is the shared setup for the character-row tests.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void AdTestScenesRunTheirPageActionsAndLoadEachOther()
	{
		// The taps go menu, game, fail, menu, game, complete, menu, so the last scene loaded is
		// DummyMenu again.
		Host.Start("DummyMenu");
		Assert.True(Host.Tap("InGame"));
		Assert.True(Host.Tap("LevelFail"));
		Assert.True(Host.Tap("gotoMenu"));
		Assert.True(Host.Tap("InGame"));
		Assert.True(Host.Tap("LevelComplete"));
		Assert.True(Host.Tap("gotoMenu"));
		Assert.Equal("DummyMenu", Application.loadedLevelName);
		// Each match of "actions for <word>_page" in the log, joined with commas in log order; the
		// first, MENU, comes from starting the scene before any tap, and the other six follow the
		// taps above.
		string actions = string.Join(",", System.Text.RegularExpressions.Regex.Matches(log.ToString(), @"actions for (\w+)_page"));
		Assert.Equal("actions for MENU_page,actions for INGAME_page,actions for LEVELFAIL_page,actions for MENU_page,"
			+ "actions for INGAME_page,actions for LEVELCOMPLETE_page,actions for MENU_page", actions);
	}

	[Fact]
	public void MainMenuSlidesEachPageInAndHomeBringsTheMenuBack()
	{
		Host.Start("Menu");
		Wait(0.1f);
		// After a short wait the menu page sits at x 0 and the three other pages at -3 until one
		// is opened.
		Assert.Equal(0, X("menupage"));
		Assert.Equal(-3, X("CharSelectionpage"));
		Assert.Equal(-3, X("SettingsPage"));
		Assert.Equal(-3, X("StorePage"));
		// 720 * 80 / 480 is integer maths, giving 120: an 80-pixel width scaled from a
		// 480-pixel-wide screen to this 720-pixel one, compared to 3 decimals.
		Assert.Equal(720 * 80 / 480, Any("playmenu").guiTexture.GetScreenRect().width, 3);
		// (-360, -640, 720, 1280) is the full 720 by 1280 screen centred on the texture's
		// position; comparing ToString output rounds each field to a whole number.
		Assert.Equal(new Rect(-360, -640, 720, 1280).ToString(), Any("whitescreen").guiTexture.pixelInset.ToString());
		Vector3 start = Camera.main.transform.position;
		Transform moreGames = MenuPage.mee.moreGamesCamera.transform;

		Host.Tap("playmenu");
		Wait(4);
		Assert.Equal(0, X("CharSelectionpage"));
		// Once a page has been shown and left, it rests at -1, not its starting -3; the camera has
		// moved by (-3.5, -1.5, -3) to within 0.01.
		Assert.Equal(-1, X("menupage"));
		Assert.True(Vector3.Distance(start + new Vector3(-3.5f, -1.5f, -3), Camera.main.transform.position) < 0.01f);
		// newMgPoses holds a more-games camera position per page: index 1 with character
		// selection, 0 with the menu and 3 with the store, as the asserts below show.
		Assert.Equal(MenuPage.mee.newMgPoses[1], moreGames.localPosition);
		Host.Tap("HomeChSel");
		Wait(2);
		Assert.Equal(0, X("menupage"));
		Assert.Equal(-1, X("CharSelectionpage"));
		Assert.Equal(MenuPage.mee.newMgPoses[0], moreGames.localPosition);

		Host.Tap("settingsmenu");
		Wait(2);
		Assert.Equal(0, X("SettingsPage"));
		Host.Tap("HomeSettings");
		Wait(2);
		Assert.Equal(-1, X("SettingsPage"));
		Host.Tap("storeMenu");
		Wait(2);
		Assert.Equal(0, X("StorePage"));
		Assert.Equal(MenuPage.mee.newMgPoses[3], moreGames.localPosition);
		Host.Tap("HomeStore");
		Wait(2);
		Assert.Equal(0, X("menupage"));
		Assert.Equal(-1, X("StorePage"));
	}

	[Fact]
	public void MenuOpensOnCharacterSelectionOnceWhenShowCharSelIsSet()
	{
		// showCharSel is static, so it is set before the scene starts; reading false afterwards
		// shows it is used once and cleared.
		MenuPage.showCharSel = true;
		Host.Start("Menu");
		Wait(2);
		Assert.Equal(0, X("CharSelectionpage"));
		Assert.Equal(-1, X("menupage"));
		Assert.False(MenuPage.showCharSel);
	}

	[Fact]
	public void FirstTapSignsInAndTheNextOpensAchievementsAndLeaderboard()
	{
		Host.Start("Menu");
		Wait(0.1f);
		Host.Tap("achivmenu");
		// The first tap only signs in and opens nothing; the second opens the achievements.
		Assert.True(PlayGameServices.isSignedIn());
		Assert.DoesNotContain("would open", log.ToString());
		Host.Tap("achivmenu");
		Assert.Contains("would open the achievements", log.ToString());
		Host.Tap("lboardmenu");
		Assert.Contains("would open leaderboard " + GSConfig.LB_1, log.ToString());
	}

	/// <summary>The menu's Play slides character selection in.</summary>
	static void OpenCharacterSelection()
	{
		Host.Start("Menu");
		Host.Tap("playmenu");
		Wait(2);
	}

	[Fact]
	public void ArrowsSlideTheCharacterRowAndHideAtTheEnds()
	{
		OpenCharacterSelection();
		GameObject row = Any("CharSelectionpage").GetComponent<CharacterSelection>().Player;
		Assert.False(Any("Prev").activeSelf);
		Assert.Equal("Free", Any("CoinsToSpend").guiText.text);
		Assert.Equal(0.5f, Any("playChSel").guiTexture.color.a);
		Host.Tap("Nxt");
		Wait(1);
		// Each Nxt moves the row 10 along x: one tap gives 10, six give 60, where Nxt hides, and
		// one Prev returns to 50; the price label follows the character shown.
		Assert.Equal(10, row.transform.position.x);
		Assert.Equal("20000", Any("CoinsToSpend").guiText.text);
		Assert.Equal(0.2f, Any("playChSel").guiTexture.color.a);
		Assert.True(Any("Prev").activeSelf);
		for (int i = 2; i <= 6; i++)
		{
			Host.Tap("Nxt");
			Wait(1);
		}
		Assert.Equal(60, row.transform.position.x);
		Assert.Equal("300000", Any("CoinsToSpend").guiText.text);
		Assert.False(Any("Nxt").activeSelf);
		Host.Tap("Prev");
		Wait(1);
		Assert.Equal(50, row.transform.position.x);
		Assert.Equal("200000", Any("CoinsToSpend").guiText.text);
	}

	[Fact]
	public void EnoughCoinsBuyALockedCharacterAndTooFewShowTheAlert()
	{
		// 25000 coins less the 20000 price shown for the second character leaves 5000, which the
		// coins label shows.
		PlayerPrefs.SetInt(GameEnums.Coins, 25000);
		OpenCharacterSelection();
		Host.Tap("Nxt");
		Wait(1);
		Host.Tap("playChSel");
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.Char2Unlocked));
		Assert.Equal(5000, PlayerPrefs.GetInt(GameEnums.Coins));
		Assert.Equal("5000", Any("CoinsAvailable").guiText.text);
		Assert.Equal(0.5f, Any("playChSel").guiTexture.color.a);

		Host.Tap("Nxt");
		Wait(1);
		Host.Tap("playChSel");
		Wait(1);
		// With 5000 left, the third character is not bought: the alert moves to y 0.26, to 3
		// decimals, and coins, unlock flag and level stay as they were.
		Assert.Equal(0.26f, Any("NoEnoughCoins").transform.position.y, 3);
		Assert.Equal(5000, PlayerPrefs.GetInt(GameEnums.Coins));
		Assert.Equal("", PlayerPrefs.GetString(GameEnums.Char3Unlocked));
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void PlayLoadsTheGameWithTheChosenCharacter()
	{
		PlayerPrefs.SetString(GameEnums.Char2Unlocked, "true");
		OpenCharacterSelection();
		Host.Tap("Nxt");
		Wait(1);
		Host.Tap("playChSel");
		// charSelected is set at the tap; the wait then lets the loading scene hand over to Game,
		// where the Player2 body is used.
		Assert.Equal("Player2", CharacterSelection.charSelected);
		Wait(1);
		Assert.Contains("Loaded scene LoadingScene", log.ToString());
		Assert.Equal("Game", Loading.levelName);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Player2Body", PlyerMStright.playerStraight.bodyMesh.name);
	}

	[Fact]
	public void StorePageTabsAndFreeCoinsGivenOnceEach()
	{
		Host.Start("Menu");
		Host.Tap("storeMenu");
		Wait(2);
		Host.Tap("Tab2");
		// Tab2 shows the free-coin windows at x 0.51 and parks the buy buttons at -50; Tab1 below
		// swaps them back.
		Assert.Equal(0.51f, X("Window2"), 3);
		Assert.Equal(-50, X("buy1Store"));
		Host.Tap("Window2");
		Host.Tap("Window3");
		Assert.Contains("OpenURL market://", log.ToString());
		Wait(5.1f);
		Assert.Equal(3500, PlayerPrefs.GetInt(GameEnums.Coins));
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.freeCoins1));
		Host.Tap("Window2");
		Host.Tap("Window4");
		Wait(5.1f);
		Assert.Equal(4500, PlayerPrefs.GetInt(GameEnums.Coins));

		Host.Tap("Tab1");
		Assert.Equal(0.73f, X("buy1Store"), 3);
		Assert.Equal(-50, X("Window2"));
		Host.Tap("AdFree");
		Assert.Contains("ad-free message", log.ToString());
	}

	[Fact]
	public void StorePagePurchasesChangeNothingUnpaidAndCreditWhenMade()
	{
		Host.Start("Menu");
		Host.Tap("storeMenu");
		Wait(2);
		Host.Tap("buy2Store");
		// A tap alone only logs an unpaid answer and credits nothing; the direct purchaseSucceeded
		// call is what credits the 40000 coins.
		Assert.Contains("skyskates.40kcash answered unpaid", log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.Coins));
		GoogleIABManager.purchaseSucceeded("com.timuzsolutions.skyskates.40kcash");
		Assert.Equal(40000, PlayerPrefs.GetInt(GameEnums.Coins));
		Host.Tap("buy1Store");
		// The noads button stays shown after its tap and hides once the purchase succeeds and a
		// short wait passes.
		Assert.True(Any("buy1Store").activeSelf);
		GoogleIABManager.purchaseSucceeded("com.timuzsolutions.skyskates.noads");
		Wait(0.1f);
		Assert.Equal("true", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
		Assert.False(Any("buy1Store").activeSelf);
	}

	[Fact]
	public void StoreUnlockButtonsAskBillingAndTheProPackUnlocksCharacters()
	{
		Host.Start("Store");
		// Taps by screen point at 194 and 526 across, both at height 640, half of 1280; they ask
		// billing for noads and propack.
		Host.Tap(new Vector2(194, 640));
		Host.Tap(new Vector2(526, 640));
		Assert.Contains("runrun3d.noads answered unpaid", log.ToString());
		Assert.Contains("runrun3d.propack answered unpaid", log.ToString());
		Assert.True(Any("UnlockAdsBtn").activeSelf);
		Assert.True(Any("UnlockCharBtn").activeSelf);
		// The pro pack unlocks both characters and leaves coins at 700000.
		GoogleIABManager.purchaseSucceeded("com.calvivia.runrun3d.propack");
		Assert.False(Any("UnlockCharBtn").activeSelf);
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.Char2Unlocked));
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.Char3Unlocked));
		Assert.Equal(700000, PlayerPrefs.GetInt(GameEnums.Coins));
		GoogleIABManager.purchaseSucceeded("com.calvivia.runrun3d.noads");
		Assert.False(Any("UnlockAdsBtn").activeSelf);

		Host.Tap("homeBtn");
		// homeBtn goes through loading, with Menu as the level to load.
		Assert.Equal("Menu", Loading.levelName);
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
