// Stand-in for the Unity engine (a plain one, not the engine): axis-aligned colliders, bodies, overlap messages and queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An axis-aligned box around the object's position; rotation and scale are ignored.</summary>
	public abstract class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		/// <summary>The Rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null)
						return r;
				}
				return null;
			}
		}

		internal abstract void Box(out Vector3 min, out Vector3 max);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position + center;
			min = c - size * 0.5f;
			max = c + size * 0.5f;
		}
	}

	/// <summary>Taken as the box that holds the sphere.</summary>
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position + center, r = Vector3.one * radius;
			min = c - r;
			max = c + r;
		}
	}

	/// <summary>A body: forces move it (when not kinematic) at once by one fixed step; no gravity.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public float mass = 1f;
		public Vector3 velocity;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
				return;
			float dt = Time.fixedDeltaTime;
			Vector3 dv = mode == ForceMode.VelocityChange ? force : mode == ForceMode.Impulse ? force / mass
				: mode == ForceMode.Acceleration ? force * dt : force * dt / mass;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0)
				dv.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
				dv.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0)
				dv.z = 0;
			velocity += dv;
			position += dv * dt;
		}

		/// <summary>A push away from the point (lifted by upwardsModifier), fading to nothing at radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
		{
			float dist = Vector3.Distance(position, explosionPosition);
			if (explosionRadius > 0f && dist > explosionRadius)
				return;
			Vector3 dir = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			AddForce(dir * explosionForce * (explosionRadius > 0f ? 1f - dist / explosionRadius : 1f));
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider != null ? collider.transform : null;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	/// <summary>What OnCollisionEnter receives: the other collider.</summary>
	public class Collision
	{
		internal Collision(Collider collider) => this.collider = collider;
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	/// <summary>Queries, and the step that sends OnTriggerEnter and OnCollisionEnter.</summary>
	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Nearest collider the segment crosses, skipping those holding start and layer 2 (Ignore Raycast).</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			float best = float.MaxValue;
			Vector3 d = end - start;
			foreach (Collider c in Colliders()) {
				if (c.gameObject.layer == 2)
					continue;
				c.Box(out Vector3 min, out Vector3 max);
				if (Overlap(start, start, min, max) || !Cross(start, d, min, max, out float t) || t >= best)
					continue;
				best = t;
				hitInfo = new RaycastHit { collider = c, point = start + d * t, distance = d.magnitude * t };
			}
			return hitInfo.collider != null;
		}

		/// <summary>Colliders touching the sphere whose layer bit is in layerMask.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			var hits = new List<Collider>();
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				c.Box(out Vector3 min, out Vector3 max);
				var p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				if ((p - position).sqrMagnitude <= radius * radius)
					hits.Add(c);
			}
			return hits.ToArray();
		}

		/// <summary>Sends the enter messages for pairs that started to overlap since the last step.</summary>
		internal static void Simulate()
		{
			List<Collider> all = Colliders();
			var bodies = new Rigidbody[all.Count];
			for (int i = 0; i < all.Count; i++)
				bodies[i] = all[i].attachedRigidbody;
			var now = new HashSet<(Collider, Collider)>();
			var fresh = new List<(Collider a, Collider b, bool trigger)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (a.go == b.go || (ra != null && ReferenceEquals(ra, rb)))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic))
						continue;
					a.Box(out Vector3 amin, out Vector3 amax);
					b.Box(out Vector3 bmin, out Vector3 bmax);
					if (!Overlap(amin, amax, bmin, bmax))
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
						fresh.Add((a, b, trigger));
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var f in fresh) {
				if (!f.a || !f.b)
					continue;
				if (f.trigger) {
					Tell(f.a, "OnTriggerEnter", f.b);
					Tell(f.b, "OnTriggerEnter", f.a);
				}
				else {
					Tell(f.a, "OnCollisionEnter", new Collision(f.b));
					Tell(f.b, "OnCollisionEnter", new Collision(f.a));
				}
			}
		}

		/// <summary>To the collider's object, and to its body's object when that is another one.</summary>
		static void Tell(Collider c, string message, object arg)
		{
			Rigidbody r = c.attachedRigidbody;
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (r != null && r.go != c.go)
				r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (Collider c in Runner.Scene<Collider>())
				if (c.enabled)
					list.Add(c);
			return list;
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		/// <summary>First t in [0, 1] where start + d * t enters the box.</summary>
		static bool Cross(Vector3 s, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float t0 = 0f, t1 = 1f;
			t = 0f;
			for (int i = 0; i < 3; i++) {
				float o = Axis(s, i), v = Axis(d, i), lo = Axis(min, i), hi = Axis(max, i);
				if (Math.Abs(v) < 1e-9f) {
					if (o < lo || o > hi)
						return false;
					continue;
				}
				float a = (lo - o) / v, b = (hi - o) / v;
				t0 = Math.Max(t0, Math.Min(a, b));
				t1 = Math.Min(t1, Math.Max(a, b));
				if (t0 > t1)
					return false;
			}
			t = t0;
			return true;
		}

		static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
	}
}
