// Stand-in for the Unity engine (not Unity itself): vectors, bodies, box colliders, a simple
// physics step, rays and the camera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Max(0, Math.Min(1, t));

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);

		// Turns v by Euler angles in degrees, as Unity applies them: about z, then x, then y.
		internal static Vector3 Turn(Vector3 euler, Vector3 v) {
			double r = Math.PI / 180, c = Math.Cos(euler.z * r), s = Math.Sin(euler.z * r);
			double x = v.x * c - v.y * s, y = v.x * s + v.y * c, z = v.z;
			c = Math.Cos(euler.x * r); s = Math.Sin(euler.x * r);
			double y2 = y * c - z * s;
			z = y * s + z * c;
			c = Math.Cos(euler.y * r); s = Math.Sin(euler.y * r);
			return new Vector3((float)(x * c + z * s), (float)y2, (float)(z * c - x * s));
		}
	}

	public static class Mathf {
		public static float Exp(float power) => (float)Math.Exp(power);
		public static float Abs(float f) => Math.Abs(f);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color cyan => new Color(0, 1, 1);
		/// <summary>
		/// Components print with default number formatting here, so white reads RGBA(1, 1, 1, 1).
		/// Unity's own Color.ToString prints three decimals, as RGBA(1.000, 1.000, 1.000, 1.000).
		/// </summary>
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction / direction.magnitude;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
	}

	public enum ForceMode { Force, Acceleration, Impulse }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4 }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1, maxAngularVelocity = 7;
		public RigidbodyConstraints constraints;
		internal readonly HashSet<Collider> inside = new HashSet<Collider>();

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		// Forces act over one physics step, wherever they are added from.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			if (mode == ForceMode.Force) velocity += force / mass * Engine.frameTime;
			else if (mode == ForceMode.Acceleration) velocity += force * Engine.frameTime;
			else velocity += force / mass;
		}
	}

	/// <summary>An axis-aligned box of the given size around the object's position.</summary>
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min => transform.position - size / 2;
		internal Vector3 max => transform.position + size / 2;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		// The highest box top above a body's bottom that it climbs onto; taller boxes are passed through.
		const float climb = 3;

		static List<Collider> Colliders() =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();

		/// <summary>
		/// A box containing the ray's origin is hit at distance 0 here, since Enter starts near at
		/// 0. Unity's raycast does not report a collider the ray starts inside, and it also offers
		/// a layer mask, which this stub lacks.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			hitInfo = default(RaycastHit);
			foreach (Collider c in Colliders()) {
				float t = Enter(ray, c.min, c.max);
				if (t >= 0 && t <= maxDistance) {
					maxDistance = t;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, transform = c.transform };
				}
			}
			return hitInfo.transform != null;
		}

		// The distance along the ray to the box, or -1 when it misses.
		static float Enter(Ray r, Vector3 lo, Vector3 hi) {
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] a = { lo.x, lo.y, lo.z }, b = { hi.x, hi.y, hi.z };
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (o[i] < a[i] || o[i] > b[i]) return -1;
					continue;
				}
				float t1 = (a[i] - o[i]) / d[i], t2 = (b[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}

		/// <summary>Gravity, moving by velocity, resting on box tops, and trigger enter and exit.</summary>
		internal static void Step() {
			List<Collider> colliders = Colliders();
			foreach (Rigidbody rb in Engine.objects.Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToList()) {
				if (!rb.gameObject.activeInHierarchy) continue;
				Collider own = rb.GetComponent<Collider>();
				// A body without a Collider stops the step with a NullReferenceException here,
				// whereas Unity moves such a body under gravity.
				Vector3 half = own.size / 2, p = rb.position;
				bool holdY = (rb.constraints & RigidbodyConstraints.FreezePositionY) != 0;
				if (holdY) rb.velocity.y = 0;
				else rb.velocity += gravity * Time.deltaTime;
				Vector3 n = p + rb.velocity * Time.deltaTime;
				foreach (Collider c in colliders) {
					Vector3 lo = c.min, hi = c.max;
					if (c.isTrigger || c == own || n.x < lo.x || n.x > hi.x || n.z < lo.z || n.z > hi.z) continue;
					if (p.y - half.y >= hi.y - climb && n.y - half.y < hi.y) {
						n.y = hi.y + half.y;
						rb.velocity.y = Math.Max(0, rb.velocity.y);
					}
				}
				rb.position = n;
				Vector3 bl = n - half, bh = n + half;
				List<Collider> now = colliders.Where(c => c.isTrigger && c != own && bl.x < c.max.x && bh.x > c.min.x
					&& bl.y < c.max.y && bh.y > c.min.y && bl.z < c.max.z && bh.z > c.min.z).ToList();
				foreach (Collider c in now.Except(rb.inside).ToList()) {
					rb.inside.Add(c);
					Send(rb.gameObject, "OnTriggerEnter", c);
				}
				foreach (Collider c in rb.inside.Except(now).ToList()) {
					rb.inside.Remove(c);
					Send(rb.gameObject, "OnTriggerExit", c);
				}
			}
		}

		static void Send(GameObject go, string message, Collider other) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, message, other);
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Ray ScreenPointToRay(Vector3 pos) {
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360);
			Vector3 d = new Vector3((pos.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (pos.y / Screen.height * 2 - 1) * h, 1);
			return new Ray(transform.position, Vector3.Turn(transform.eulerAngles, d));
		}
	}

	/// <summary>A phone held in portrait.</summary>
	public static class Screen {
		/// <summary>
		/// The screen size is a fixed 720 by 1280 held in assignable fields, whereas Unity's
		/// Screen.width and Screen.height are read-only and come from the display.
		/// </summary>
		public static int width = 720, height = 1280;
	}
}
