// A stand-in for the Unity engine: plain physics, written from the game's calls. Bodies move by their
// velocity each fixed step, with Unity's gravity on those that use it; a body that comes down on a
// non-trigger collider without a rigidbody (the road) stops on its top, and there is no other collision
// response (no bounce, friction or slopes). Colliders are axis-aligned boxes whose overlaps send trigger
// and collision messages; wheel colliders push, brake and steer the body they belong to.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RigidbodyInterpolation { None, Interpolate }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 centerOfMass;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		internal bool sleeping;
		// How far the body came down in the last step.
		internal float fell;
		internal List<KeyValuePair<Vector3, ForceMode>> forces = new List<KeyValuePair<Vector3, ForceMode>>();

		internal override void OnCloned() { forces = new List<KeyValuePair<Vector3, ForceMode>>(); }

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { forces.Add(new KeyValuePair<Vector3, ForceMode>(force, mode)); sleeping = false; }
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier, ForceMode mode)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 d = position - from;
			float dist = d.magnitude;
			if (radius > 0f && dist > radius) return;
			float falloff = radius > 0f ? 1f - dist / radius : 1f;
			AddForce((dist > 1e-5f ? d / dist : Vector3.up) * force * falloff, mode);
		}
		public void Sleep() { sleeping = true; velocity = Vector3.zero; }
		public bool IsSleeping() { return sleeping; }

		/// <summary>
		/// Only linear motion is modelled: no torque or rotation is integrated here, so
		/// angularDrag, centerOfMass and the FreezeRotation flags change nothing, unlike Unity,
		/// which turns bodies.
		/// </summary>
		internal void Step(float dt, List<WheelCollider> wheels)
		{
			fell = 0f;
			if (isKinematic || sleeping) { forces.Clear(); return; }
			foreach (var f in forces)
			{
				float m = mass > 0f ? mass : 1f;
				switch (f.Value)
				{
					case ForceMode.Force: velocity += f.Key / m * dt; break;
					case ForceMode.Acceleration: velocity += f.Key * dt; break;
					case ForceMode.Impulse: velocity += f.Key / m; break;
					default: velocity += f.Key; break;
				}
			}
			forces.Clear();
			if (useGravity) velocity += Physics.gravity * dt;
			if (wheels != null) foreach (WheelCollider w in wheels) w.Push(this, dt);
			if (drag > 0f) velocity *= Math.Max(0f, 1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			position += velocity * dt;
			fell = -velocity.y * dt;
		}
	}

	public class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.rigidbody;
					if (r != null) return r;
				}
				return null;
			}
		}
		// The world box, or false for a collider with no shape here.
		internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
		internal bool Box(Vector3 center, Vector3 halfSize, out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = transform.lossyScale;
			Vector3 h = new Vector3(Math.Abs(s.x * halfSize.x), Math.Abs(s.y * halfSize.y), Math.Abs(s.z * halfSize.z));
			min = c - h; max = c + h;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		internal Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool Bounds(out Vector3 min, out Vector3 max) { return Box(center, size * 0.5f, out min, out max); }
	}

	public class SphereCollider : Collider
	{
		internal Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// The sphere is treated as the cube around it, scaled by the largest axis of lossyScale,
		/// so overlaps and raycasts also hit its corners; Unity tests the true sphere.
		/// </summary>
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			float m = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 c = transform.TransformPoint(center);
			Vector3 h = Vector3.one * radius * m;
			min = c - h; max = c + h;
			return true;
		}
	}

	/// <summary>
	/// With no Bounds override, a mesh collider has no shape in this stub, so raycasts and overlaps
	/// never find it; in Unity it collides with its mesh.
	/// </summary>
	public class MeshCollider : Collider { }

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public Vector3 center;
		public float rpm { get; private set; }
		// There is no terrain: a wheel is always on the ground.
		public bool isGrounded { get { return true; } }
		/// <summary>
		/// Always reports a hit one radius below the wheel centre along the wheel's up, unlike
		/// Unity, which returns false while the wheel touches nothing.
		/// </summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { point = transform.TransformPoint(center) - transform.up * radius };
			return true;
		}

		internal void Push(Rigidbody body, float dt)
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			float r = radius > 0f ? radius : 0.5f;
			float m = body.mass > 0f ? body.mass : 1f;
			Vector3 fwd = transform.forward;
			Vector3 dir = Quaternion.AngleAxis(steerAngle, transform.up) * fwd;
			// A grounded wheel on level ground pushes along the ground.
			dir = new Vector3(dir.x, 0f, dir.z).normalized;
			body.velocity += dir * (motorTorque / (r * m) * dt);
			float speed = body.velocity.magnitude;
			if (speed > 0f && brakeTorque > 0f)
				body.velocity *= Math.Max(0f, speed - brakeTorque / (r * m) * dt) / speed;
			rpm = Vector3.Dot(body.velocity, fwd) / (2f * (float)Math.PI * r) * 60f;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		internal Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { Rigidbody r = rigidbody; return r != null ? r.gameObject : collider.gameObject; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>
		/// Fixed here; in Unity, scripts can both read and set Physics.gravity.
		/// </summary>
		internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			var all = new List<Collider>();
			Host.Physical(null, all);
			foreach (Collider c in all)
			{
				Vector3 min, max;
				if (c.gameObject.layer == 2 || !c.Bounds(out min, out max)) continue;
				float t;
				if (RayBox(origin, d, min, max, out t) && t <= best)
				{
					best = t; found = true;
					hitInfo = new RaycastHit { collider = c, point = origin + d * t };
				}
			}
			return found;
		}

		// The entry distance of a ray into a box; a ray that starts inside does not hit it.
		static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			t = 0f;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				if (oo[i] < lo[i] || oo[i] > hi[i]) inside = false;
				if (Math.Abs(dd[i]) < 1e-8f)
				{
					if (oo[i] < lo[i] || oo[i] > hi[i]) return false;
					continue;
				}
				float a = (lo[i] - oo[i]) / dd[i], b = (hi[i] - oo[i]) / dd[i];
				if (a > b) { float s = a; a = b; b = s; }
				tmin = Math.Max(tmin, a); tmax = Math.Min(tmax, b);
				if (tmin > tmax) return false;
			}
			if (inside) return false;
			t = tmin;
			return true;
		}

		static HashSet<long> touching = new HashSet<long>();
		internal static void Reset() { touching.Clear(); }

		// One fixed step: move the bodies, then send the messages of the overlaps that began, went on or ended.
		internal static void Step(float dt)
		{
			var all = new List<Collider>();
			var bodies = new List<Rigidbody>();
			Host.Physical(bodies, all);
			var wheels = all.OfType<WheelCollider>().Where(w => w.attachedRigidbody != null).GroupBy(w => w.attachedRigidbody).ToDictionary(g => g.Key, g => g.ToList());
			foreach (Rigidbody r in bodies)
			{
				List<WheelCollider> list;
				wheels.TryGetValue(r, out list);
				r.Step(dt, list);
			}
			Land(all);
			var shapes = new List<(Collider c, Rigidbody r, Vector3 min, Vector3 max)>();
			foreach (Collider c in all)
			{
				Vector3 min, max;
				if (c.Bounds(out min, out max)) shapes.Add((c, c.attachedRigidbody, min, max));
			}
			var now = new HashSet<long>();
			var events = new List<(string kind, Collider a, Collider b, Vector3 at)>();
			var byId = new Dictionary<int, Collider>();
			// Sorted along x, a box meets only those that start before it ends.
			shapes.Sort((p, q) => p.min.x.CompareTo(q.min.x));
			for (int i = 0; i < shapes.Count; i++)
			{
				var s = shapes[i];
				byId[s.c.id] = s.c;
				for (int j = i + 1; j < shapes.Count && shapes[j].min.x <= s.max.x; j++)
				{
					var o = shapes[j];
					if (s.r == null && o.r == null) continue;
					if (s.r != null && ReferenceEquals(s.r, o.r)) continue;
					if (s.max.x < o.min.x || o.max.x < s.min.x || s.max.y < o.min.y || o.max.y < s.min.y || s.max.z < o.min.z || o.max.z < s.min.z) continue;
					long key = Key(s.c.id, o.c.id);
					now.Add(key);
					Vector3 at = (Max(s.min, o.min) + Min(s.max, o.max)) * 0.5f;
					events.Add((touching.Contains(key) ? "Stay" : "Enter", s.c, o.c, at));
				}
			}
			foreach (long key in touching)
			{
				if (now.Contains(key)) continue;
				Collider a, b;
				if (byId.TryGetValue((int)(key >> 32), out a) && byId.TryGetValue((int)(key & 0xffffffff), out b))
					events.Add(("Exit", a, b, Vector3.zero));
			}
			touching = now;
			foreach (var e in events)
			{
				if (!e.a || !e.b) continue;
				if (e.a.isTrigger || e.b.isTrigger)
				{
					Host.SendContact(e.a, "OnTrigger" + e.kind, e.b);
					Host.SendContact(e.b, "OnTrigger" + e.kind, e.a);
				}
				else if (e.kind != "Exit")
				{
					var contact = new[] { new ContactPoint { point = e.at } };
					Host.SendContact(e.a, "OnCollision" + e.kind, new Collision { collider = e.b, contacts = contact });
					Host.SendContact(e.b, "OnCollision" + e.kind, new Collision { collider = e.a, contacts = contact });
				}
			}
		}

		// A body that came down onto a non-trigger collider without a rigidbody this step stops on its top.
		static void Land(List<Collider> all)
		{
			var ground = new List<(Vector3 min, Vector3 max)>();
			Vector3 min, max;
			foreach (Collider s in all)
				if (!s.isTrigger && s.attachedRigidbody == null && s.Bounds(out min, out max)) ground.Add((min, max));
			foreach (Collider c in all)
			{
				Rigidbody r = c.attachedRigidbody;
				if (r == null || c.isTrigger || r.fell <= 0f || !c.Bounds(out min, out max)) continue;
				foreach (var g in ground)
				{
					if (max.x < g.min.x || g.max.x < min.x || max.z < g.min.z || g.max.z < min.z) continue;
					if (min.y >= g.max.y || min.y + r.fell < g.max.y - 1e-3f) continue;
					r.position += Vector3.up * (g.max.y - min.y);
					r.velocity.y = 0f;
					r.fell = 0f;
					break;
				}
			}
		}

		static long Key(int a, int b) { return a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a; }
		static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
		static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
	}
}
