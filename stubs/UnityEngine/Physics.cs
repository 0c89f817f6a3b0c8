// Plain stand-in of Unity's physics and cameras: no simulation. Colliders hold their shapes, so
// Physics.Raycast / SphereCastAll test enabled colliders' world bounds; the host sends the trigger
// and collision messages. CharacterController.Move and NavMeshAgent move their transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Material material;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds
		{
			get
			{
				var lb = LocalBounds;
				return Bounds.Around(Enumerable.Range(0, 8).Select(i => transform.TransformPoint(lb.center + Vector3.Scale(lb.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)))).ToArray());
			}
		}
		public Vector3 ClosestPoint(Vector3 p) { return bounds.ClosestPoint(p); }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// The sphere is held as its bounding cube, so bounds, ClosestPoint and the raycasts here
		/// treat it as a box; Unity tests the true sphere.
		/// </summary>
		internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2); } }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		internal override Bounds LocalBounds { get { var s = Vector3.one * radius * 2; s[direction] = Math.Max(height, radius * 2); return new Bounds(center, s); } }
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
		internal override Bounds LocalBounds { get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one); } }
	}
	public class CharacterController : Collider
	{
		public Vector3 center, velocity;
		public float radius = 0.5f, height = 2, slopeLimit = 45, stepOffset = 0.3f;
		public bool isGrounded;
		internal override Bounds LocalBounds { get { return new Bounds(center, new Vector3(radius * 2, height, radius * 2)); } }
		/// <summary>
		/// Moves the transform by the whole motion with no collision test, returns nothing and
		/// leaves isGrounded as set; Unity's Move slides along colliders, updates isGrounded and
		/// returns CollisionFlags.
		/// </summary>
		public void Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds
		{
			get
			{
				var lb = LocalBounds;
				var b = new Bounds(transform.TransformPoint(lb.min), Vector3.zero);
				b.Encapsulate(transform.TransformPoint(lb.max));
				return b;
			}
		}
	}
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		internal override Bounds LocalBounds { get { return Bounds.Around(points.Select(p => (Vector3)p).ToArray()); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic;
		public float mass = 1, drag, angularDrag = 0.05f;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	// What the host sends with OnCollisionEnter.
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Collision() { }
		// host-side: a collision with that collider at that point.
		public Collision(Collider other, Vector3 point) { collider = other; contacts = new[] { new ContactPoint { point = point, otherCollider = other } }; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public CharacterController controller;
		public Vector3 point, normal, moveDirection;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = ~0;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static IEnumerable<Collider> Colliders(int mask)
		{
			return Host.SceneObjects().Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
		}
		static IEnumerable<RaycastHit> Cast(Ray ray, float radius, float max, int mask)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Colliders(mask))
			{
				var b = c.bounds;
				if (radius == 0 && b.Contains(ray.origin)) continue;   // a ray starting inside a collider does not hit it
				b.Expand(radius * 2);
				float d;
				if (b.IntersectRay(ray, out d) && d <= max)
				{
					var p = ray.GetPoint(d);
					hits.Add(new RaycastHit { collider = c, distance = d, point = p, normal = Normal(b, p, ray) });
				}
			}
			return hits.OrderBy(h => h.distance);
		}
		static Vector3 Normal(Bounds b, Vector3 p, Ray ray)
		{
			for (int i = 0; i < 3; i++)
			{
				var n = Vector3.zero;
				if (Math.Abs(p[i] - b.min[i]) < 1e-4f) { n[i] = -1; return n; }
				if (Math.Abs(p[i] - b.max[i]) < 1e-4f) { n[i] = 1; return n; }
			}
			return -ray.direction;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			var h = Cast(ray, 0, maxDistance, layerMask).ToList();
			hit = h.FirstOrDefault();
			return h.Count > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(new Ray(origin, direction), out hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance); }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) { return SphereCastAll(origin, radius, direction, maxDistance, DefaultRaycastLayers); }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) { return Cast(new Ray(origin, direction), radius, maxDistance, layerMask).ToArray(); }
		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		/// <summary>
		/// The body is empty, so calling this changes nothing here; in Unity it makes the physics
		/// system skip collisions between the two colliders.
		/// </summary>
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120, acceleration = 8, stoppingDistance, radius = 0.5f, height = 2;
		public bool isStopped, updateRotation = true;
		public Vector3 destination;
		bool hasPath;
		/// <summary>
		/// Always reports success and only stores the target, and Update then walks straight toward
		/// it at speed with no path finding, acceleration or turning; Unity's agent plans a path
		/// over the NavMesh.
		/// </summary>
		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
		public Vector3 velocity;
		void Update()
		{
			if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
			var pos = transform.position;
			var next = Vector3.MoveTowards(pos, destination, speed * Time.deltaTime);
			if (Vector3.Distance(next, destination) <= stoppingDistance && stoppingDistance > 0) next = pos;
			velocity = (next - pos) / Time.deltaTime;
			transform.position = next;
		}
	}


	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth, orthographicSize = 5;
		public bool orthographic;
		public Color backgroundColor;
		public int cullingMask = -1;
		public static Camera main { get { return Host.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			float t = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			// Always builds a perspective ray from the camera position, even when orthographic is
			// set; for an orthographic camera Unity gives parallel rays that start across the view
			// plane.
			var d = new Vector3((2 * p.x / Screen.width - 1) * t * aspect, (2 * p.y / Screen.height - 1) * t, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public static class Screen
	{
		// host-side: the screen size in pixels.
		public static int width = 1280, height = 720;
	}
}
