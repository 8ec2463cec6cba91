// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D and its shapes, Physics2D): bodies move
// each fixed step with gravity, drag and forces; colliders are boxes and circles taken as their
// world bounds; trigger and collision enter/stay/exit messages go out where enabled colliders
// overlap; raycasts hit collider bounds. There is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public sealed class Rigidbody2D : Component {
		Vector2 force;
		Vector2? moveTarget;

		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float gravityScale { get; set; } = 1;
		public float mass { get; set; } = 1;
		public float drag { get; set; }
		public bool isKinematic { get; set; }
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public float rotation { get { return transform.eulerAngles.z; } set { transform.rotation = Quaternion.Euler(0, 0, value); } }

		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode) {
			if (mode == ForceMode2D.Impulse) velocity += f / mass;
			else force += f;
		}
		public void MovePosition(Vector2 p) { moveTarget = p; }
		/// <summary>
		/// Bodies never sleep in this stub, so there is nothing to wake.
		/// </summary>
		public void WakeUp() { }

		internal void Step(float dt) {
			if (moveTarget.HasValue) {
				position = moveTarget.Value;
				moveTarget = null;
			} else if (!isKinematic) {
				velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
				velocity *= 1f / (1f + dt * drag);
			}
			force = Vector2.zero;
			if (!moveTarget.HasValue) position += velocity * dt;
			if (angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt, Space.World);
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }

		public Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}

		/// <summary>Half the shape's size in its own space, before the transform's scale.</summary>
		internal virtual Vector2 LocalExtents => Vector2.zero;

		/// <summary>A shape scaled or sized to nothing is not made, as Box2D makes none: it touches and is hit by nothing.</summary>
		internal bool HasShape {
			get { Vector3 s = transform.lossyScale; Vector2 e = LocalExtents; return e.x * s.x != 0 && e.y * s.y != 0; }
		}

		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector2 e = LocalExtents;
				Vector3 half = new Vector3(Math.Abs(e.x * s.x), Math.Abs(e.y * s.y), 0);
				Vector3 right = transform.rotation * Vector3.right, up = transform.rotation * Vector3.up;
				// The axis-aligned box around the rotated shape.
				Vector3 ext = new Vector3(Math.Abs(right.x) * half.x + Math.Abs(up.x) * half.y, Math.Abs(right.y) * half.x + Math.Abs(up.y) * half.y, 0);
				return new Bounds(transform.TransformPoint(offset), ext * 2);
			}
		}

		public bool OverlapPoint(Vector2 point) => enabled && gameObject.activeInHierarchy && bounds.Contains(new Vector3(point.x, point.y, bounds.center.z));
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = Vector2.one;
		internal override Vector2 LocalExtents => size * 0.5f;
	}

	public class CircleCollider2D : Collider2D {
		public float radius { get; set; } = 0.5f;
		/// <summary>
		/// Each scale axis is applied to the radius separately. Unity scales a CircleCollider2D's
		/// radius by the larger of the absolute x and y scales, so the circle stays round.
		/// </summary>
		internal override Vector2 LocalExtents => new Vector2(radius, radius);
	}

	public struct ContactPoint2D {
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
	}

	public class Collision2D {
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public Rigidbody2D rigidbody => collider.attachedRigidbody;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Vector2 relativeVelocity { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	public struct RaycastHit2D {
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null;
		public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D {
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

		public static void IgnoreCollision(Collider2D a, Collider2D b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore) {
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}

		internal static IEnumerable<Collider2D> Colliders() =>
			EngineHost.SceneObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed && c.HasShape).ToList();

		internal static void Forget(Component c) {
			if (c is Collider2D col) foreach (var key in contacts.Keys.Where(k => k.Item1 == col || k.Item2 == col).ToList()) contacts.Remove(key);
		}

		internal static void Reset() {
			ignored.Clear(); contacts.Clear(); gravity = new Vector2(0, -9.81f);
		}

		/// <summary>One fixed step: moves the bodies, then sends the contact messages.</summary>
		internal static void Simulate(float dt) {
			foreach (Rigidbody2D body in EngineHost.SceneObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
				if (!body.destroyed) body.Step(dt);

			List<Collider2D> all = Colliders().ToList();
			var now = new Dictionary<(Collider2D, Collider2D), bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null || ra == rb || ignored.Contains((a, b))) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool dynamic = ra != null && !ra.isKinematic || rb != null && !rb.isKinematic;
					if (!trigger && !dynamic) continue;
					if (!a.bounds.Intersects(b.bounds)) continue;
					var key = contacts.ContainsKey((b, a)) ? (b, a) : (a, b);
					now[key] = trigger;
				}
			var previous = new Dictionary<(Collider2D, Collider2D), bool>(contacts);
			contacts.Clear();
			foreach (var pair in now) contacts[pair.Key] = pair.Value;
			foreach (var pair in now) Send(pair.Key.Item1, pair.Key.Item2, pair.Value, previous.ContainsKey(pair.Key) ? "Stay" : "Enter");
			foreach (var pair in previous)
				if (!now.ContainsKey(pair.Key)) Send(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
		}

		static void Send(Collider2D a, Collider2D b, bool trigger, string phase) {
			if (trigger) {
				SendTo(a, "OnTrigger" + phase + "2D", b);
				SendTo(b, "OnTrigger" + phase + "2D", a);
			} else {
				SendTo(a, "OnCollision" + phase + "2D", MakeCollision(a, b));
				SendTo(b, "OnCollision" + phase + "2D", MakeCollision(b, a));
			}
		}

		static Collision2D MakeCollision(Collider2D self, Collider2D other) {
			Vector2 v = (other.attachedRigidbody?.velocity ?? Vector2.zero) - (self.attachedRigidbody?.velocity ?? Vector2.zero);
			// The only contact sits midway between the two bounds centers, and its normal points
			// from the other center toward this one. In Unity the contact lies at a point on the
			// surfaces.
			Vector2 point = (self.bounds.center + other.bounds.center) * 0.5f;
			Vector2 normal = ((Vector2)(self.bounds.center - other.bounds.center)).normalized;
			var contact = new ContactPoint2D { point = point, normal = normal, collider = other, otherCollider = self };
			return new Collision2D { collider = other, otherCollider = self, relativeVelocity = v, contacts = new[] { contact } };
		}

		static void SendTo(Collider2D receiver, string message, object arg) {
			if (receiver.destroyed || !receiver.gameObject.activeInHierarchy) return;
			EngineHost.SendMessageTo(receiver.gameObject, message, arg);
			Rigidbody2D body = receiver.attachedRigidbody;
			if (body != null && body.gameObject != receiver.gameObject) EngineHost.SendMessageTo(body.gameObject, message, arg);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
		/// <summary>The nearest collider on the ray; a zero direction tests the point alone.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D best = default(RaycastHit2D);
			float bestDistance = float.PositiveInfinity;
			Vector2 dir = direction.normalized;
			foreach (Collider2D c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float? d = dir == Vector2.zero
					? (c.OverlapPoint(origin) ? 0 : (float?)null)
					: RayBox(origin, dir, b.min, b.max);
				if (d.HasValue && d.Value <= distance && d.Value < bestDistance) {
					bestDistance = d.Value;
					Vector2 point = origin + dir * d.Value;
					// The normal is always the reverse of the ray direction, not the normal of the
					// face that was hit as in Unity.
					best = new RaycastHit2D { collider = c, distance = d.Value, point = point, normal = -dir };
				}
			}
			return best;
		}

		/// <summary>Distance along a ray to an axis-aligned box (0 when the ray starts inside), or null.</summary>
		internal static float? RayBox(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, int axes = 2) {
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < axes; i++) {
				if (Math.Abs(dir[i]) < 1e-9f) {
					if (origin[i] < min[i] || origin[i] > max[i]) return null;
					continue;
				}
				float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return null;
			}
			return near;
		}
	}

	public struct LayerMask {
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		static string[] userLayers = new string[0];

		public int value { get; set; }

		/// <summary>For the host and tests: the project's own layers, from layer 8 on.</summary>
		public static void SetUserLayers(params string[] names) { userLayers = names; }

		public static int NameToLayer(string layerName) {
			int i = Array.IndexOf(builtIn, layerName);
			if (i >= 0 && layerName != "") return i;
			i = Array.IndexOf(userLayers, layerName);
			return i >= 0 ? 8 + i : -1;
		}

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}
}
