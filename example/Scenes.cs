// Builds each scene in code as its scene file would: the controller with every public field set,
// and the objects that the screen shows.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is handed to Engine.sceneBuilder; current, controller, sliders and shown are what Program
/// reads to run commands and print the screen.
/// </summary>
static class Scenes {
	public static string current;
	/// <summary>The scene's controller, whose public methods the buttons call.</summary>
	public static MonoBehaviour controller;
	/// <summary>
	/// Keyed by the short name given to Slider, such as speed, which is the name the slide command
	/// takes.
	/// </summary>
	public static readonly Dictionary<string, Slider> sliders = new Dictionary<string, Slider>();
	/// <summary>What the screen prints, in the order built.</summary>
	public static readonly List<GameObject> shown = new List<GameObject>();

	public static void Build(string scene) {
		current = scene;
		// Both lists are cleared so a new scene prints and slides only its own objects; any name
		// other than HomeScreen and Shopping builds the game scene.
		shown.Clear();
		sliders.Clear();
		if (scene == "HomeScreen") HomeScreen();
		else if (scene == "Shopping") Shopping();
		else MainGame();
	}

	static void HomeScreen() {
		HomeScreenController c = Controller<HomeScreenController>(Make("HomeScreen"));
		c.clickSound = Clip("clickSound");
		c.soundOnImg = Image("soundOn");
		c.soundOffImg = Image("soundOff");
		c.farthestPoint = Label("farthestPoint");
		c.coinsCount = Label("coinsCount");
		c.startButton = Button("startButton");
		// shopButton fills no field; it only prints, since click commands reach the controller by
		// method name.
		Button("shopButton");
		c.viewLeaderboardButton = Button("viewLeaderboardButton");
		c.soundButton = Button("soundButton");
		c.exitButton = Button("exitButton");
		c.dialogPanel = Show(Make("dialogPanel"));
		// The label is a child of the panel, so deactivating the panel also drops it from the
		// print through activeInHierarchy.
		Label("loadingText", c.dialogPanel).text = "Loading...";
	}

