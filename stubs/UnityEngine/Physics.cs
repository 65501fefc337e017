// Stand-in for the Unity engine: boxes, rays and trigger events; no falling, forces or collision response.
namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
	}

	// A box centred on its object, not rotated.
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(BoxCollider other) {
			for (int k = 0; k < 3; k++)
				if (MathF.Abs(transform.position[k] - other.transform.position[k]) >= (size[k] + other.size[k]) / 2) return false;
			return true;
		}
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
		public bool isKinematic;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// The nearest box of an active object within maxDistance; a box that holds the ray's start is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default;
			var d = direction * (1 / direction.magnitude);
			foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
				var box = o.GetComponent<BoxCollider>();
				if (box == null) continue;
				float near = 0, far = maxDistance, inside = 0;
				for (int k = 0; k < 3; k++) {
					float lo = o.transform.position[k] - box.size[k] / 2 - origin[k], hi = lo + box.size[k];
					if (lo < 0 && hi > 0) inside++;
					if (d[k] == 0) {
						if (lo > 0 || hi < 0) far = -1;
						continue;
					}
					near = MathF.Max(near, MathF.Min(lo / d[k], hi / d[k]));
					far = MathF.Min(far, MathF.Max(lo / d[k], hi / d[k]));
				}
				if (inside < 3 && near <= far) {
					hitInfo.collider = box;
					maxDistance = near;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
