// Stand-in for Unity's physics, plain: rigidbodies integrated at each fixed step, axis-aligned box
// and sphere colliders in world space, ray and overlap queries, trigger and collision messages
// from overlaps, joints that hand on their body's forces and break past breakForce, and one
// response: a rigidbody is pushed out of a solid collider that has no rigidbody and loses its
// speed into it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public Vector3 velocity, angularVelocity;
		internal Vector3 force, torque;

		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void AddForce(Vector3 f) => force += f;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddTorque(Vector3 t) => torque += t;
		public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));
		public void AddRelativeTorque(Vector3 t) => AddTorque(transform.TransformDirection(t));
		public void AddRelativeTorque(float x, float y, float z) => AddRelativeTorque(new Vector3(x, y, z));
		public void AddForceAtPosition(Vector3 f, Vector3 at)
		{
			AddForce(f);
			AddTorque(Vector3.Cross(at - transform.position, f));
		}

		// Falls off linearly from explosionPosition to nothing at the radius; upwardsModifier only
		// lowers the point the push direction is taken from.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0)
		{
			float dist = (transform.position - explosionPosition).magnitude;
			if (explosionRadius > 0 && dist > explosionRadius) return;
			float scale = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
			Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			AddForce((d.magnitude > 1e-5f ? d.normalized : Vector3.up) * explosionForce * scale);
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { force = torque = Vector3.zero; return; }
			velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			// Torque is divided by mass here; Unity divides it by the body's inertia tensor, so
			// spin rates differ from Unity's for the same torque.
			angularVelocity += torque / mass * dt;
			velocity *= Mathf.Clamp01(1 - drag * dt);
			angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
			// Unity's default maxAngularVelocity, 7 rad/s.
			if (angularVelocity.magnitude > 7) angularVelocity = angularVelocity.normalized * 7;
			force = torque = Vector3.zero;
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 relativeTorque;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public float breakForce = Mathf.Infinity;
		internal Vector3? offset;
	}

	public class FixedJoint : Joint { }

	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() is Rigidbody r) return r; return null; }
		}
		public abstract Bounds bounds { get; }
		internal virtual bool Hit(Ray ray, out float d) => Physics.Slab(bounds, ray, out d);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds
		{
			get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)))); }
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius * 2);
		internal override bool Hit(Ray ray, out float d)
		{
			Vector3 oc = ray.origin - bounds.center;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - WorldRadius * WorldRadius, disc = b * b - c;
			d = disc < 0 ? 0 : -b - Mathf.Sqrt(disc);
			return disc >= 0 && d >= 0;
		}
	}

	public class ContactPoint { public Collider thisCollider; }

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		/// <summary>
		/// Each contact sets only thisCollider; Unity's contact points also carry the point and
		/// normal of the touch.
		/// </summary>
		public ContactPoint[] contacts;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] All() => Host.Components<Collider>().Where(c => c.enabled && !c.destroyed).ToArray();

		internal static void Step(float dt)
		{
			foreach (Joint j in Host.Components<Joint>())
				if (j.connectedBody && j.GetComponent<Rigidbody>() is Rigidbody held) Hold(j, held, j.connectedBody);
			foreach (GameObject o in Host.objects.ToArray())
			{
				if (o.destroyed || !o.activeInHierarchy || o.rigidbody is not Rigidbody rb) continue;
				if (o.GetComponent<ConstantForce>() is ConstantForce cf && cf.enabled)
				{
					rb.AddRelativeTorque(cf.relativeTorque);
				}
				rb.Integrate(dt);
				if (o.GetComponent<Joint>() is Joint j && j.connectedBody)
				{
					j.offset ??= rb.transform.position - j.connectedBody.transform.position;
					rb.transform.position = j.connectedBody.transform.position + j.offset.Value;
					rb.velocity = j.connectedBody.velocity;
				}
			}
			Collider[] all = All();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int k = i + 1; k < all.Length; k++)
				{
					Collider a = all[i], b = all[k];
					Rigidbody ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
					if ((ra == null && rbb == null) || (ra != null && ra == rbb) || !Overlap(a, b)) continue;
					now.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					string phase = touching.Contains((a, b)) ? "Stay" : "Enter";
					Vector3 rel = (ra ? ra.velocity : Vector3.zero) - (rbb ? rbb.velocity : Vector3.zero);
					if (!trigger)
					{
						if (ra && !rbb) PushOut(ra, a, b);
						else if (rbb && !ra) PushOut(rbb, b, a);
					}
					Send(a, b, trigger, phase, rel);
				}
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
				if (!pair.Item1.destroyed && !pair.Item2.destroyed) Send(pair.Item1, pair.Item2, pair.Item1.isTrigger || pair.Item2.isTrigger, "Exit", Vector3.zero);
			touching = now;
		}

		// A jointed body's forces act on the body it is connected to, at its own position, unless
		// holding it to that body's motion takes more than breakForce: then the joint breaks.
		static void Hold(Joint j, Rigidbody rb, Rigidbody to)
		{
			Vector3 Weight(Rigidbody r) => r.useGravity ? gravity * r.mass : Vector3.zero;
			Vector3 pull = rb.force + Weight(rb) - (to.isKinematic ? Vector3.zero : (to.force + Weight(to)) * (rb.mass / to.mass));
			if (pull.magnitude > j.breakForce)
			{
				j.gameObject.SendMessage("OnJointBreak", j.breakForce);
				Host.DestroyNow(j);
				return;
			}
			to.AddForceAtPosition(rb.force, rb.position);
			to.AddTorque(rb.torque);
			rb.force = rb.torque = Vector3.zero;
		}

		static void Send(Collider a, Collider b, bool trigger, string phase, Vector3 rel)
		{
			string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
			Message(a, trigger ? b : Hit(a, b, rel), name);
			Message(b, trigger ? a : Hit(b, a, -rel), name);
		}

		static object Hit(Collider self, Collider other, Vector3 rel) =>
			new Collision { collider = other, relativeVelocity = rel, contacts = new[] { new ContactPoint { thisCollider = self } } };

		// To the collider's own object, and to its rigidbody's object where that is another.
		static void Message(Collider to, object arg, string name)
		{
			to.gameObject.SendMessage(name, arg);
			Rigidbody r = to.attachedRigidbody;
			if (r != null && r.gameObject != to.gameObject) r.gameObject.SendMessage(name, arg);
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sa && b is SphereCollider sb)
				return (sa.bounds.center - sb.bounds.center).magnitude <= sa.WorldRadius + sb.WorldRadius;
			if (a is SphereCollider s1) return Distance(b.bounds, s1.bounds.center) <= s1.WorldRadius;
			if (b is SphereCollider s2) return Distance(a.bounds, s2.bounds.center) <= s2.WorldRadius;
			return a.bounds.Intersects(b.bounds);
		}

		static float Distance(Bounds box, Vector3 p) =>
			(Vector3.Max(box.min, Vector3.Min(box.max, p)) - p).magnitude;

		// Moves the body out along the axis of least overlap and takes away its speed along it.
		static void PushOut(Rigidbody rb, Collider mine, Collider solid)
		{
			Bounds m = mine.bounds, s = solid.bounds;
			float best = float.MaxValue; int axis = 0; float sign = 1;
			for (int i = 0; i < 3; i++)
			{
				float up = s.max[i] - m.min[i], down = m.max[i] - s.min[i];
				if (up < best) { best = up; axis = i; sign = 1; }
				if (down < best) { best = down; axis = i; sign = -1; }
			}
			Vector3 move = Vector3.zero; move[axis] = best * sign;
			rb.transform.position += move;
			Vector3 v = rb.velocity;
			if (v[axis] * sign < 0) { v[axis] = 0; rb.velocity = v; }
		}

		// As in Unity, a ray does not hit a collider that it starts inside.
		internal static bool Slab(Bounds b, Ray ray, out float d)
		{
			float tmin = 0, tmax = float.MaxValue;
			d = 0;
			if (b.Contains(ray.origin)) return false;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], dir = ray.direction[i];
				if (Math.Abs(dir) < 1e-8f) { if (o < b.min[i] || o > b.max[i]) return false; continue; }
				float t1 = (b.min[i] - o) / dir, t2 = (b.max[i] - o) / dir;
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return false;
			}
			d = tmin;
			return true;
		}

		/// <summary>
		/// The normal is always the reversed ray direction here, where Unity reports the surface
		/// normal at the hit point. Hits also come back sorted nearest first, while Unity's
		/// RaycastAll returns them in no set order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)
				.Select(c => c.Hit(ray, out float d) && d <= distance ? new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction } : (RaycastHit?)null)
				.Where(h => h != null).Select(h => h.Value).OrderBy(h => h.distance).ToArray();
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			RaycastAll(new Ray(origin, direction), distance, layerMask);

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(new Ray(origin, direction), out _, distance, layerMask);
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(ray, out _, distance, layerMask);

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) =>
			Raycast(start, end - start, (end - start).magnitude, layerMask);
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = DefaultRaycastLayers) =>
			Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);

		/// <summary>
		/// Every collider, a sphere included, is tested here by the distance from its bounding box
		/// to the position; Unity tests the collider's actual shape.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0) =>
			All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(c.bounds, position) <= radius).ToArray();
	}
}
