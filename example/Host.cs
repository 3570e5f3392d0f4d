using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine's part that a device plays: it feeds taps, swipes and tilt, steps frames of 1/60 s and
/// shows what the scene holds. Tests drive the scenes through it too.
/// </summary>
public static class Host
{
	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	public static void Start(string scene)
	{
		UnityEngine.Random.seed = 2;
		Scenes.Register();
		Engine.Load(scene);
		Engine.Frame();
	}

	public static void Press(Vector2 point)
	{
		Input.mousePosition = point;
		Input.held = true;
		Engine.Frame();
	}

	public static void Release()
	{
		Input.held = false;
		Engine.Frame();
	}

	/// <summary>Press, release a frame later, and one frame more for what the tap started.</summary>
	public static void Tap(Vector2 point)
	{
		Press(point);
		Release();
		Engine.Frame();
	}

	/// <summary>At the centre of the active GUITexture of that name, or of the GUI button drawn last frame with that label.</summary>
	public static bool Tap(string name)
	{
		GameObject o = GameObject.Find(name);
		if (o && o.guiTexture)
		{
			Tap(o.guiTexture.GetScreenRect().center);
			return true;
		}
		KeyValuePair<string, Rect> button = GUI.buttons.FirstOrDefault(b => b.Key == name);
		if (button.Key == null) return false;
		Vector2 c = button.Value.center;
		Tap(new Vector2(c.x, Screen.height - c.y));
		return true;
	}

	/// <summary>Presses at the screen's centre, drags a quarter of the screen over a few frames, releases.</summary>
	public static void Swipe(string direction)
	{
		var start = new Vector2(Screen.width / 2, Screen.height / 2);
		var step = direction == "left" ? new Vector2(-Screen.width / 16f, 0) : direction == "right" ? new Vector2(Screen.width / 16f, 0)
			: direction == "up" ? new Vector2(0, Screen.height / 16f) : new Vector2(0, -Screen.height / 16f);
		Press(start);
		for (int i = 1; i <= 4; i++)
		{
			Input.mousePosition = new Vector2(start.x + step.x * i, start.y + step.y * i);
			Engine.Frame();
		}
		Release();
	}

	public static void Tilt(float x)
	{
		Input.acceleration = new Vector3(x, 0, 0);
	}

	/// <summary>Runs one command; returns an error to print, or null.</summary>
	public static string Execute(string line)
	{
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return null;
		float x, y;
		switch (w[0])
		{
		case "load":
			Application.LoadLevel(w[1]);
			Engine.Frame();
			Engine.Frame();
			return null;
		case "tap":
			if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, Invariant, out x) && float.TryParse(w[2], NumberStyles.Float, Invariant, out y))
				Tap(new Vector2(x, y));
			else if (!Tap(string.Join(" ", w.Skip(1))))
				return "nothing to tap named " + string.Join(" ", w.Skip(1));
			return null;
		case "swipe":
			Swipe(w[1]);
			return null;
		case "tilt":
			Tilt(float.Parse(w[1], Invariant));
			return null;
		case "wait":
			Engine.Run(float.Parse(w[1], Invariant));
			return null;
		case "show":
			Console.Write(Show());
			return null;
		}
		return "unknown command: " + w[0] + " (load, tap, swipe, tilt, wait, show)";
	}

	public static string Show()
	{
		var s = new StringBuilder();
		s.AppendLine("scene " + Application.loadedLevelName);
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			Vector3 p = o.transform.position;
			if (o.guiText) s.AppendLine(string.Format(Invariant, "text {0} at ({1:0.##}, {2:0.##}): {3}", o.name, p.x, p.y, o.guiText.text));
			if (o.guiTexture) s.AppendLine("texture " + o.name + " " + o.guiTexture.GetScreenRect() + " alpha " + o.guiTexture.color.a.ToString("0.##", Invariant));
		}
		foreach (KeyValuePair<string, Rect> b in GUI.buttons) s.AppendLine("button " + b.Key);
		if (Camera.main) s.AppendLine("camera " + Camera.main.transform.position);
		GameObject player = GameObject.Find("Player");
		if (player) s.AppendLine("Player " + player.transform.position);
		foreach (KeyValuePair<string, object> p in PlayerPrefs.values.OrderBy(p => p.Key)) s.AppendLine("pref " + p.Key + "=" + p.Value);
		return s.ToString();
	}

	public static void LoadPrefs(IEnumerable<string> lines)
	{
		foreach (string line in lines)
		{
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			string key = line.Substring(0, eq), value = line.Substring(eq + 1);
			int number;
			if (int.TryParse(value, NumberStyles.Integer, Invariant, out number)) PlayerPrefs.SetInt(key, number);
			else PlayerPrefs.SetString(key, value);
		}
	}

	public static IEnumerable<string> SavePrefs()
	{
		return PlayerPrefs.values.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value);
	}
}