	// A camera at z -10 looks at five balls in a row at the screen's middle height, ball i at x
	// (i - 2) × 1.5, so that touches at x 27, 193, 360, 527 and 693 reach them; masks stand in front.
	static void Shopping() {
		Shopping s = Controller<Shopping>(Make("Shopping"));
		s.clickSound = Clip("clickSound");
		s.unlockSound = Clip("unlockSound");
		s.upgradeParam = "";
		GameObject cam = Make("camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		s.header = Label("header");
		s.header.text = "Select ball";
		s.coinsText = Label("coinsText");
		s.ballGroup = Make("ballGroup");
		s.balls = new GameObject[5];
		s.masks = new GameObject[5];
		s.unlockEffect = new ParticleSystem[5];
		for (int i = 0; i < 5; i++) {
			// The balls are children of ballGroup, so moving the group moves all five balls and
			// their masks together.
			s.balls[i] = Show(Make("ball" + i, s.ballGroup, (i - 2) * 1.5f));
			s.balls[i].AddComponent<ParticleSystem>();
			s.balls[i].AddComponent<Animator>();
			Box(s.balls[i], 1, 1, 1);
			// Ball 0 gets no mask and masks[0] stays null. Each other mask is 1.2 wide at z -1,
			// between the camera and its 1-wide ball, so it covers that ball.
			if (i > 0) Box(s.masks[i] = Show(Make("mask" + i, s.ballGroup, (i - 2) * 1.5f, 0, -1)), 1.2f, 1.2f, 0.2f);
			s.unlockEffect[i] = Show(Make("unlockEffect" + i)).AddComponent<ParticleSystem>();
		}
		s.nextButton = Button("nextButton");
		s.backButton = Button("backButton");
		s.panel = Show(Make("panel"));
		s.speedText = Label("speedText", s.panel);
		s.speedSlider = Slider("speed", s.panel, 10, 15, 14);
		s.driftText = Label("driftText", s.panel);
		s.driftSlider = Slider("drift", s.panel, 0.05f, 0.1f, 0.08f);
		s.massText = Label("massText", s.panel);
		s.massSlider = Slider("mass", s.panel, 1, 6, 5);
		// Upgrade buttons come in the same order as the sliders: speed, drift, mass.
		s.upgradeButtons = new[] { Button("speedUpgrade", s.panel).gameObject, Button("driftUpgrade", s.panel).gameObject, Button("massUpgrade", s.panel).gameObject };
		s.buyPanel = Show(Make("buyPanel"));
		s.details = Label("details", s.buyPanel);
		Button("payButton", s.buyPanel);
		Button("cancelButton", s.buyPanel);
		s.dialogPanel = Show(Make("dialogPanel"));
		s.dialog = Label("dialog", s.dialogPanel);
		Button("okButton", s.dialogPanel);
	}

	// The ball rests at y 5.5 on a road 4 wide whose top is at 5; land lies far below on either side.
	// The jump is 60 ahead, coins 80 ahead, water 210 ahead and the bomb 350 ahead.
	static void MainGame() {
		GameObject ball = Show(Make("ball", null, 0, 5.5f, 0));
		BallController b = Controller<BallController>(ball);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<MeshRenderer>();
		Box(ball, 1, 1, 1);
		Show(Make("splash", ball, 0, 5.5f)).AddComponent<ParticleSystem>();
		b.materials = new Material[5];
		// Colours run from blue to red: ball0 is (0, 0, 1), ball2 is (0.5, 0, 0.5) and ball4 is
		// (1, 0, 0).
		for (int i = 0; i < 5; i++) b.materials[i] = new Material("ball" + i, new Color(i / 4f, 0, 1 - i / 4f));
		b.force = 10;
		b.incrSpeed = 0.1f;
		b.switchOffset = 100;
		b.buttonSelected = "";
		b.soundOnImg = Image("soundOn");
		b.soundOffImg = Image("soundOff");
		b.dropSound = Clip("dropSound");
		b.flySound = Clip("flySound");
		b.bumpSound = Clip("bumpSound");
		b.collectSound = Clip("collectSound");
		b.moveSound = Clip("moveSound");
		b.clickSound = Clip("clickSound");
		b.cheerSound = Clip("cheerSound");
		b.planeSound = Clip("planeSound");
		b.windSound = Clip("windSound");
		b.gameOverText = Label("gameOverText");
		b.distanceText = Label("distanceText");
		b.fuelText = Label("fuelText");
		b.saveMeText = Label("saveMeText");
		b.dragHintObj = Show(Make("dragHint"));
		b.pauseButton = Button("pauseButton");
		b.soundButton = Button("soundButton");
		b.resumeButton = Button("resumeButton");
		b.restartButton = Button("restartButton");
		b.exitButton = Button("exitButton");
		b.saveMeButton = Button("saveMeButton");
		b.buyPanel = Show(Make("buyPanel"));
		b.panelText = Label("panelText", b.buyPanel);
		b.yesButton = Button("yesButton", b.buyPanel);
		b.noButton = Button("noButton", b.buyPanel);
		b.dialogPanel = Show(Make("dialogPanel"));
		b.dialog = Label("dialog", b.dialogPanel);
		Button("okButton", b.dialogPanel);
		b.rewardAdPanel = Show(Make("rewardAdPanel"));
		Label("rewardText", b.rewardAdPanel).text = "Watch a video for an extra life?";
		Button("watchButton", b.rewardAdPanel);
		Button("noThanksButton", b.rewardAdPanel);
		b.loadingPanel = Show(Make("loadingPanel"));
		Label("loadingText", b.loadingPanel).text = "Loading...";

		b.road = Show(Make("road", null, 0, 0, -10));
		// roadTop is centred at y 4.5 and is 1 high, so its top is at 5; being 300 long about z
		// 140, it spans z -10 to 290.
		Box(Make("roadTop", b.road, 0, 4.5f, 140), 4, 1, 300);
		// Left land spans x -62 to -2 and right land x 2 to 62, both topped at y -36.5, so a ball
		// leaving the 4-wide road falls about 41.
		Box(Make("landLeft", null, -32, -37), 60, 1, 4000);
		Box(Make("landRight", null, 32, -37), 60, 1, 4000);
		// The jump is solid, not a trigger: it spans y 5 to 7.5 and z 57 to 63 across the whole
		// road width.
		b.jumpBall = Show(Make("jump", null, 0, 6.25f, 60));
		Box(b.jumpBall, 4, 2.5f, 6);
		// The coins group itself is not shown. Coins sit at z 80, 85 and 90 as triggers tagged
		// Coin, with particles already playing.
		b.coins = Make("coins", null, 0, 0, 80);
		for (int i = 0; i < 3; i++) {
			GameObject coin = Show(Make("coin" + i, b.coins, 0, 5.5f, 80 + 5 * i));
			coin.tag = "Coin";
			coin.AddComponent<MeshRenderer>();
			coin.AddComponent<ParticleSystem>().Play();
			Box(coin, 1, 1, 0.2f, true);
		}
		// Water spans y 4.9 to 5.3 and z 210 to 230, just above the road top, as a trigger.
		GameObject water = Show(Make("water", null, 0, 5.1f, 220));
		water.tag = "Water";
		Box(water, 4, 0.4f, 20, true);
		// The bomb carries its own AudioSource with the explosion clip, separate from the
		// controller's.
		GameObject bomb = Show(Make("bomb", null, 0, 5.5f, 350));
		bomb.tag = "Bomb";
		bomb.AddComponent<ParticleSystem>();
		bomb.AddComponent<AudioSource>().clip = Clip("explosionSound");
		bomb.AddComponent<MeshRenderer>();
		Box(bomb, 1, 1, 1, true);
		b.plane = Show(Make("plane", null, 0, 20, 40));
		b.plane.AddComponent<Animator>();
		b.rotator = new GameObject[3];
		// Rotators alternate sides at x -6, 6 and -6, at z 30, 70 and 110.
		for (int i = 0; i < 3; i++) (b.rotator[i] = Show(Make("rotator" + i, null, i % 2 == 0 ? -6 : 6, 8, 30 + 40 * i))).AddComponent<Animator>();

		b.cam = Show(Make("camera", null, 0, 7.5f, -10));
		b.cam.tag = "MainCamera";
		b.cam.AddComponent<Camera>();
		b.cam.AddComponent<Animator>();
		b.cam.transform.eulerAngles = new Vector3(13.5f, 0, 0);
		// CamController is added directly, not through Controller, so Scenes.controller stays the
		// BallController set above.
		CamController c = b.cam.AddComponent<CamController>();
		c.ball = ball;
		c.plane = b.plane;
	}

	/// <summary>
	/// The bounds are set before the value because the setter clamps: setting 14 first under the
	/// default maxValue 1 would leave 1.
	/// </summary>
	static Slider Slider(string name, GameObject parent, float min, float max, float value) {
		Slider slider = sliders[name] = Show(Make(name + "Slider", parent)).AddComponent<Slider>();
		slider.minValue = min;
		slider.maxValue = max;
		slider.value = value;
		return slider;
	}

	// Each controller requires an AudioSource beside it.
	static T Controller<T>(GameObject go) where T : MonoBehaviour, new() {
		go.AddComponent<AudioSource>();
		T c = go.AddComponent<T>();
		controller = c;
		return c;
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are world coordinates; the transform
	/// stores them relative to the parent.
	/// </summary>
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
	/// <summary>
	/// Clips and sprites carry only a name, which the sound log lines and the button prints show.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };
	static Sprite Image(string name) => new Sprite { name = name };

	static Collider Box(GameObject go, float x, float y, float z, bool trigger = false) {
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}
}
