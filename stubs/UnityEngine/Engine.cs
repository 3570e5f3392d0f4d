// Stand-in for the engine's player loop: the host registers scene builders and steps frames.
// Engine messages (Awake, Start, Update, ...) are the scripts' private methods, found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Call { public MonoBehaviour owner; public string method; public float at; }

		/// <summary>Every object of the loaded scene, in the order it was made.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The scene builders, by scene name; each makes the scene's objects.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>The exceptions scripts threw, as the engine logs them.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;

		/// <summary>Builds objects without waking them; what make returns becomes a prefab that runs nothing.</summary>
		public static GameObject Prefab(Func<GameObject> make)
		{
			building++;
			GameObject prefab = make();
			foreach (Transform t in prefab.transform.Tree())
			{
				t.gameObject.isPrefab = true;
				objects.Remove(t.gameObject);
			}
			Built();
			return prefab;
		}

		/// <summary>Destroys the scene and builds the named one, as a level load does.</summary>
		public static void Load(string scene)
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			Application.loadedLevelName = scene;
			Debug.Log("Loaded scene " + scene);
			building++;
			scenes[scene]();
			Built();
		}

		static void Built()
		{
			if (--building > 0) return;
			MonoBehaviour[] queued = awakeQueue.ToArray();
			awakeQueue.Clear();
			foreach (MonoBehaviour b in queued) Awake(b);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (building > 0) { awakeQueue.Add(b); return; }
			if (b.awoken || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static void AwakeAll(GameObject o)
		{
			foreach (MonoBehaviour b in o.GetComponentsInChildren<MonoBehaviour>()) Awake(b);
		}

		/// <summary>Calls the script's method of that name, if it has one; an exception is logged.</summary>
		public static object Send(MonoBehaviour b, string method, params object[] args)
		{
			string key = b.GetType().FullName + "." + method + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e)
		{
			errors.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		/// <summary>The components of that type on the scene's active objects, as they are now.</summary>
		internal static T[] Active<T>()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return Active<MonoBehaviour>().Where(b => b.enabled && !b.destroyed).ToArray();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Running()) if (b.started && b.gameObject.activeInHierarchy) Send(b, message);
		}

		/// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines and invokes, LateUpdate, OnGUI, then destroys and a pending load.</summary>
		public static void Frame()
		{
			Time.Advance();
			bool more = true;
			while (more)
			{
				more = false;
				foreach (MonoBehaviour b in Running().Where(b => !b.started))
				{
					b.started = more = true;
					Send(b, "Start");
				}
			}
			Each("FixedUpdate");
			Physics.Simulate();
			Each("Update");
			foreach (Call c in invokes.Where(c => c.at <= Time.time).ToArray())
			{
				invokes.Remove(c);
				if (c.owner) Send(c.owner, c.method);
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (co.resumeAt <= Time.time && !Step(co)) coroutines.Remove(co);
			Each("LateUpdate");
			GUI.Begin();
			Each("OnGUI");
			Input.EndFrame();
			foreach (Object o in destroyQueue.ToArray()) Remove(o);
			destroyQueue.Clear();
			string level = Application.pendingLevel;
			Application.pendingLevel = null;
			if (level != null)
			{
				if (scenes.ContainsKey(level)) Load(level);
				else Debug.Log("Level '" + level + "' couldn't be loaded");
			}
		}

		/// <summary>Steps frames for that many seconds of game time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += Time.frameTime) Frame();
		}

		static void Remove(Object o)
		{
			var go = o as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.children.ToArray()) Remove(t.gameObject);
				go.transform.SetParentLocal(null, go.transform.localPosition);
				objects.Remove(go);
				foreach (Component c in go.components) c.destroyed = true;
			}
			else if (o is Component) ((Component)o).gameObject.components.Remove((Component)o);
			o.destroyed = true;
		}

		/// <summary>Moves a coroutine to its next yield; false once it has ended or its object is gone.</summary>
		internal static bool Step(Coroutine co)
		{
			if (!co.owner || !co.owner.gameObject.activeInHierarchy) return false;
			try
			{
				if (!co.routine.MoveNext()) return false;
			}
			catch (Exception e) { LogException(e); return false; }
			var wait = co.routine.Current as WaitForSeconds;
			co.resumeAt = Time.time + (wait != null ? wait.seconds : 0.0001f);
			return true;
		}
	}
}
