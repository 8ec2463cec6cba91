// Stand-in for Unity's 3D raycasting (Collider, BoxCollider, Ray, RaycastHit, Physics.Raycast): rays hit
// the world bounds of box colliders; nothing moves.
using System.Linq;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		internal virtual Bounds LocalBounds => new Bounds(Vector3.zero, Vector3.zero);
		public Bounds bounds {
			get {
				Bounds local = LocalBounds;
				var world = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(local.center + Vector3.Scale(local.extents,
						new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return world;
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBounds => new Bounds(center, size);
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default(RaycastHit);
			float best = float.PositiveInfinity;
			foreach (Collider c in EngineHost.SceneObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled)) {
				Bounds b = c.bounds;
				// A ray that starts inside a box gets distance 0 and counts as a hit. Unity's
				// Physics.Raycast does not detect colliders that the ray starts inside.
				float? d = Physics2D.RayBox(ray.origin, ray.direction, b.min, b.max, 3);
				if (d.HasValue && d.Value <= maxDistance && d.Value < best) {
					best = d.Value;
					hitInfo = new RaycastHit { collider = c, distance = d.Value, point = ray.GetPoint(d.Value) };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
