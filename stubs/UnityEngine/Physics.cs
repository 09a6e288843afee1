// Stand-in for Unity 4's physics as src/ calls it (Rigidbody, Box and Sphere colliders as world
// boxes, triggers, collisions, Physics.Linecast), written from its callers. Not Unity's code: a
// plain integrator that pushes rigidbodies out of solid colliders and sends the messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		internal Vector3 acceleration;
		bool sleeping;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: acceleration += force / mass; break;
				case ForceMode.Acceleration: acceleration += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		public void Sleep()
		{
			sleeping = true;
			velocity = angularVelocity = Vector3.zero;
		}


		internal void Integrate(float dt)
		{
			if (isKinematic)
				return;
			if (sleeping && acceleration == Vector3.zero)
				return;
			velocity += (acceleration + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			velocity *= Mathf.Clamp01(1 - drag * dt);
			acceleration = Vector3.zero;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			// Any frozen rotation axis zeroes all angular velocity, where Unity freezes only the
			// named axes.
			if ((constraints & RigidbodyConstraints.FreezeRotation) != 0) angularVelocity = Vector3.zero;
			transform.position += velocity * dt;
			if (angularVelocity != Vector3.zero)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity.normalized) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		public Rigidbody attachedRigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public virtual Vector3 extents { get { return Vector3.zero; } }
		public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), extents * 2); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Extents follow scale but not rotation, so a turned box stays axis-aligned, unlike
		/// Unity's box collider, which turns with its transform.
		/// </summary>
		public override Vector3 extents { get { var s = transform.lossyScale; return new Vector3(Mathf.Abs(s.x * size.x), Mathf.Abs(s.y * size.y), Mathf.Abs(s.z * size.z)) / 2; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// A sphere is treated as the cube around it for overlap, push-out and linecast, while
		/// Unity tests the round shape.
		/// </summary>
		public override Vector3 extents { get { var s = transform.lossyScale; float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); return new Vector3(r, r, r); } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Rigidbody rigidbody;
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = -5;
		const float touching = 0.01f;
		static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (var go in Host.objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is Collider col && col.enabled && !col.destroyed)
							list.Add(col);
			return list;
		}

		// One fixed step: integrate, push rigidbodies out of solid colliders, then send the
		// trigger and collision messages for what began, goes on and ended.
		internal static void Step(float dt)
		{
			var bodies = new List<Rigidbody>();
			foreach (var go in Host.objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy && go.rigidbody != null)
					bodies.Add(go.rigidbody);
			var before = bodies.ToDictionary(b => b, b => b.velocity);
			foreach (var b in bodies)
				b.Integrate(dt);
			var colliders = Colliders();
			var nowTriggers = new HashSet<(Collider, Collider)>();
			var nowContacts = new Dictionary<(Collider, Collider), Collision[]>();
			foreach (var a in colliders)
			{
				var body = a.attachedRigidbody;
				if (body == null)
					continue;
				foreach (var o in colliders)
				{
					if (o.gameObject == a.gameObject || (o.attachedRigidbody != null && contacts.Contains((o, a)) && nowContacts.ContainsKey((o, a))))
						continue;
					var ab = a.bounds;
					var ob = o.bounds;
					if (a.isTrigger || o.isTrigger)
					{
						if (ab.Intersects(ob) && !nowTriggers.Contains((o, a)))
							nowTriggers.Add((a, o));
						continue;
					}
					var grown = new Bounds(ob.center, ob.size + Vector3.one * touching * 2);
					if (!ab.Intersects(grown))
						continue;
					// Kinematic bodies are pushed out too, whereas Unity never moves a kinematic
					// body because of a collision.
					var normal = PushOut(body, ab, ob);
					var other = o.attachedRigidbody;
					var v = before.TryGetValue(body, out var bv) ? bv : body.velocity;
					var ov = other != null && before.TryGetValue(other, out var obv) ? obv : Vector3.zero;
					var point = ob.ClosestPoint(ab.center);
					nowContacts[(a, o)] = new[]
					{
						new Collision { collider = o, rigidbody = other, relativeVelocity = v - ov, contacts = new[] { new ContactPoint { point = point, normal = normal } } },
						new Collision { collider = a, rigidbody = body, relativeVelocity = ov - v, contacts = new[] { new ContactPoint { point = point, normal = -normal } } },
					};
				}
			}
			foreach (var pair in nowTriggers)
				Send(pair, triggers.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in triggers.Where(p => !nowTriggers.Contains(p)).ToList())
				Send(pair, "OnTriggerExit");
			triggers = nowTriggers;
			foreach (var pair in nowContacts)
			{
				string message = contacts.Contains(pair.Key) ? "OnCollisionStay" : "OnCollisionEnter";
				pair.Key.Item1.gameObject.SendMessage(message, pair.Value[0], SendMessageOptions.DontRequireReceiver);
				pair.Key.Item2.gameObject.SendMessage(message, pair.Value[1], SendMessageOptions.DontRequireReceiver);
			}
			foreach (var pair in contacts.Where(p => !nowContacts.ContainsKey(p)).ToList())
			{
				if (pair.Item1.destroyed || pair.Item2.destroyed)
					continue;
				pair.Item1.gameObject.SendMessage("OnCollisionExit", new Collision { collider = pair.Item2, rigidbody = pair.Item2.attachedRigidbody, contacts = new ContactPoint[0] }, SendMessageOptions.DontRequireReceiver);
				pair.Item2.gameObject.SendMessage("OnCollisionExit", new Collision { collider = pair.Item1, rigidbody = pair.Item1.attachedRigidbody, contacts = new ContactPoint[0] }, SendMessageOptions.DontRequireReceiver);
			}
			contacts = new HashSet<(Collider, Collider)>(nowContacts.Keys);
		}

		static void Send((Collider, Collider) pair, string message)
		{
			if (pair.Item1.destroyed || pair.Item2.destroyed)
				return;
			pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
			pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
		}

		// Moves the body out of the box along the axis of least overlap and stops it on that axis.
		static Vector3 PushOut(Rigidbody body, Bounds a, Bounds o)
		{
			var d = a.center - o.center;
			var overlap = a.extents + o.extents - new Vector3(Mathf.Abs(d.x), Mathf.Abs(d.y), Mathf.Abs(d.z));
			int axis = overlap.x < overlap.y ? (overlap.x < overlap.z ? 0 : 2) : (overlap.y < overlap.z ? 1 : 2);
			float sign = d[axis] >= 0 ? 1 : -1;
			var normal = Vector3.zero;
			normal[axis] = sign;
			if (overlap[axis] > 0)
				body.transform.position += normal * overlap[axis];
			var v = body.velocity;
			// Only the velocity into the other box is removed, with no bounce or friction, while
			// Unity applies the default physic material's friction.
			if (v[axis] * sign < 0)
			{
				v[axis] = 0;
				body.velocity = v;
			}
			return normal;
		}

		public static bool Linecast(Vector3 start, Vector3 end) { return Linecast(start, end, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return Linecast(start, end, out _, layerMask); }

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			float best = float.MaxValue;
			var dir = end - start;
			foreach (var c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				var b = c.bounds;
				// A collider that contains start is hit at distance 0, while Unity's linecasts and
				// raycasts do not report colliders they start inside.
				float t0 = 0, t1 = 1;
				bool hit = true;
				for (int i = 0; i < 3 && hit; i++)
				{
					if (Mathf.Abs(dir[i]) < 1e-6f)
					{
						hit = start[i] >= b.min[i] && start[i] <= b.max[i];
						continue;
					}
					float ta = (b.min[i] - start[i]) / dir[i], tb = (b.max[i] - start[i]) / dir[i];
					t0 = Mathf.Max(t0, Mathf.Min(ta, tb));
					t1 = Mathf.Min(t1, Mathf.Max(ta, tb));
					hit = t0 <= t1;
				}
				if (hit && t0 < best)
				{
					best = t0;
					hitInfo = new RaycastHit { collider = c, point = start + dir * t0, distance = dir.magnitude * t0 };
				}
			}
			return best < float.MaxValue;
		}
	}
}
