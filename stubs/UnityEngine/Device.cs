// Stand-in for the Unity engine (not Unity itself): time, input, saved preferences, log, sound,
// animation, particles, rendering, the UI widgets and the Social API.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Time {
		/// <summary>deltaTime is the fixed frame time scaled by timeScale.</summary>
		public static float timeScale = 1, deltaTime;
	}

	public enum TouchPhase { Began, Stationary, Ended }

	public enum KeyCode { Escape }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		/// <summary>The fingers and keys of this frame; set by the host.</summary>
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<string> keysDown = new HashSet<string>();

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>On a phone the mouse is the first touch.</summary>
		public static Vector3 mousePosition => touches.Count > 0 ? touches[0].position : new Vector2();
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
		public static bool GetKeyDown(string name) => keysDown.Contains(name);
	}

	/// <summary>Kept in a plain text file of key=value lines, so progress lasts between runs.</summary>
	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue) =>
			Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;

		public static float GetFloat(string key, float defaultValue) =>
			Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		static void Set(string key, string value) {
			Values[key] = value;
			File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		/// <summary>Set by Quit; the host ends when it sees it.</summary>
		public static bool quit;
		/// <summary>The phone's network; set by the host.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void Quit() {
			Debug.Log("Application.Quit");
			quit = true;
		}
	}

	public class UnityException : Exception { }

	public class AndroidJavaException : Exception { }

	public class AudioClip : Object { }

	public class Sprite : Object { }

	/// <summary>A sound lasts one second of frames; one that plays unmuted is printed.</summary>
	public class AudioSource : Behaviour {
		public bool mute;
		public AudioClip clip;
		int until = -1;

		public bool isPlaying => Engine.frame < until;

		public void PlayOneShot(AudioClip clip) {
			until = Engine.frame + (int)(1 / Engine.frameTime);
			if (!mute) Debug.Log("sound: " + clip.name);
		}

		public void Play() { PlayOneShot(clip); }
	}

	public class Animator : Behaviour {
		/// <summary>The state playing, or null.</summary>
		public string state;
		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public void StopPlayback() { state = null; }
	}

	public class ParticleSystem : Component {
		public float duration = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object {
		public Color color;
		public Material(string name, Color color) { this.name = name; this.color = color; }
		public Material(Material source) : this(source.name, source.color) { }
	}

	/// <summary>material hands out the renderer's own copy of what was set, as Unity does.</summary>
	public class Renderer : Component {
		public bool enabled = true;
		internal Material current;
		bool own;

		public Material material {
			get {
				if (!own && current != null) current = new Material(current);
				own = true;
				return current;
			}
			set {
				current = value;
				own = false;
			}
		}

		public Material shown => current;
	}

	public class MeshRenderer : Renderer { }

	public static class Social {
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}
}

namespace UnityEngine.Analytics {
	public static class Analytics { }
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour {
		public Sprite overrideSprite;
	}

	public class Button : Behaviour {
		public Image image = new Image();
	}

	public class Slider : Behaviour {
		public float minValue, maxValue = 1;
		float current;

		/// <summary>Kept between minValue and maxValue.</summary>
		public float value {
			get { return current; }
			set { current = Math.Max(minValue, Math.Min(maxValue, value)); }
		}
	}
}
