// Stand-in for the Unity engine's physics, cameras and lights (UnityEngine). A collider is a sphere of
// a radius around its object; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	public enum RigidbodyConstraints { None, FreezeAll }

	/// <summary>Mass 1, no gravity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } }
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders() { return Host.Live().SelectMany(g => g.components.OfType<Collider>()).ToArray(); }

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit); }

		/// <summary>The nearest collider hit, leaving out one whose sphere holds the ray's start.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				Vector3 start = origin - c.transform.position;
				float b = Vector3.Dot(start, d), outside = Vector3.Dot(start, start) - c.radius * c.radius;
				float t = -b - MathF.Sqrt(b * b - outside);
				if (outside > 0 && t >= 0 && t < nearest)
				{
					nearest = t;
					hit.collider = c;
					hit.point = origin + d * t;
					hit.normal = (hit.point - c.transform.position).normalized;
				}
			}
			return hit.collider != null;
		}

		/// <summary>Moves rigidbodies by their velocity and sends OnCollisionEnter to both objects the first
		/// time a moving body's collider touches another collider.</summary>
		internal static void Step()
		{
			Rigidbody[] moving = Host.Live().Select(g => g.rigidbody).Where(r => r != null && r.constraints != RigidbodyConstraints.FreezeAll && r.velocity.magnitude > 0).ToArray();
			foreach (Rigidbody body in moving)
				body.transform.position += body.velocity * Time.deltaTime;
			Collider[] colliders = Colliders();
			foreach (Rigidbody body in moving)
			{
				Collider mine = body.GetComponent<Collider>();
				if (mine == null)
					continue;
				foreach (Collider other in colliders)
					if (other != mine && body.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy
						&& Vector3.Distance(mine.transform.position, other.transform.position) < mine.radius + other.radius && contacts.Add((mine, other)))
					{
						contacts.Add((other, mine));
						Host.SendAll(mine.gameObject, "OnCollisionEnter", new Collision(other.gameObject));
						Host.SendAll(other.gameObject, "OnCollisionEnter", new Collision(mine.gameObject));
					}
			}
		}

		internal static void Clear() { contacts.Clear(); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main { get { return Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }

		float TanHalf { get { return MathF.Tan(fieldOfView * MathF.PI / 360); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ViewportPointToRay(Vector3 point)
		{
			return new Ray(transform.position, transform.rotation * new Vector3((point.x * 2 - 1) * TanHalf * Aspect, (point.y * 2 - 1) * TanHalf, 1));
		}

		/// <summary>In pixels, y up; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = transform.InverseTransformPoint(position);
			return new Vector3((v.x / (v.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (v.y / (v.z * TanHalf) + 1) / 2 * Screen.height, v.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Light : Behaviour { }
}
