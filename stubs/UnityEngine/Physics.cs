// Stand-in for Unity's physics (UnityEngine), plain: axis-aligned box colliders, bodies that move
// by their velocity, trigger and collision messages on new overlaps, raycasts and sphere overlaps.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		static int count;
		[System.NonSerialized] internal int id = ++count;
		public bool enabled = true;
		public bool isTrigger;

		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

		internal bool Live { get { return enabled && !destroyed && gameObject.scene != null && gameObject.activeInHierarchy; } }

		/// <summary>The Rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body) return body;
				}
				return null;
			}
		}
	}

	/// <summary>
	/// An axis-aligned box at its object's world position, scaled but never rotated.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) / 2;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			min = c - half;
			max = c + half;
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			// Mass plays no part here: Force adds the force times deltaTime and Impulse adds the
			// force itself to the velocity, whereas Unity divides both by the body's mass.
			velocity = velocity + force * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
		}

		/// <summary>A force in the body's own axes.</summary>
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics
	{
		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.scene == null || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is Collider col && col.Live) list.Add(col);
			}
			return list;
		}

		/// <summary>
		/// Moves the bodies, then sends OnTriggerEnter or OnCollisionEnter for each new overlap of
		/// two colliders of which one has a Rigidbody, and OnTriggerStay while a trigger overlap
		/// lasts.
		/// </summary>
		internal static void Step(HashSet<long> contacts)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody body = go.scene != null && go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				// Bodies only drift by their velocity: useGravity is never applied and overlapping
				// solid boxes are not pushed apart, unlike Unity, which adds gravity to bodies
				// that use it and resolves collisions between non-trigger colliders.
				if (body && !body.isKinematic) go.transform.position = go.transform.position + body.velocity * Time.deltaTime;
			}
			List<Collider> list = Colliders();
			List<Rigidbody> bodies = list.ConvertAll(c => c.attachedRigidbody);
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> enter = new List<KeyValuePair<Collider, Collider>>(), stay = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < list.Count; i++)
			{
				Vector3 minA, maxA;
				list[i].Bounds(out minA, out maxA);
				for (int j = i + 1; j < list.Count; j++)
				{
					if (!bodies[i] && !bodies[j]) continue;
					if (bodies[i] && bodies[i] == bodies[j]) continue;
					Vector3 minB, maxB;
					list[j].Bounds(out minB, out maxB);
					if (maxA.x < minB.x || maxB.x < minA.x || maxA.y < minB.y || maxB.y < minA.y || maxA.z < minB.z || maxB.z < minA.z) continue;
					long key = ((long)System.Math.Min(list[i].id, list[j].id) << 32) | (uint)System.Math.Max(list[i].id, list[j].id);
					now.Add(key);
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(list[i], list[j]);
					if (!contacts.Contains(key)) enter.Add(pair);
					else if (list[i].isTrigger || list[j].isTrigger) stay.Add(pair);
				}
			}
			contacts.Clear();
			contacts.UnionWith(now);
			// Only enter messages and OnTriggerStay are sent here; Unity also sends
			// OnCollisionStay while solid colliders touch, and the Exit messages when an overlap
			// ends.
			foreach (KeyValuePair<Collider, Collider> pair in enter)
			{
				if (pair.Key.isTrigger || pair.Value.isTrigger)
				{
					Tell(pair.Key, "OnTriggerEnter", pair.Value);
					Tell(pair.Value, "OnTriggerEnter", pair.Key);
				}
				else
				{
					Tell(pair.Key, "OnCollisionEnter", new Collision { collider = pair.Value });
					Tell(pair.Value, "OnCollisionEnter", new Collision { collider = pair.Key });
				}
			}
			foreach (KeyValuePair<Collider, Collider> pair in stay)
			{
				Tell(pair.Key, "OnTriggerStay", pair.Value);
				Tell(pair.Value, "OnTriggerStay", pair.Key);
			}
		}

		/// <summary>The message goes to the collider's object and to its body's, when that is another.</summary>
		static void Tell(Collider to, string message, object other)
		{
			if (!to.Live) return;
			Rigidbody body = to.attachedRigidbody;
			Engine.Send(to.gameObject, message, other, true, SendMessageOptions.DontRequireReceiver);
			if (body && body.gameObject != to.gameObject) Engine.Send(body.gameObject, message, other, true, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// The nearest box along the ray within maxDistance; a box that holds the origin is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				c.Bounds(out min, out max);
				if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y && origin.z >= min.z && origin.z <= max.z) continue;
				float near = 0, far = best;
				if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far) || !Slab(origin.z, d.z, min.z, max.z, ref near, ref far)) continue;
				best = near;
				hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Mathf.Abs(d) < 1e-8f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Mathf.Max(near, Mathf.Min(t1, t2));
			far = Mathf.Min(far, Mathf.Max(t1, t2));
			return near <= far;
		}

		/// <summary>The boxes within radius of the position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				c.Bounds(out min, out max);
				Vector3 closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				if (Vector3.Distance(closest, position) <= radius) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
