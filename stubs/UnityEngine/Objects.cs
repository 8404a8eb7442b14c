// Stand-in for the Unity engine (not Unity itself): game objects, components, the frame loop and
// scene loading, with only the members the game's scripts call, plus what the host (example/) needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy(Object obj, float t = 0) {
			Engine.doomed.Add(new KeyValuePair<GameObject, float>((GameObject)obj, t));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		// Self first, then the active children, depth first.
		public T GetComponentInChildren<T>() where T : class =>
			GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform && o.activeInHierarchy)
				.Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent(Type type) { }
	}

	public enum Space { World, Self }

	/// <summary>Position is kept relative to the parent, so moving a group moves its children.</summary>
	public class Transform : Component {
		public Transform parent;
		Vector3 local, euler;

		public Vector3 position {
			get { return parent == null ? local : parent.position + local; }
			set { local = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Vector3 forward => Vector3.Turn(euler, new Vector3(0, 0, 1));

		// Angles are added, which is what a turn about one axis at a time amounts to.
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) { eulerAngles += eulers; }

		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}

		internal bool IsUnder(Transform t) => this == t || (parent != null && parent.IsUnder(t));

		static float Wrap(float a) => (a % 360 + 360) % 360;
	}

	/// <summary>The host's side of the player: one call runs one frame, as Unity's player loop does.</summary>
	public static class Engine {
		public const float frameTime = 0.02f;
		public static int frame;
		/// <summary>Builds the named scene's objects; set by the host.</summary>
		public static Action<string> sceneBuilder;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<GameObject, float>> doomed = new List<KeyValuePair<GameObject, float>>();
		internal static string pendingScene;

		public static IEnumerable<GameObject> Objects => objects;

		public static void Frame() {
			Time.deltaTime = frameTime * Time.timeScale;
			Send("Start");
			if (Time.timeScale > 0) {
				Send("FixedUpdate");
				Physics.Step();
			}
			Send("Update");
			Send("LateUpdate");
			for (int i = doomed.Count - 1; i >= 0; i--) {
				GameObject go = doomed[i].Key;
				float left = doomed[i].Value - Time.deltaTime;
				doomed[i] = new KeyValuePair<GameObject, float>(go, left);
				if (left <= 0) {
					doomed.RemoveAt(i);
					objects.RemoveAll(o => o.transform.IsUnder(go.transform));
				}
			}
			frame++;
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				foreach (MonoBehaviour b in Behaviours.Where(b => b.started))
					Call(b, "OnDestroy");
				objects.Clear();
				doomed.Clear();
				sceneBuilder(scene);
				Send("Start");
			}
		}

		static List<MonoBehaviour> Behaviours => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		// Start runs once, before a behaviour's first other message; inactive objects get none.
		static void Send(string message) {
			foreach (MonoBehaviour b in Behaviours) {
				if (!b.gameObject.activeInHierarchy || !objects.Contains(b.gameObject)) continue;
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
				if (message != "Start") Call(b, message);
			}
		}

		internal static void Call(MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
	}
}
