// Stand-in for the Unity engine (not Unity itself): plain physics (boxes, gravity, forces,
// OnCollisionEnter), orthographic cameras, raycasts and the layer table.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		internal abstract (Vector3 min, Vector3 max) Box();
	}

	/// <summary>A box of size × scale about its position; rotations are left out.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override (Vector3 min, Vector3 max) Box()
		{
			// The box is centred on the transform's position; Unity also shifts it by
			// BoxCollider.center, which this stub does not have.
			Vector3 s = Vector3.Scale(size, transform.lossyScale), half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f, p = transform.position;
			return (p - half, p + half);
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints { FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				// Velocity changes at once, using Time.deltaTime. Unity instead applies the force
				// at the next physics step and scales it by the fixed timestep.
				case ForceMode.Force: velocity += force * (Time.deltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string layerName) => Engine.layers.IndexOf(layerName);
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers);
		/// <summary>The nearest enabled collider of an active object on a layer of the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (Collider c in Engine.Live<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				var (min, max) = c.Box();
				if (Hit(ray, min, max, out float t) && t <= best)
				{
					best = t;
					hit = new RaycastHit { collider = c };
				}
			}
			return hit.collider != null;
		}

		static bool Hit(Ray ray, Vector3 min, Vector3 max, out float t)
		{
			// Near starts at 0, so a ray whose origin is inside a box hits it at distance 0.
			// Unity's raycasts do not detect a collider that contains the ray's origin.
			float near = 0, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; }
					continue;
				}
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			t = near;
			return near <= far;
		}

		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		internal static void Reset() => contacts.Clear();

		/// <summary>Moves every rigidbody, then sends OnCollisionEnter to both sides of each new contact.</summary>
		internal static void Step(float dt)
		{
			var bodies = Engine.Live<Rigidbody>();
			foreach (Rigidbody r in bodies)
			{
				if (r.useGravity) r.velocity += gravity * dt;
				r.velocity *= Math.Max(0, 1 - r.drag * dt);
				if ((r.constraints & RigidbodyConstraints.FreezePositionX) != 0) r.velocity.x = 0;
				if ((r.constraints & RigidbodyConstraints.FreezePositionY) != 0) r.velocity.y = 0;
				if ((r.constraints & RigidbodyConstraints.FreezePositionZ) != 0) r.velocity.z = 0;
				r.transform.position += r.velocity * dt;
			}
			var colliders = Engine.Live<Collider>().FindAll(c => c.enabled);
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			foreach (Rigidbody r in bodies)
			{
				Collider own = r.collider;
				if (own == null || !own.enabled) continue;
				var (amin, amax) = own.Box();
				foreach (Collider other in colliders)
				{
					if (other.gameObject == r.gameObject || Below(other.transform, r.transform)) continue;
					var (bmin, bmax) = other.Box();
					// Overlapping bodies are only reported here and are never pushed apart. Unity
					// also resolves the contact.
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					var pair = own.GetHashCode() < other.GetHashCode() ? (own, other) : (other, own);
					if (now.Add(pair) && !contacts.Contains(pair)) entered.Add(pair);
				}
			}
			contacts = now;
			foreach (var (a, b) in entered)
			{
				if (!a || !b) continue;
				Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
				if (b) Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
			}
		}

		static bool Below(Transform t, Transform ancestor)
		{
			for (t = t.parent; t != null; t = t.parent) if (t == ancestor) return true;
			return false;
		}
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5, depth;
		public int cullingMask = -1;

		public static Camera[] allCameras
		{
			get
			{
				var all = Engine.Live<Camera>().FindAll(c => c.enabled);
				all.Sort((a, b) => b.depth.CompareTo(a.depth));
				return all.ToArray();
			}
		}

		float Aspect => (float)Screen.width / Screen.height;
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * Aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z), new Vector3(0, 0, 1));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / (2 * orthographicSize * Aspect) + 0.5f) * Screen.width,
				((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 960 by 640, whereas Unity reports the real screen size.
		/// </summary>
		public static int width = 960, height = 640;
	}
}
