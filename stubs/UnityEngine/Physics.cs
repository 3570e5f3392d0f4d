// Stand-in for the engine's physics (Unity 4 scripting API), plain but working: axis-aligned boxes,
// bodies that fall and move by their velocity, contact messages, push-out and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public bool useGravity = true;
		bool sleeping;

		/// <summary>The velocity grows by force / mass over the frame.</summary>
		public void AddForce(Vector3 force) { velocity = velocity + force / mass * Time.deltaTime; sleeping = false; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }

		internal void Move()
		{
			if (sleeping) return;
			if (useGravity) velocity = velocity + Physics.gravity * Time.deltaTime;
			transform.position = transform.position + velocity * Time.deltaTime;
		}
	}

	/// <summary>An axis-aligned box at its transform's world position.</summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		/// <summary>Its own object's Rigidbody or its nearest parent's.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}

		/// <summary>
		/// The box ignores rotation and scale and keeps its size on the world axes, unlike Unity's
		/// BoxCollider, which turns and scales with its transform.
		/// </summary>
		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>Boxes closer than this are still in contact.</summary>
		const float skin = 0.01f;
		static readonly HashSet<int> ignored = new HashSet<int>();
		static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			foreach (int key in new[] { layer1 * 32 + layer2, layer2 * 32 + layer1 })
				if (ignore) ignored.Add(key); else ignored.Remove(key);
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains(layer1 * 32 + layer2); }

		/// <summary>Moves the awake bodies, then finds the pairs that touch and sends their messages.</summary>
		internal static void Simulate()
		{
			foreach (Rigidbody body in Engine.Active<Rigidbody>())
				body.Move();
			Collider[] all = Engine.Active<Collider>();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !Touch(a, b)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					bool trigger = a.isTrigger || b.isTrigger, entered = !contacts.Contains(pair);
					if (!trigger) PushApart(a, b, ra, rb);
					// Only the enter messages and OnCollisionStay are sent in this stub; Unity
					// also sends OnTriggerStay, OnTriggerExit and OnCollisionExit.
					if (trigger && entered) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
					else if (!trigger)
					{
						string message = entered ? "OnCollisionEnter" : "OnCollisionStay";
						Tell(a, message, new Collision { collider = b });
						Tell(b, message, new Collision { collider = a });
					}
				}
			contacts = now;
		}

		static bool Touch(Collider a, Collider b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			for (int k = 0; k < 3; k++)
				if (amax[k] < bmin[k] - skin || bmax[k] < amin[k] - skin) return false;
			return true;
		}

		/// <summary>Pushes the moving body out along the axis of least overlap and stops it on that axis.</summary>
		static void PushApart(Collider a, Collider b, Rigidbody ra, Rigidbody rb)
		{
			// Only one body is pushed: a when b has no body or a is strictly lighter, otherwise b,
			// so equal masses move b; Unity's solver shares the push between both bodies.
			bool moveA = rb == null || (ra != null && ra.mass < rb.mass);
			Collider mover = moveA ? a : b, other = moveA ? b : a;
			Rigidbody body = moveA ? ra : rb;
			int axis = -1;
			float depth = float.MaxValue, sign = 0;
			for (int k = 0; k < 3; k++)
			{
				float up = other.max[k] - mover.min[k], down = mover.max[k] - other.min[k];
				float d = Math.Min(up, down);
				if (d < depth) { depth = d; axis = k; sign = up < down ? 1 : -1; }
			}
			if (depth <= 0) return;
			Vector3 shift = Vector3.zero, v = body.velocity;
			shift[axis] = depth * sign;
			body.transform.position = body.transform.position + shift;
			if (v[axis] * sign < 0) { v[axis] = 0; body.velocity = v; }
		}

		/// <summary>To the scripts of the collider's object and, if it is another, of its body's object.</summary>
		static void Tell(Collider c, string message, object other)
		{
			c.gameObject.SendMessage(message, other);
			Rigidbody body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject) body.gameObject.SendMessage(message, other);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity)
		{
			return Raycast(ray.origin, ray.direction, out hit, distance);
		}

		/// <summary>The nearest box the ray enters within distance; a box that holds the origin is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			Vector3 dir = direction.normalized;
			foreach (Collider c in Engine.Active<Collider>())
			{
				Vector3 min = c.min, max = c.max;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int k = 0; k < 3; k++)
				{
					if (Math.Abs(dir[k]) < 1e-9f)
					{
						if (origin[k] < min[k] || origin[k] > max[k]) { near = float.PositiveInfinity; break; }
						continue;
					}
					float t1 = (min[k] - origin[k]) / dir[k], t2 = (max[k] - origin[k]) / dir[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near < 0 || near > far || near > distance || near >= hit.distance) continue;
				hit = new RaycastHit { collider = c, distance = near, point = origin + dir * near };
			}
			return hit.collider != null;
		}
	}
}
