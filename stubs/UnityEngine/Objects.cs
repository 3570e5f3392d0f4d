// Stand-in for the engine's object model (Unity 4 scripting API): objects, components, transforms
// and scripts. Only the members the scripts call, plus the hooks the host needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;
		public virtual string name { get { return objName; } set { objName = value; } }

		/// <summary>False for null and for a destroyed object, as the engine answers.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Both overloads cast original to GameObject, so passing a component throws
		/// InvalidCastException here, while Unity clones the component's object and returns the
		/// matching component.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Copy(); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>The object goes at the end of the frame.</summary>
		public static void Destroy(Object o) { Engine.destroyQueue.Add(o); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !isPrefab && !destroyed; } }

		public void SetActive(bool value)
		{
			active = value;
			if (value) Engine.AwakeAll(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.Awake(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components) if (c is T) found.Add((T)c);
			foreach (Transform child in t.children) Collect(child, found);
		}

		public void SendMessage(string method, params object[] args)
		{
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour) Engine.Send((MonoBehaviour)c, method, args);
		}

		/// <summary>
		/// Find compares the whole name only, unlike Unity, which also reads a name containing / as
		/// a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy); }

		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>
		/// A copy of this object and its children in which references to parts of the original point
		/// at the copy's parts; scripts get their public fields, the engine's components all of theirs.
		/// </summary>
		internal GameObject Copy()
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<Component[]>();
			GameObject copy = CopyTree(this, null, map, pairs);
			copy.name = name + "(Clone)";
			foreach (Component[] p in pairs)
			{
				if (!(p[0] is MonoBehaviour)) continue;
				foreach (FieldInfo f in p[0].GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(p[1], Remap(f.GetValue(p[0]), map));
				((MonoBehaviour)p[1]).enabled = ((MonoBehaviour)p[0]).enabled;
			}
			foreach (Component[] p in pairs) if (p[1] is MonoBehaviour) Engine.Awake((MonoBehaviour)p[1]);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			var dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.active = src.active;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.SetParentLocal(parent, src.transform.localPosition);
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component d = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.CopyComponent();
				d.gameObject = dst;
				dst.components.Add(d);
				map[c] = d;
				pairs.Add(new[] { c, d });
			}
			foreach (Transform child in src.transform.children.ToArray()) CopyTree(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			var array = value as Object[];
			if (array == null) return value;
			var copy = (Object[])array.Clone();
			for (int i = 0; i < copy.Length; i++) if (copy[i] != null && map.TryGetValue(copy[i], out mapped)) copy[i] = mapped;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		internal virtual Component CopyComponent() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it runs no OnEnable or OnDisable, as setting Unity's
		/// enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string method, float delay) { Engine.invokes.Add(new Engine.Call { owner = this, method = method, at = Time.time + delay }); }
		public void CancelInvoke(string method) { Engine.invokes.RemoveAll(c => c.owner == this && c.method == method); }

		public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)Engine.Send(this, method)); }
		/// <summary>Runs at once up to the first yield, as the engine does.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			if (routine != null && Engine.Step(co)) Engine.coroutines.Add(co);
			return co;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting it keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			// Only position and rotation are put back; localScale stays as it was, while Unity
			// also adjusts it to keep the world scale.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value, localPosition);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal(Transform newParent, Vector3 local)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			localPosition = local;
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return parent == null ? local : parent.TransformPoint(local);
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Divide(local.x, localScale.x), Divide(local.y, localScale.y), Divide(local.z, localScale.z));
		}
		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		/// <summary>Turns by Euler angles about the object's own axes.</summary>
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform child in children) foreach (Transform t in child.Tree()) yield return t;
		}

		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }
	}
}
