// A stand-in for the Unity engine: what the scripts call, and the least the example needs.
using System.Collections;
using N = System.Numerics;

namespace UnityEngine {
	/// <summary>
	/// The type is ignored in this stub, so AddComponent adds no required component, unlike Unity,
	/// which adds it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent (Type type) {} }

	public record struct Vector2 (float x, float y);

	public record struct Vector3 (float x, float y, float z) {
		public static readonly Vector3 zero;
		public float sqrMagnitude => x*x + y*y + z*z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator - (Vector3 a) => new(-a.x, -a.y, -a.z);
		public static Vector3 operator / (Vector3 a, float d) => new(a.x/d, a.y/d, a.z/d);
		public static Vector3 Cross (Vector3 a, Vector3 b) => new(a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x);
		public override string ToString () => $"({x}, {y}, {z})";
	}

	public record struct Quaternion (N.Quaternion q) {
		public static readonly Quaternion identity = new(N.Quaternion.Identity);
		public static Quaternion Inverse (Quaternion a) => new(N.Quaternion.Inverse(a.q));
		public static Quaternion operator * (Quaternion a, Quaternion b) => new(a.q * b.q);
		// Turns +z to forward, keeping +y up
		public static Quaternion LookRotation (Vector3 f) => new(N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, new N.Vector3(-f.x, -f.y, -f.z), N.Vector3.UnitY)));
	}

	public static class Mathf { public static int Clamp (int value, int min, int max) => value < min ? min : value > max ? max : value; }

	public static class Screen {
		public static int width, height;
		public static bool fullScreen;
		public static void SetResolution (int w, int h, bool fullscreen) { (width, height, fullScreen) = (w, h, fullscreen); }
	}

	/// <summary>
	/// Fixed at a sixtieth of a second in this stub, unlike Unity, which measures each frame.
	/// </summary>
	public static class Time { public static float deltaTime = 1/60f; }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch { public TouchPhase phase; public Vector2 position; }

	public static class Input {
		public static Touch[] touches = {};
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int i) => touches[i];
		// As on a phone: touch 0 is the mouse, down until it ends
		public static Vector3 mousePosition => new(touches[0].position.x, touches[0].position.y, 0);
		public static bool GetButton (string name) => touchCount > 0 && touches[0].phase < TouchPhase.Ended;
	}

	public record struct Ray (Vector3 origin, Vector3 direction);

	public struct RaycastHit { public Vector3 point; }

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = default;
			float best = float.MaxValue;
			foreach (SphereCollider s in GameObject.scene.OfType<SphereCollider>()) {
				Vector3 o = ray.origin - s.transform.position, d = ray.direction;
				float b = o.x*d.x + o.y*d.y + o.z*d.z, t = -b - MathF.Sqrt(b*b - o.sqrMagnitude + s.radius*s.radius);  // NaN on a miss
				if (t >= 0 && t < best) (best, hit.point) = (t, ray.origin + new Vector3(d.x*t, d.y*t, d.z*t));
			}
			return best < float.MaxValue;
		}
	}

	public class GameObject {
		public static List<Component> scene = new();
		public Transform transform;
		public GameObject () { transform = AddComponent<Transform>(); }
		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			scene.Add(component);
			return component;
		}
		public T GetComponent<T> () where T : Component => scene.OfType<T>().FirstOrDefault(c => c.gameObject == this);
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component { public Vector3 position; public Quaternion rotation = Quaternion.identity; }

	/// <summary>
	/// This stub never turns the transform by angularVelocity, unlike Unity's physics, which does
	/// so each step.
	/// </summary>
	public class Rigidbody : Component { public Vector3 angularVelocity; }

	public class SphereCollider : Component { public float radius = 0.5f; }

	public class Mesh { public Vector3[] vertices, normals; public Vector2[] uv; public int[] triangles; }

	public class MeshFilter : Component { public Mesh mesh; }

	public class Camera : Component {
		public static Camera main;
		// Looks along +z, 60 degrees high: tan 30 = 1/sqrt 3
		public Ray ScreenPointToRay (Vector3 p) {
			Vector3 d = new Vector3(2*p.x - Screen.width, 2*p.y - Screen.height, Screen.height*MathF.Sqrt(3));
			return new Ray(transform.position, d / MathF.Sqrt(d.sqrMagnitude));
		}
	}

	public class MonoBehaviour : Component {
		static List<IEnumerator> running = new(), started = new();
		public void StartCoroutine (IEnumerator routine) { if (routine.MoveNext()) started.Add(routine); }
		// The host's call at each frame's end; a new routine waits a frame
		public static void RunCoroutines () {
			running.RemoveAll(routine => !routine.MoveNext());
			running.AddRange(started);
			started.Clear();
		}
	}
}
