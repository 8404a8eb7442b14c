// The host's part, as the Unity player on a phone would play it: starts at HomeScreen, reads one
// command a line, runs frames and prints the screen after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program {
	// Usage: Example [PLAYERPREFS-FILE [COMMAND-FILE]]; commands come from standard input otherwise.
	static void Main(string[] args) {
		// Invariant culture makes float.Parse of command words and every printed number use a dot
		// as the decimal mark on any machine, so one command file gives the same output
		// everywhere.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length > 0) PlayerPrefs.path = args[0];
		TextReader input = args.Length > 1 ? File.OpenText(args[1]) : Console.In;
		// The builder must be set before the first frame: LoadScene only records the scene, and
		// the Frame that follows calls the builder and sends Start, so the first print already
		// shows HomeScreen.
		Engine.sceneBuilder = Scenes.Build;
		SceneManager.LoadScene("HomeScreen");
		Engine.Frame();
		PrintScreen();
		string line;
		// Stops at the end of input, or after a command during which Application.Quit ran.
		while (!Application.quit && (line = input.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped with no echo and no screen print.
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try {
				Run(words);
			} catch (Exception e) {
				// Methods invoked through reflection wrap the real error in
				// TargetInvocationException, so its inner message is printed; the screen is still
				// printed after a failed command.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
			PrintScreen();
		}
	}

	static void Run(string[] w) {
		// The fourth word is a frame count that only touch reads, and it defaults to 1. A fourth
		// word that is not a number still makes any command fail here.
		int n = w.Length > 3 ? int.Parse(w[3]) : 1;
		switch (w[0]) {
		case "click":
			// A tapped button: its wiring calls the scene controller's public method.
			object[] args = w.Length < 3 ? new object[0] : int.TryParse(w[2], out int i) ? new object[] { i } : new object[] { w[2] };
			Scenes.controller.GetType().GetMethod(w[1]).Invoke(Scenes.controller, args);
			Engine.Frame();
			break;
		case "slide":
			Scenes.sliders[w[1]].value = float.Parse(w[2]);
			// The setter has already clamped the value to the slider's range, so ValueChangeCheck
			// reads the clamped value.
			Scenes.controller.GetType().GetMethod("ValueChangeCheck").Invoke(Scenes.controller, null);
			Engine.Frame();
			break;
		case "touch":
			for (int k = 0; k < n; k++) {
				// For n 3 the frames see Began, Stationary, Ended; for n 1 the single frame sees
				// only Ended, never Began.
				TouchPhase phase = k == n - 1 ? TouchPhase.Ended : k == 0 ? TouchPhase.Began : TouchPhase.Stationary;
				Input.touches.Add(new Touch { position = new Vector2(float.Parse(w[1]), float.Parse(w[2])), phase = phase });
				Engine.Frame();
				Input.touches.Clear();
			}
			break;
		case "key":
			// Keys are matched by lower-case name, so Escape is "key escape".
			Input.keysDown.Add(w[1]);
			Engine.Frame();
			Input.keysDown.Clear();
			break;
		case "frames":
			for (int k = int.Parse(w[1]); k > 0; k--) Engine.Frame();
			break;
		case "network":
			Application.internetReachability = w[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			break;
		case "video":
			RewardBasedVideoAd.watchToEnd = w[1] == "watch";
			break;
		default:
			Console.WriteLine("unknown command");
			break;
		}
	}

	// The scene, then each active object of the screen: texts with their text, [buttons], panels,
	// and what the game world shows of balls, effects, the camera and the plane.
	static void PrintScreen() {
		Console.WriteLine("== " + Scenes.current);
		// Objects removed by Destroy have left Engine.Objects, and children of an inactive panel
		// are not active in hierarchy, so neither kind prints.
		foreach (GameObject go in Scenes.shown.Where(o => o.activeInHierarchy && Engine.Objects.Contains(o))) {
			List<string> parts = new List<string> { go.name };
			Text text = go.GetComponent<Text>();
			Button button = go.GetComponent<Button>();
			Slider slider = go.GetComponent<Slider>();
			Rigidbody rb = go.GetComponent<Rigidbody>();
			Renderer renderer = go.GetComponent<Renderer>();
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			Animator animator = go.GetComponent<Animator>();
			if (text != null) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
			if (button != null) parts[0] = "[" + go.name + "]" + (button.image.overrideSprite != null ? " " + button.image.overrideSprite.name : "");
			if (slider != null) parts.Add(slider.value + " (max " + slider.maxValue + ")");
			if (text == null && button == null && slider == null && go.transform.position.magnitude > 0) parts.Add("at " + go.transform.position);
			if (rb != null) parts.Add("speed " + rb.velocity.magnitude.ToString("F1"));
			if (go.GetComponent<Camera>() != null) parts.Add("pitch " + go.transform.eulerAngles.x.ToString("F2"));
			if (renderer != null && renderer.shown != null) parts.Add(renderer.shown.name + " " + renderer.shown.color);
			if (renderer != null && !renderer.enabled) parts.Add("hidden");
			if (particles != null && particles.isPlaying) parts.Add("particles");
			if (animator != null && animator.enabled && animator.state != null) parts.Add("playing " + animator.state);
			Console.WriteLine("  " + string.Join(" ", parts));
		}
		foreach (BannerView banner in BannerView.onScreen) Console.WriteLine("  banner ad at " + banner.position);
	}
}
