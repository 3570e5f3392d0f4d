/*
 * Builds the Game scene as placeholder objects wired into the scripts' fields: the camera with its
 * follow script and the effects parented to it, the HUD, a two-segment track with its ground, and
 * the obstacle sets and coins. Text, Texture, Make and Box come from the other part of Scenes.
 * Themes and Help fill the track's arrays. Pickup and Obstacle make the objects the track and
 * RandomObjsManager move around. Runner builds the character prefabs that Register hands to
 * Resources.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Length of a track segment, as LoopTrackCs leapfrogs them.</summary>
	const float Segment = 434;

	/// <summary>The run: the camera first, so that its Start runs before the track's.</summary>
	static void Game()
	{
		Camera camera = MainCamera(0, 20, -10);
		camera.gameObject.AddComponent<Animator>();
		SmoothFollowCs follow = camera.gameObject.AddComponent<SmoothFollowCs>();
		Transform c = camera.transform;
		follow._distance = Text("DistanceText", null, 0.9f, 0.95f);
		follow.BoosterTimer = Text("BoosterTimer", null, 0.5f, 0.9f);
		follow.dropsEffect = Make("DropsEffect", c);
		follow.dropsEffect.AddComponent<ParticleSystem>();
		follow.magnetIcon = Make("MagnetIcon", c);
		follow.rightRot = Make("RightRot", c).transform;
		// RightRot and LeftRot lean 10 degrees in opposite directions about z, while MidRot keeps
		// the identity rotation.
		follow.rightRot.rotation = Quaternion.Euler(0, 0, -10);
		follow.leftRot = Make("LeftRot", c).transform;
		follow.leftRot.rotation = Quaternion.Euler(0, 0, 10);
		follow.midRot = Make("MidRot", c).transform;
		follow.DressChangeeffect = Make("DressChangeEffect", c).AddComponent<ParticleEmitter>();
		follow.DressChangeeffect2 = Make("DressChangeEffect2", c);
		follow.keyparticles = Make("KeyParticles", c);
		follow.Magnetparticles = Make("MagnetParticles", c);
		// Placed 10 units ahead of the camera along its local z and hidden until a script turns it
		// on.
		follow.coin3DText = Make("Coin3DText", c, 0, 0, 10);
		follow.coin3DText.SetActive(false);
		Make("Dust").AddComponent<ParticleSystem>();

		// Gui_PlayArea.Awake finds TimerText by name. Awake runs only once the whole builder has
		// returned, so the text need only exist somewhere in this scene, not before the HUD.
		Text("XMoveText", null, 0.5f, 0.5f);
		Text("TimerText", null, 0.5f, 0.6f);
		Gui_PlayArea hud = Make("Gui_PlayArea").AddComponent<Gui_PlayArea>();
		hud.coinsTxt = Text("CoinsText", null, 0.1f, 0.95f, "0");
		hud.coinsDoubler = Texture("CoinsDoubler", null, 0.1f, 0.85f);
		// The doubler picture and its text start hidden.
		hud.coinsDoubler.gameObject.SetActive(false);
		hud.coinsDoublerTxt = Text("CoinsDoublerText", null, 0.1f, 0.85f);
		hud.coinsDoublerTxt.gameObject.SetActive(false);

		LoopTrackCs track = Make("LoopTrack").AddComponent<LoopTrackCs>();
		// Two segments leapfrog each other: group 0 starts at z 0 and group 1 at z 434.
		for (int i = 0; i < 2; i++)
		{
			track.TrackGroup2[i] = Make("TrackGroup" + i, null, 0, 0, Segment * i);
			Collider ground = Box(track.TrackGroup2[i], 40, 2, Segment);
			// Shifting the box's centre by half a segment makes it cover local z 0 to 434, and y
			// -1 puts its top face at y 0. For group 1 that is world z 434 to 868.
			ground.center = new Vector3(0, -1, Segment / 2);
			ground.tag = "Ground";
		}
		track.track1 = Themes("Track1");
		track.track2 = Themes("Track2");
		track.help1 = Help("help1");
		track.help2 = Help("help2");
		track.help3 = Help("help3");
		track.help4 = Help("help4");
		track.bostertimerrr = Make("BoosterTimerIcon");
		track.waterDrops = Make("WaterDrops").AddComponent<ParticleEmitter>();
		// These four are prefabs outside the scene, so they run no scripts until copies of them
		// are made.
		track.magnet = Pickup("Magnet");
		track.Key = Pickup("Key");
		track.shield = Pickup("Shield");
		track.BonusLevel = Pickup("MagicBox");
		// The first start point is 10 units into the track, and PlayerPos2 lies far past both
		// segments.
		Make("PlayerStartPos", null, 0, 3, 10);
		Make("PlayerPos2", null, 0, 3, 1200);

		RandomObjsManager objects = Make("RandomObjsManager").AddComponent<RandomObjsManager>();
		// Traced through Obstacle: 1 sits at x 10, z 95; 2 at x -10, z 249; 3 at x 10, z 403; 4 at
		// x -10, z 557; and so on.
		objects.objsSet_start = new[] { Obstacle<Obstacle>(1), Obstacle<Obstacle>(2) };
		objects.objsSet1 = new[] { Obstacle<Obstacle>(3), Obstacle<MovingObstacle>(4) };
		objects.objsSet2 = new[] { Obstacle<Obstacle>(5), Obstacle<MovingObstacle>(6) };

		GameObject coins = Make("CoinSet", null, 0, 7, 40);
		coins.AddComponent<coinsVisibleCheck>();
		// The set sits at y 7 and each coin at local y -5, so the coins float at world y 2, at z
		// 40, 50, 60, 70 and 80.
		for (int i = 0; i < 5; i++)
		{
			GameObject coin = Make("Coin" + i, coins.transform, 0, -5, 10 * i);
			coin.tag = "Coin";
			Box(coin, 2, 2, 2, true);
			coin.AddComponent<cointRotation>();
		}
	}

	static LoopTrackCs.Tracks Themes(string name)
	{
		// Each theme list holds exactly 12 blank objects, named for example Track1Theme0 to
		// Track1Theme11.
		var tracks = new LoopTrackCs.Tracks { themes = new GameObject[12] };
		for (int i = 0; i < 12; i++) tracks.themes[i] = Make(name + "Theme" + i);
		return tracks;
	}

	static GUITexture Help(string name)
	{
		GUITexture help = Texture(name, null, 0.5f, 0.5f);
		// An alpha of 0 keeps the help picture invisible until something fades it in.
		help.color = new Color(0.5f, 0.5f, 0.5f, 0);
		return help;
	}

	/// <summary>A solid box that falls onto the ground, tagged as PlyerMStright.OnCollisionEnter handles it.</summary>
	static GameObject Pickup(string tag)
	{
		// Engine.Prefab takes every object it builds out of the scene list and never wakes them.
		return Engine.Prefab(() =>
		{
			GameObject o = Make(tag);
			o.tag = tag;
			Box(o, 3, 3, 3);
			o.AddComponent<Rigidbody>();
			return o;
		});
	}

	/// <summary>
	/// An obstacle dropped from y 35 onto the track: layer 9, tagged Obstacle, a trigger box on a body.
	/// They start on the side lanes, more than 300 apart in each.
	/// </summary>
	static GameObject Obstacle<T>(int number) where T : MonoBehaviour, new()
	{
		// Odd numbers go to the lane at x 10 and even numbers to x -10, and z grows by 154 a
		// number. Obstacles of one lane are therefore 308 apart.
		GameObject o = Make(typeof(T).Name + number, null, number % 2 == 1 ? 10 : -10, 35, 95 + 154 * (number - 1));
		o.tag = "Obstacle";
		o.layer = 9;
		Box(o, 2, 3, 2, true);
		// The Rigidbody is what makes the obstacle fall from y 35 onto the ground box.
		o.AddComponent<Rigidbody>().mass = 10;
		o.AddComponent<T>();
		return o;
	}

	/// <summary>The Resources prefab of a character: the runner's body, and AJ, the figure it steers.</summary>
	static GameObject Runner(string name)
	{
		GameObject root = Make(name);
		// The root carries the physics body, mass 50, and the sound. The tagged, layered collider
		// lives on the AJ child.
		root.AddComponent<Rigidbody>().mass = 50;
		root.AddComponent<AudioSource>();
		PlyerMStright runner = root.AddComponent<PlyerMStright>();
		GameObject aj = Make("AJ", root.transform);
		aj.tag = "Player";
		aj.layer = 8;
		Box(aj, 1, 4, 1);
		runner.anim = aj.AddComponent<Animator>();
		runner.myplayer = aj;
		runner.bodyMesh = Make(name + "Body", aj.transform);
		runner.skidMarks = Make("SkidMarks", aj.transform);
		runner.flames = Make("Flames", aj.transform);
		runner.shieldObj = Make("ShieldObj", aj.transform);
		// The shield object starts hidden.
		runner.shieldObj.SetActive(false);
		return root;
	}
}
