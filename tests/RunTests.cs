/*
 * Plays the Game scene through the engine host, frame by frame, and checks the runner game: the
 * countdown, the track segments, steering, the camera, obstacles, coins, hints, power-ups,
 * pickups, the bonus level, crashing, continuing and the menu. Most tests call StartRun to load
 * Game and let the countdown pass. They then call ClearObstacles so the runner survives, and place
 * their own pickups or trigger boxes in the runner's lane with Drop and Block. The track, the
 * runner and Aj are read through static singletons, so the checks see whichever scene is loaded at
 * the time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Play
{
	/// <summary>
	/// These properties re-read the statics on every access, so they follow a reload such as the
	/// second Host.Start inside a test.
	/// </summary>
	static LoopTrackCs track { get { return LoopTrackCs.looptrackCs; } }
	static PlyerMStright runner { get { return PlyerMStright.playerStraight; } }
	static Vector3 aj { get { return LoopTrackCs.Aj.position; } }

	/// <summary>Loads Game and waits out the countdown.</summary>
	static void StartRun()
	{
		Host.Start("Game");
		Wait(3.2f);
	}

	/// <summary>Takes the obstacles' boxes away, so that a test's runner goes on unhurt.</summary>
	static void ClearObstacles()
	{
		// Only the Collider is destroyed, so the obstacles stay in the scene but nothing hits
		// them; the frame afterwards lets Unity's deferred Destroy take effect.
		foreach (GameObject o in Engine.objects.Where(o => o.tag == "Obstacle").ToArray()) Object.Destroy(o.GetComponent<Collider>());
		Engine.Frame();
	}

	/// <summary>A copy of a pickup prefab on the ground, that far ahead of the runner in its lane.</summary>
	static GameObject Drop(GameObject prefab, float ahead)
	{
		// The copy uses the runner's current x and z plus ahead, at height 2, so the moving runner
		// runs into it within a second or two.
		return (GameObject)Object.Instantiate(prefab, new Vector3(aj.x, 2, aj.z + ahead), Quaternion.identity);
	}

	/// <summary>A box of the engine's part, tagged as the scripts test it, that far ahead of the runner.</summary>
	static GameObject Block(string tag, int layer, float ahead)
	{
		var o = new GameObject(tag);
		o.tag = tag;
		o.layer = layer;
		o.transform.position = new Vector3(aj.x, 2, aj.z + ahead);
		// This Collider has a settable size, giving a 4 by 3 by 2 trigger box centred in the lane;
		// a script reacts to its tag and layer.
		Collider box = o.AddComponent<Collider>();
		box.size = new Vector3(4, 3, 2);
		box.isTrigger = true;
		return o;
	}

	/// <summary>
	/// This is true when a button with that label is among the GUI's recorded buttons, which means
	/// the screen offers it.
	/// </summary>
	static bool Button(string label) { return GUI.buttons.Any(b => b.Key == label); }

	[Fact]
	public void RunStartsWithTheChosenCharacterAfterTheCountdown()
	{
		CharacterSelection.charSelected = "Player3";
		Host.Start("Game");
		// Choosing Player3 before the load swaps in that body mesh, and the runner starts at z 10.
		Assert.Equal("Player3Body", runner.bodyMesh.name);
		Assert.Equal(10, GameObject.Find("Player").transform.position.z);
		var shown = new List<string>();
		for (int frame = 0; frame < 170; frame++)
		{
			// A label is added only when the timer text changes, so shown holds the countdown
			// labels in the order they appeared, while StopRun stays set for all 170 frames.
			if (shown.LastOrDefault() != Gui_PlayArea.TimerText.text) shown.Add(Gui_PlayArea.TimerText.text);
			Assert.True(runner.StopRun);
			Engine.Frame();
		}
		Assert.True(shown.IndexOf("3") < shown.IndexOf("2") && shown.IndexOf("2") < shown.IndexOf("GO"));
		Wait(1.5f);
		Assert.False(runner.StopRun);
		Assert.True(aj.z > 60);
		Assert.Equal("", Gui_PlayArea.TimerText.text);
		Assert.Same(LoopTrackCs.Aj, SmoothFollowCs.mee.target);
	}

	[Fact]
	public void SegmentsLeapfrogAheadWithNewThemesAndRisingSpeed()
	{
		StartRun();
		ClearObstacles();
		while (aj.z < 500) Engine.Frame();
		// The segments are 434 apart: once Aj passes z 500, the first segment has jumped to 868 (2
		// × 434), ahead of the second at 434, and carries the chosen theme. Speed has risen to
		// 72.9 by then.
		Assert.Equal(868, track.TrackGroup2[0].transform.position.z);
		Assert.Equal(434, track.TrackGroup2[1].transform.position.z);
		Assert.Equal(868, track.track1.themes[track.randomTheme].transform.position.z);
		Assert.Equal(72.9f, runner.PlayerVelocity, 3);
		while (aj.z < 950) Engine.Frame();
		// By z 950 the second segment has leapfrogged to 1302 (868 + 434) with the next theme, and
		// speed has reached 74.4.
		Assert.Equal(1302, track.TrackGroup2[1].transform.position.z);
		Assert.Equal(1302, track.track2.themes[track.randomTheme].transform.position.z);
		Assert.Equal(74.4f, runner.PlayerVelocity, 3);

		GameObject[] set = RandomObjsManager.mee.objsSet1;
		foreach (GameObject o in set) o.SetActive(false);
		// arrangeObjects reactivates each object and spreads the set evenly over one 434 segment
		// from the given z. With 3 objects, for example, they land at 2108.5, 2217 and 2325.5,
		// each in lane 10, 0 or -10.
		RandomObjsManager.mee.arrangeObjects(set, 2000);
		for (int i = 0; i < set.Length; i++)
		{
			Assert.True(set[i].activeSelf);
			Assert.Contains(set[i].transform.position.x, new[] { 10f, 0f, -10f });
			Assert.Equal(2000 + 434f * (i + 1) / (set.Length + 1), set[i].transform.position.z, 3);
		}
	}

	[Fact]
	public void TiltSteersAndSwipesChangeLaneJumpAndSlide()
	{
		StartRun();
		ClearObstacles();
		// A steady tilt of 0.3 settles the runner at x 8.4, and a full tilt keeps it between 13
		// and 14.
		Host.Tilt(0.3f);
		Wait(3);
		Assert.Equal(8.4f, aj.x, 1);
		Host.Tilt(0.5f);
		Wait(3);
		Host.Tilt(1);
		Wait(1);
		Assert.InRange(aj.x, 13, 14);

		Host.Tilt(0);
		// With tiltMove off, swipes change lanes. One left swipe ends at -14, and two right swipes
		// end at 14, so the lanes are 14 apart.
		runner.tiltMove = false;
		Host.Swipe("left");
		Wait(2);
		Assert.Equal(-14, aj.x, 0);
		Host.Swipe("right");
		Host.Swipe("right");
		Wait(2);
		Assert.Equal(14, aj.x, 0);

		Assert.True(runner.isGround);
		float ground = aj.y;
		Host.Swipe("up");
		Wait(0.4f);
		Assert.True(aj.y > ground + 3);
		Wait(3);
		Assert.Equal(ground, aj.y, 1);
		Assert.True(runner.isGround);

		// Sliding sets Roll and makes layers 8 and 12 ignore each other for less than a second,
		// which is how a SlideObstacle is passed.
		Host.Swipe("down");
		Assert.True(Physics.GetIgnoreLayerCollision(8, 12));
		Assert.True(runner.anim.GetBool("Roll"));
		Wait(1);
		Assert.False(Physics.GetIgnoreLayerCollision(8, 12));
	}

	[Fact]
	public void CameraFollowsTheRunnerAndTheDistanceGrows()
	{
		StartRun();
		ClearObstacles();
		Wait(2);
		// The distance label parses as an int and grows by more than 10 in two seconds. Meanwhile
		// the camera stays within 30 units behind Aj and lined up with it in x.
		int before = int.Parse(SmoothFollowCs.mee._distance.text);
		Wait(2);
		Assert.True(int.Parse(SmoothFollowCs.mee._distance.text) > before + 10);
		Vector3 camera = Camera.main.transform.position;
		Assert.InRange(aj.z - camera.z, 0, 30);
		Assert.Equal(aj.x, camera.x, 1);
	}

	[Fact]
	public void ObstaclesLandAndRecycleAheadAndMoveOnFromOneAnother()
	{
		StartRun();
		GameObject obstacle = Any("Obstacle1"), moving = Any("MovingObstacle4"), other = Any("Obstacle2");
		obstacle.transform.position = new Vector3(15, 35, 300);
		// WakeUp makes the moved body simulate again, so the obstacle falls from height 35 and
		// comes to rest on the ground.
		obstacle.rigidbody.WakeUp();
		Wait(3);
		float y = obstacle.transform.position.y;
		Assert.InRange(y, 1.5f, 4);
		Wait(0.5f);
		Assert.Equal(y, obstacle.transform.position.y);
		Assert.Equal(Vector3.zero, obstacle.rigidbody.velocity);

		float z = track.Player.position.z;
		obstacle.transform.position = new Vector3(10, y, z - 60);
		moving.transform.position = new Vector3(-10, y, z - 60);
		Engine.Frame();
		z = track.Player.position.z;
		// An obstacle left 60 behind the player is recycled in one frame to 700 past z - 50, back
		// at height 35. The moving obstacle goes to 400 or 600 past that point.
		Assert.Equal(z - 50 + 700, obstacle.transform.position.z, 0);
		Assert.Equal(35, obstacle.transform.position.y);
		Assert.Contains(Mathf.Round(moving.transform.position.z - z + 50), new[] { 400f, 600f });

		// Another obstacle 100 further on in the same lane pushes this one on by 700, from z +
		// 3000 to z + 3700.
		obstacle.transform.position = new Vector3(-10, y, z + 3000);
		other.transform.position = new Vector3(-10, y, z + 3100);
		Engine.Frame();
		Assert.Equal(z + 3700, obstacle.transform.position.z, 0);
	}

	[Fact]
	public void CoinsCountOnceOnTheHudAndTheirSetComesBackAhead()
	{
		StartRun();
		ClearObstacles();
		Wait(1.5f);
		// Five coins are counted in 1.5 seconds, and they spin. Two seconds later the count is
		// still 5, and the CoinSet has been moved ahead to z 740.
		Assert.Equal(5, Gui_PlayArea.gui.Coins);
		Assert.Equal("5", Gui_PlayArea.gui.coinsTxt.text);
		Assert.NotEqual(Quaternion.identity.eulerAngles, Any("Coin0").transform.eulerAngles);
		Wait(2);
		Assert.Equal(5, Gui_PlayArea.gui.Coins);
		Assert.Equal(new Vector3(0, 7, 740), Any("CoinSet").transform.position);
	}

	[Fact]
	public void HintsPlayInTurnOnTheFirstRunOnly()
	{
		Host.Start("Game");
		ClearObstacles();
		// Here the scene is loaded without StartRun, so the hints' timing includes the countdown.
		Assert.Equal("false", PlayerPrefs.GetString(GameEnums.IsAppStart));
		var first = new List<string>();
		// t advances by one frame time with each Engine.Frame, so it tracks game time. A hint is
		// recorded the first time its alpha passes 0.9.
		for (float t = 0; t < 20; t += Time.frameTime)
		{
			foreach (GUITexture help in new[] { track.help1, track.help2, track.help3, track.help4 })
				if (help.color.a > 0.9f && !first.Contains(help.name)) first.Add(help.name);
			// This check runs on every frame while only one hint has shown, so the first hint must
			// not appear before 3.5 seconds.
			if (first.Count == 1) Assert.True(t >= 3.5f);
			Engine.Frame();
		}
		Assert.Equal(new[] { "help1", "help2", "help3", "help4" }, first);

		// The reload keeps the saved prefs, so this second Game counts as a later run and help1
		// must stay transparent.
		LoopTrackCs.isStart = true;
		Host.Start("Game");
		for (float t = 0; t < 8; t += Time.frameTime)
		{
			Assert.Equal(0, track.help1.color.a);
			Engine.Frame();
		}
	}

	[Fact]
	public void PowerUpsSpawnOneAtATimeAtLeastFiveSecondsApart()
	{
		StartRun();
		System.Func<int> spawned = () => Engine.objects.Count(o => new[] { "Magnet", "Key", "Shield", "MagicBox" }.Contains(o.tag));
		// powerUpCheck is sent up to 30 times until a power-up exists. Once one exists, 30 more
		// sends add nothing, and a new one can spawn only after it is gone and 5 seconds have
		// passed.
		for (int i = 0; i < 30 && spawned() == 0; i++) Engine.Send(track, "powerUpCheck");
		Assert.Equal(1, spawned());
		// The newest object in Engine.objects is taken to be the spawned pickup, which lands 200
		// to 300 ahead of the player.
		GameObject pickup = Engine.objects.Last();
		Assert.InRange(pickup.transform.position.z - track.Player.position.z, 200, 300);
		for (int i = 0; i < 30; i++) Engine.Send(track, "powerUpCheck");
		Assert.Equal(1, spawned());
		Object.Destroy(pickup);
		Wait(5.1f);
		for (int i = 0; i < 30 && spawned() == 0; i++) Engine.Send(track, "powerUpCheck");
		Assert.Equal(1, spawned());
	}

	[Fact]
	public void PickupsSaveKeysAndCandiesAndTheMagnetAndShieldWork()
	{
		StartRun();
		ClearObstacles();
		Drop(track.Key, 30);
		Drop(track.magnet, 60);
		Block("splCandie", 0, 90);
		Wait(2);
		// The key, the magnet and the candy box are each saved or applied as the runner crosses
		// them.
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.Keys));
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.specialCandies));
		Assert.True(PlyerMStright.magnetEnabled);
		GameObject coins = Any("CoinSet");
		// Moving the CoinSet 30 ahead brings the count to 10, and each collected coin is
		// deactivated.
		coins.transform.position = new Vector3(0, 7, aj.z + 30);
		Wait(1.5f);
		Assert.Equal(10, Gui_PlayArea.gui.Coins);
		Assert.False(coins.transform.GetChild(0).gameObject.activeSelf);

		Drop(track.shield, 30);
		Wait(1);
		Assert.True(runner.shield);
		Assert.True(Physics.GetIgnoreLayerCollision(8, 9) && Physics.GetIgnoreLayerCollision(8, 12));
		Assert.True(Gui_PlayArea.gui.coinsDoubler.gameObject.activeSelf);
		// The doubler label reads 9 one second after the shield pickup. Ten seconds later the
		// shield, both layer ignores and the doubler are all off again.
		Assert.Equal("9", Gui_PlayArea.gui.coinsDoublerTxt.text);
		Wait(10);
		Assert.False(runner.shield);
		Assert.False(Physics.GetIgnoreLayerCollision(8, 9) || Physics.GetIgnoreLayerCollision(8, 12));
		Assert.False(Gui_PlayArea.gui.coinsDoubler.gameObject.activeSelf);

		// A plain box tagged Shield also turns on the shield and its visible object.
		Block("Shield", 0, 30);
		Wait(1);
		Assert.True(runner.shield && runner.shieldObj.activeSelf);
		Assert.True(Physics.GetIgnoreLayerCollision(8, 9) && Physics.GetIgnoreLayerCollision(8, 12));
	}

	[Fact]
	public void BonusBoxStartsATwelveSecondBonusLevel()
	{
		StartRun();
		ClearObstacles();
		Drop(track.BonusLevel, 30);
		Wait(1);
		Assert.True(runner.bonusLevel);
		Assert.Equal(11, track.randomTheme);
		Wait(3);
		Assert.Equal(40, Camera.main.transform.eulerAngles.x, 0);
		Assert.True(Camera.main.transform.position.y > 38);
		// Counting starts at 4 for the seconds already waited, and the loop adds frame time until
		// the bonus ends, for about 12 seconds in total.
		float bonus = 4;
		while (runner.bonusLevel) { Engine.Frame(); bonus += Time.frameTime; }
		Assert.InRange(bonus, 11.5f, 13);
		// Layers 8 and 9 still ignore each other as the bonus ends, and they collide again within
		// 2.1 seconds.
		Assert.True(Physics.GetIgnoreLayerCollision(8, 9));
		Wait(2.1f);
		Assert.False(Physics.GetIgnoreLayerCollision(8, 9));
	}

	[Fact]
	public void ObstacleEndsTheRunAndSlideObstacleOnlyWhenNotRolling()
	{
		// A saved best of 1 lets any run's distance replace it.
		PlayerPrefs.SetInt(GameEnums.Distance, 1);
		StartRun();
		ClearObstacles();
		Block("SlideObstacle", 0, 15);
		Host.Swipe("down");
		Wait(0.5f);
		Assert.False(runner.StopRun);
		Wait(1);
		Block("SlideObstacle", 0, 20);
		Wait(0.5f);
		Assert.True(runner.StopRun);

		// The best is reset because the first run has just saved its own distance.
		PlayerPrefs.SetInt(GameEnums.Distance, 1);
		StartRun();
		ClearObstacles();
		Block("Obstacle", 9, 20);
		Wait(0.5f);
		Assert.True(runner.StopRun);
		Assert.True(runner.showKeyPop);
		Assert.True(runner.anim.GetBool("Dead"));
		Assert.Equal(SmoothFollowCs.mee.distanceTraveled, PlayerPrefs.GetInt(GameEnums.Distance));
		// Play clears the prefs, so this run has no keys and the crash offers only Menu.
		Assert.True(Button("Menu"));
		Assert.False(Button("Continue"));
	}

	[Fact]
	public void DistanceIsSavedOnlyWhenItBeatsTheBest()
	{
		PlayerPrefs.SetInt(GameEnums.Distance, 100000);
		StartRun();
		Block("Obstacle", 9, 20);
		Wait(0.5f);
		Assert.True(runner.StopRun);
		Assert.Equal(100000, PlayerPrefs.GetInt(GameEnums.Distance));
	}

	[Fact]
	public void ContinueSpendsAKeyAndRevivesTheRunner()
	{
		PlayerPrefs.SetInt(GameEnums.Keys, 1);
		StartRun();
		ClearObstacles();
		Wait(1);
		float speed = runner.PlayerVelocity;
		Block("Obstacle", 9, 10);
		Wait(0.5f);
		Assert.True(runner.StopRun);
		Assert.True(Host.Tap("Continue"));
		// Continue spends the key, puts the runner back at x 0 with a short shield, and restores
		// the pre-crash speed within 3 seconds.
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.Keys));
		Assert.False(runner.StopRun);
		Assert.True(runner.shortShield && Physics.GetIgnoreLayerCollision(8, 9));
		Assert.Equal(0, aj.x, 1);
		Wait(3);
		Assert.InRange(runner.PlayerVelocity, speed, speed + 1);
		Wait(3);
		Assert.False(Physics.GetIgnoreLayerCollision(8, 9));

		Block("Obstacle", 9, 20);
		Wait(0.5f);
		Assert.True(runner.StopRun);
		// After the key is spent, a second crash offers no Continue.
		Assert.False(Button("Continue"));
		Assert.True(Button("Menu"));

		// A crash at the starting speed of 70 ramps back up to it.
		LoopTrackCs.isStart = true;
		PlayerPrefs.SetInt(GameEnums.Keys, 1);
		StartRun();
		ClearObstacles();
		Block("Obstacle", 9, 10);
		Wait(0.5f);
		Assert.True(Host.Tap("Continue"));
		Wait(3);
		Assert.InRange(runner.PlayerVelocity, 70, 73);
	}

	[Fact]
	public void MenuSavesTheRunsCoinsAndTheNextRunRestarts()
	{
		PlayerPrefs.SetInt(GameEnums.Coins, 100);
		StartRun();
		ClearObstacles();
		Wait(1.5f);
		Block("Obstacle", 9, 10);
		Wait(0.5f);
		Assert.True(Host.Tap("Menu"));
		// Menu adds the run's 5 coins to the saved 100 before loading the Menu level.
		Assert.Equal(105, PlayerPrefs.GetInt(GameEnums.Coins));
		Assert.Equal("Menu", Loading.levelName);
		Assert.Equal("Menu", Application.loadedLevelName);
		Wait(2);
		Assert.Equal(0, X("CharSelectionpage"));

		Host.Tap("playChSel");
		Wait(1);
		Assert.Equal("Game", Application.loadedLevelName);
		// The next Game starts the player at z 1200 with the camera's Animator disabled.
		Assert.Equal(1200, track.Player.position.z, 0);
		Assert.False(Camera.main.GetComponent<Animator>().enabled);
	}
}
