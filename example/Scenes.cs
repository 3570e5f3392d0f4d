using System;
using UnityEngine;

/// <summary>
/// The scene builders and Resources prefabs: each scene's objects as blank placeholders, just those
/// that its scripts find by name or hold in their fields, with the scripts attached.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
		Engine.scenes["DummyMenu"] = () => Make("DummyMenu").AddComponent<Menu>();
		Engine.scenes["Ingame"] = () => Make("Ingame").AddComponent<Ingame>();
		Engine.scenes["LevelFail"] = () => Make("LevelFail").AddComponent<LevelFail>();
		Engine.scenes["LevelComplete"] = () => Make("LevelComplete").AddComponent<LevelComplete>();
		Engine.scenes["LoadingScene"] = () => Make("Loading").AddComponent<Loading>();
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Store"] = Store;
		Engine.scenes["Game"] = Game;
		for (int i = 1; i <= 7; i++)
		{
			string name = "Player" + i;
			Resources.builders[name] = () => Runner(name);
		}
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var o = new GameObject(name);
		if (parent != null) o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>A GUITexture placed at viewport x, y (within its page) with a design pixelInset of w by h.</summary>
	static GUITexture Texture(string name, Transform parent, float x, float y, float w = 80, float h = 40)
	{
		GameObject o = Make(name, parent, x, y);
		o.transform.localScale = new Vector3(0, 0, 1);
		GUITexture t = o.AddComponent<GUITexture>();
		t.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		return t;
	}

	static GUIText Text(string name, Transform parent, float x, float y, string text = "")
	{
		GUIText t = Make(name, parent, x, y).AddComponent<GUIText>();
		t.text = text;
		return t;
	}

	static Collider Box(GameObject o, float x, float y, float z, bool trigger = false)
	{
		Collider c = o.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static Camera MainCamera(float x, float y, float z)
	{
		GameObject o = Make("Main Camera", null, x, y, z);
		o.tag = "MainCamera";
		return o.AddComponent<Camera>();
	}
}
