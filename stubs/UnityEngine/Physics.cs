// Stand-in for the game engine (UnityEngine), written for this project: a plain physics step with
// rigid bodies and axis-aligned box colliders (no rotation of boxes, no friction, no bounce).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		internal Vector3 force;

		public Quaternion rotation {
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		// Applied as a force over the next physics step.
		public void AddForce(Vector3 force) {
			this.force += force;
		}

		public void MoveRotation(Quaternion rot) {
			rotation = rot;
		}
	}

	/// <summary>
	/// A box of the given size about its object, kept aligned with the world's axes.
	/// </summary>
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 min => transform.position - size / 2;
		internal Vector3 max => transform.position + size / 2;

		// The Rigidbody of the object or of the nearest parent that has one.
		internal Rigidbody body {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (t.rigidbody != null) return t.rigidbody;
				}
				return null;
			}
		}
	}

	public class Collision {
	}

	public struct RaycastHit {
		public float distance;
	}

	public static class Physics {
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders() => Engine.objects.SelectMany(o => o.components.OfType<Collider>()).ToArray();

		// The nearest collider along the ray, leaving out one that holds the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			direction = direction / direction.magnitude;
			hitInfo = new RaycastHit { distance = maxDistance };
			bool found = false;
			foreach (Collider c in Colliders()) {
				float near = 0, far = float.PositiveInfinity;
				bool inside = true;
				for (int i = 0; i < 3; i++) {
					float o = Axis(origin, i), d = Axis(direction, i), lo = Axis(c.min, i), hi = Axis(c.max, i);
					inside &= o > lo && o < hi;
					if (d == 0) {
						if (o < lo || o > hi) far = -1;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (inside || near > far || near > hitInfo.distance) continue;
				hitInfo.distance = near;
				found = true;
			}
			return found;
		}

		static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

		/// <summary>
		/// Moves the bodies, keeps them out of colliders that have no body, and tells both sides of
		/// each pair that starts to touch.
		/// </summary>
		internal static void Step() {
			float dt = Time.deltaTime;
			foreach (Rigidbody rb in Engine.objects.SelectMany(o => o.components.OfType<Rigidbody>()).ToArray()) {
				rb.velocity += (rb.force / rb.mass + (rb.useGravity ? gravity : new Vector3())) * dt;
				rb.force = new Vector3();
				rb.transform.position += rb.velocity * dt;
			}
			Collider[] colliders = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ba = a.body, bb = b.body;
					if (ba == bb) continue;
					if (!a.isTrigger && !b.isTrigger && (ba == null || bb == null)) {
						if (ba == null) PushOut(b, bb, a);
						else PushOut(a, ba, b);
					}
					if (Overlap(a, b).Any(o => o < -1e-4f)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					} else {
						a.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			touching = now;
		}

		static float[] Overlap(Collider a, Collider b) {
			return Enumerable.Range(0, 3).Select(i => Math.Min(Axis(a.max, i), Axis(b.max, i)) - Math.Max(Axis(a.min, i), Axis(b.min, i))).ToArray();
		}

		// Puts the body back on the nearest face of the still collider and drops its speed into it.
		static void PushOut(Collider moving, Rigidbody rb, Collider still) {
			float[] overlap = Overlap(moving, still);
			if (overlap.Any(o => o <= 0)) return;
			int axis = Array.IndexOf(overlap, overlap.Min());
			float side = Axis(moving.transform.position, axis) < Axis(still.transform.position, axis) ? -1 : 1;
			Vector3 shift = new Vector3(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0) * side;
			rb.transform.position += shift * overlap[axis];
			if (Axis(rb.velocity, axis) * side < 0) rb.velocity -= shift * (Axis(rb.velocity, axis) * side);
		}
	}
}
