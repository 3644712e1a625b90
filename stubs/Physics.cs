// Engine stand-in: plain physics for the game's scripts. Box colliders (rotation ignored),
// raycasts, trigger enter/stay, rigidbody velocity with force and drag, and OnMouseOver through
// the first camera. No gravity and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal abstract (Vector3 min, Vector3 max) Bounds();
	}

	public class BoxCollider : Collider
	{
		/// <summary>Host settings: the box's centre and size in the object's own units.</summary>
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>
		/// Rotation is ignored: the box stays aligned with the world axes, unlike Unity, where a
		/// box collider turns with its transform.
		/// </summary>
		internal override (Vector3 min, Vector3 max) Bounds()
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 half = Vector3.Scale(size, s) / 2;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			return (c - half, c + half);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		/// <summary>Host settings.</summary>
		public float mass { get; set; } = 1;
		public float drag { get; set; }

		public void AddForce(Vector3 force) { velocity = velocity + force / mass * Time.fixedDeltaTime; }

		/// <summary>
		/// No gravity is applied in this stub, unlike Unity, where a rigidbody falls by default.
		/// </summary>
		internal void Move()
		{
			transform.position = transform.position + velocity * Time.fixedDeltaTime;
			velocity = velocity * Math.Max(0, 1 - drag * Time.fixedDeltaTime);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider == null ? null : collider.transform;
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		static IEnumerable<Collider> Colliders() =>
			Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
			Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			float best = maxDistance;
			foreach (var c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				var (min, max) = c.Bounds();
				if (Enter(origin, dir, min, max, out float t, out Vector3 normal) && t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c, point = origin + dir * t, normal = normal, distance = t };
				}
			}
			return hitInfo.collider != null;
		}

		// Where a ray enters a box from outside (slab test); a ray starting inside does not hit it.
		static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, out Vector3 normal)
		{
			t = 0;
			normal = Vector3.zero;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				float sign = -1;
				if (t1 > t2) { (t1, t2) = (t2, t1); sign = 1; }
				if (t1 > near)
				{
					near = t1;
					normal = new Vector3(i == 0 ? sign : 0, i == 1 ? sign : 0, i == 2 ? sign : 0);
				}
				far = Math.Min(far, t2);
			}
			if (near < 0 || near > far) return false;
			t = near;
			return true;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		// The physics part of a frame: rigidbodies move, then overlapping trigger pairs get
		// OnTriggerEnter on their first step together and OnTriggerStay on every step.
		internal static void Step()
		{
			foreach (var body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) body.Move();
			var all = Colliders().ToList();
			var boxes = all.Select(c => c.Bounds()).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// No rigidbody is required here; in Unity, trigger messages are sent only when
					// one of the two colliders has a rigidbody.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || ignored.Contains((a, b))) continue;
					var (amin, amax) = boxes[i];
					var (bmin, bmax) = boxes[j];
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add((a, b));
				}
			foreach (var (a, b) in now)
			{
				bool first = !touching.Contains((a, b));
				foreach (var (self, other) in new[] { (a, b), (b, a) })
					foreach (var s in self.gameObject.components.OfType<MonoBehaviour>().ToList())
					{
						if (first) Engine.Call(s, "OnTriggerEnter", other);
						Engine.Call(s, "OnTriggerStay", other);
					}
			}
			touching = now;
		}

		// The collider under the mouse, seen through the first enabled camera, gets OnMouseOver.
		internal static void MouseOver()
		{
			var cam = Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
			if (cam == null) return;
			var (origin, dir) = cam.MouseRay();
			if (Raycast(origin, dir, out var hit))
				foreach (var s in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
					Engine.Call(s, "OnMouseOver");
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		/// <summary>
		/// The field of view is fixed at 60 degrees, unlike Unity, where Camera.fieldOfView can be
		/// set (its default is 60).
		/// </summary>
		const float FieldOfView = 60;

		float Aspect => (float)Screen.width / Screen.height;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = orthographic ? orthographicSize : p.z * Mathf.Sin(FieldOfView / 2 * Mathf.Deg2Rad) / Mathf.Cos(FieldOfView / 2 * Mathf.Deg2Rad);
			return new Vector3(p.x / (2 * halfH * Aspect) + 0.5f, p.y / (2 * halfH) + 0.5f, p.z);
		}

		// The ray through Input.mousePosition.
		internal (Vector3 origin, Vector3 direction) MouseRay()
		{
			float vx = Input.mousePosition.x / Screen.width - 0.5f, vy = Input.mousePosition.y / Screen.height - 0.5f;
			if (orthographic)
				return (transform.position + transform.right * (vx * 2 * orthographicSize * Aspect) + transform.up * (vy * 2 * orthographicSize), transform.forward);
			float tan = Mathf.Sin(FieldOfView / 2 * Mathf.Deg2Rad) / Mathf.Cos(FieldOfView / 2 * Mathf.Deg2Rad);
			return (transform.position, transform.forward + transform.right * (vx * 2 * tan * Aspect) + transform.up * (vy * 2 * tan));
		}
	}
}
