/*
 * Builds the Menu and Store scenes as GUITexture buttons and placeholder objects. Menu gives each
 * page a child of MenuPage holding its buttons at viewport positions, attaches that page's script,
 * and sets MenuPage's fields. Store puts two box buttons in front of a camera at the origin, so
 * that they can be hit in 3D, and adds the home button.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The main menu: its pages as children of MenuPage, each page's buttons apart from one another.</summary>
	static void Menu()
	{
		MainCamera(0, 5, -20);
		GameObject root = Make("MenuPage");
		MenuPage menu = root.AddComponent<MenuPage>();
		Transform r = root.transform;

		Transform main = Make("menupage", r).transform;
		Texture("playmenu", main, 0.5f, 0.25f);
		Texture("achivmenu", main, 0.2f, 0.1f);
		Texture("lboardmenu", main, 0.8f, 0.1f);
		Texture("settingsmenu", main, 0.2f, 0.25f);
		Texture("storeMenu", main, 0.8f, 0.25f);
		Texture("mgMenu", main, 0.5f, 0.1f);
		// The title gets a larger 200 by 60 inset, where the other buttons use the default 80 by
		// 40.
		Texture("Title", main, 0.5f, 0.9f, 200, 60);

		GameObject charPage = Make("CharSelectionpage", r);
		Transform c = charPage.transform;
		Texture("HomeChSel", c, 0.1f, 0.9f);
		Texture("Prev", c, 0.1f, 0.5f);
		Texture("Nxt", c, 0.9f, 0.5f);
		Texture("playChSel", c, 0.5f, 0.2f);
		Texture("storeChSel", c, 0.9f, 0.9f);
		// A viewport y of -0.26 puts this text below the bottom edge of the screen.
		Text("NoEnoughCoins", c, 0.5f, -0.26f, "Not enough coins");
		CharacterSelection select = charPage.AddComponent<CharacterSelection>();
		select.coinsAvail = Text("CoinsAvailable", c, 0.5f, 0.8f);
		select.coinsToSpendText = Text("CoinsToSpend", c, 0.5f, 0.3f);
		select.Player = Make("Characters");
		// The seven characters line up 10 apart along negative x: Character1 at x 0 and Character7
		// at x -60.
		for (int i = 1; i <= 7; i++) Make("Character" + i, select.Player.transform, -10 * (i - 1), 0, 0);

		Texture("HomeSettings", Make("SettingsPage", r).transform, 0.1f, 0.9f);

		GameObject storePage = Make("StorePage", r);
		Transform s = storePage.transform;
		Texture("HomeStore", s, 0.1f, 0.9f);
		// The five buy buttons step down the page at y 0.70, 0.58, 0.46, 0.34 and 0.22.
		for (int i = 1; i <= 5; i++) Texture("buy" + i + "Store", s, 0.73f, 0.82f - 0.12f * i);
		Texture("Tab1", s, 0.35f, 0.9f);
		Texture("Tab2", s, 0.6f, 0.9f);
		Texture("Window1", s, 0.51f, 0.5f, 100, 50);
		Texture("Window2", s, 0.51f, 0.7f, 100, 50);
		Texture("Window3", s, 0.51f, 0.55f, 100, 50);
		Texture("Window4", s, 0.51f, 0.4f, 100, 50);
		Texture("AdFree", s, 0.35f, 0.05f);
		storePage.AddComponent<StorePage>();

		GUITexture white = Texture("whitescreen", r, 0.5f, 0.5f);
		// The white screen is tagged bg and parented directly to MenuPage, not to one of its
		// pages.
		white.tag = "bg";
		menu.whitescreen = white.gameObject;
		foreach (string marker in new[] { "menuupmainposs", "menuupupposs", "menudownmainposs", "menudowndownposs" }) Make(marker);
		menu.moreGamesCamera = Make("MoreGamesCamera", null, 0, 0, -10);
		menu.moreGamesCamera.AddComponent<Camera>();
		// The more-games positions are 5 apart along x, at the camera's z of -10.
		menu.newMgPoses = new[] { new Vector3(0, 0, -10), new Vector3(5, 0, -10), new Vector3(10, 0, -10), new Vector3(15, 0, -10) };
		menu.adFreeBTN = Texture("adFreeBTN", null, 0.9f, 0.05f).gameObject;
	}

	/// <summary>The store: two 3D unlock buttons in the camera's view and the home button.</summary>
	static void Store()
	{
		MainCamera(0, 0, 0);
		// At z 10 these boxes lie in front of the camera, which sits at the origin with no
		// rotation. Their x of ±1.5 keeps them side by side.
		Box(Make("UnlockAdsBtn", null, -1.5f, 0, 10), 2, 2, 1);
		Box(Make("UnlockCharBtn", null, 1.5f, 0, 10), 2, 2, 1);
		Make("Store").AddComponent<Store>().homeBtn = Texture("homeBtn", null, 0.02f, 0.9f);
	}
}
