// Stand-in for the engine's physics API (UnityEngine), written for this project's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Colliders are tested against rays and spheres by their axis-aligned bounds, or as spheres
	/// for SphereCollider. Raycast keeps the nearest hit whose collider does not contain the
	/// origin. Simulate moves non-kinematic bodies by gravity and velocity, then sends
	/// OnTriggerEnter to both objects on the first step a trigger overlaps another collider,
	/// tracking pairs across steps.
	/// </summary>
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Vector3 ClosestPointOnBounds(Vector3 p) { return bounds.ClosestPoint(p); }

		internal virtual bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			Bounds b = bounds;
			normal = Vector3.zero;
			if (b.Contains(ray.origin) || !b.IntersectRay(ray, out distance)) { distance = 0; return false; }
			Vector3 d = ray.origin + ray.direction * distance - b.center, e = b.extents;
			float gx = e.x - Math.Abs(d.x), gy = e.y - Math.Abs(d.y), gz = e.z - Math.Abs(d.z);
			if (gx <= gy && gx <= gz) normal.x = Math.Sign(d.x);
			else if (gy <= gz) normal.y = Math.Sign(d.y);
			else normal.z = Math.Sign(d.z);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Rotation is ignored, so the box stays axis-aligned, unlike Unity's BoxCollider, which
		/// turns with its transform.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 a = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(size, a));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		Vector3 WorldCenter { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }
		public override Bounds bounds { get { return new Bounds(WorldCenter, Vector3.one * (2 * WorldRadius)); } }

		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 c = WorldCenter, oc = ray.origin - c;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r, disc = b * b - cc;
			distance = -b - (float)Math.Sqrt(Math.Max(disc, 0));
			normal = (ray.origin + ray.direction * distance - c).normalized;
			return cc > 0 && b < 0 && disc >= 0;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }

		public void AddExplosionForce(float force, Vector3 pos, float radius, float upwardsModifier)
		{
			float dist = Vector3.Distance(transform.position, pos);
			if (dist >= radius) return;
			Vector3 dir = (transform.position - (pos - Vector3.up * upwardsModifier)).normalized;
			AddForce(dir * (force * (1 - dist / radius)));
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders(int mask, bool triggers)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (c.enabled && (triggers || !c.isTrigger) && (mask & (1 << c.gameObject.layer)) != 0) list.Add(c);
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, ~(1 << 2)); }

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders(layerMask, false))
			{
				float d;
				Vector3 n;
				if (c.Cast(ray, out d, out n) && d <= maxDistance && (!found || d < hit.distance))
				{
					found = true;
					hit = new RaycastHit { point = ray.origin + ray.direction * d, normal = n, distance = d, collider = c };
				}
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask)
		{
			return Raycast(new Ray(start, end - start), out hit, Vector3.Distance(start, end), layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 pos, float radius, int layerMask)
		{
			List<Collider> list = Colliders(layerMask, true);
			list.RemoveAll(c => Vector3.Distance(c.ClosestPointOnBounds(pos), pos) > radius);
			list.Sort((a, b) => Vector3.Distance(a.ClosestPointOnBounds(pos), pos).CompareTo(Vector3.Distance(b.ClosestPointOnBounds(pos), pos)));
			return list.ToArray();
		}

		/// <summary>
		/// Solid colliders never block bodies here, and no OnTriggerStay, OnTriggerExit or
		/// OnCollision messages are sent, unlike Unity.
		/// </summary>
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody r in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				if (r.isKinematic) continue;
				if (r.useGravity) r.velocity += gravity * dt;
				r.transform.position += r.velocity * dt;
			}
			List<Collider> cols = Colliders(-1, true);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
			{
				Collider a = cols[i];
				if (!a.isTrigger) continue;
				for (int j = 0; j < cols.Count; j++)
				{
					Collider b = cols[j];
					if (j == i || (b.isTrigger && j < i) || b.gameObject == a.gameObject || !a.bounds.Intersects(b.bounds)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			}
			touching = now;
		}
	}
}
