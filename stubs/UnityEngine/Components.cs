// Stand-in for the engine's built-in components (Unity 4 scripting API): camera, GUI elements,
// audio, animator and particles. There is no renderer or sound device: they keep their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
				return o ? o.GetComponent<Camera>() : null;
			}
		}

		/// <summary>The ray of a perspective camera through a screen point (pixels, origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float aspect = (float)Screen.width / Screen.height;
			var dir = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	/// <summary>
	/// A screen-space picture: placed by its world position in viewport units plus pixelInset, and
	/// widened by its localScale times the screen size.
	/// </summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = Screen.width * s.x, h = Screen.height * s.y;
			return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, pixelInset.width + w, pixelInset.height + h);
		}

		public bool HitTest(Vector3 screenPosition) { return gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }

		internal override Component CopyComponent()
		{
			var copy = (Animator)base.CopyComponent();
			copy.bools = new Dictionary<string, bool>(bools);
			return copy;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}
}
