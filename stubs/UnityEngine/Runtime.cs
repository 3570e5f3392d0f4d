// Stand-in for the engine's runtime services (Unity 4 scripting API): time, screen, input, saved
// preferences, logging, level loading, resources and the immediate-mode GUI button.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The host's frame length, 1/60 s.</summary>
		public const float frameTime = 1f / 60f;
		public static float timeScale = 1;
		public static float time { get; private set; }
		public static float deltaTime { get { return frameTime * timeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		internal static void Advance() { time += deltaTime; }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	/// <summary>The host sets the pointer and the accelerometer; the button edges follow from held.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static bool held;
		static bool wasHeld;
		public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
		internal static void EndFrame() { wasHeld = held; }
	}

	/// <summary>Saved ints and strings, kept in values for the host to load and write back.</summary>
	public static class PlayerPrefs
	{
		public static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>Drawing aids show in the editor's scene view only; there is none here.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		internal static string pendingLevel;
		public static string loadedLevelName { get; internal set; }
		/// <summary>Carried out at the end of the frame through the host's scene builders.</summary>
		public static void LoadLevel(string name) { pendingLevel = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Resources
	{
		/// <summary>The host's prefab builders, by name; each is built once, on its first Load.</summary>
		public static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			GameObject prefab;
			if (!loaded.TryGetValue(path, out prefab) && builders.ContainsKey(path))
				loaded[path] = prefab = Engine.Prefab(builders[path]);
			return prefab;
		}
	}

	public static class GUI
	{
		/// <summary>The buttons drawn in the last OnGUI pass, for the host.</summary>
		public static readonly List<KeyValuePair<string, Rect>> buttons = new List<KeyValuePair<string, Rect>>();
		internal static void Begin() { buttons.Clear(); }

		/// <summary>True in the frame the mouse button is released inside rect, whose origin is top left.</summary>
		public static bool Button(Rect rect, string text)
		{
			buttons.Add(new KeyValuePair<string, Rect>(text, rect));
			return Input.GetMouseButtonUp(0) && rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public class GUIStyle { }
}
