// Builds each scene in code as its scene file would: the controller with every public field set,
// and the objects that the screen shows.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Scenes {
	public static string current;
	/// <summary>The scene's controller, whose public methods the buttons call.</summary>
	public static MonoBehaviour controller;
	public static readonly Dictionary<string, Slider> sliders = new Dictionary<string, Slider>();
	/// <summary>What the screen prints, in the order built.</summary>
	public static readonly List<GameObject> shown = new List<GameObject>();

	public static void Build(string scene) {
		current = scene;
		shown.Clear();
		sliders.Clear();
		if (scene == "HomeScreen") HomeScreen();
		else Debug.Log("scene " + scene + " asked for");
	}

	static void HomeScreen() {
		GameObject root = Make("HomeScreen");
		HomeScreenController c = root.AddComponent<HomeScreenController>();
		root.AddComponent<AudioSource>();
		controller = c;
		c.clickSound = Clip("clickSound");
		c.soundOnImg = Image("soundOn");
		c.soundOffImg = Image("soundOff");
		c.farthestPoint = Label("farthestPoint");
		c.coinsCount = Label("coinsCount");
		c.startButton = Button("startButton");
		Button("shopButton");
		c.viewLeaderboardButton = Button("viewLeaderboardButton");
		c.soundButton = Button("soundButton");
		c.exitButton = Button("exitButton");
		c.dialogPanel = Show(Make("dialogPanel"));
		Label("loadingText", c.dialogPanel).text = "Loading...";
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Show(GameObject go) {
		shown.Add(go);
		return go;
	}

	static Text Label(string name, GameObject parent = null) => Show(Make(name, parent)).AddComponent<Text>();
	static Button Button(string name, GameObject parent = null) => Show(Make(name, parent)).AddComponent<Button>();
	static AudioClip Clip(string name) => new AudioClip { name = name };
	static Sprite Image(string name) => new Sprite { name = name };

	static Collider Box(GameObject go, float x, float y, float z, bool trigger = false) {
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}
}
