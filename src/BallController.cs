using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

[RequireComponent(typeof(AudioSource))]
public class BallController : MonoBehaviour {
	private static int adCountMax = 1; 
	// UI Texts
	public Text gameOverText, distanceText, fuelText, saveMeText, dialog, panelText;
	public Rigidbody rb;


	//Sound
	public Sprite soundOnImg, soundOffImg; 

	//UI Buttons
	public Button restartButton, exitButton, resumeButton, pauseButton, soundButton, saveMeButton ;
	public Button yesButton, noButton;

	//Ball Controller And Statical
	public float drift;
	public float force;
	public float maxSpeed;
	public float incrSpeed;
	public float mass;
	public Material[] materials;
	public static float maxDistance;
	public int coinsCount;
	private float roundCount = 1;

	// Game Flow
	public static bool gameOver;

	// game objects
	public GameObject road, plane,jumpBall,cam;
	public GameObject[] rotator;
	Animator animator;

	// dynamic variables
	float distanceTravelled;
	private static float offSetDis;
	float touchDelta;
	bool touchStarted;
	bool isWater;
	private bool justOffWater;
	public static bool isPaused;

	// terrain variables
	public float switchOffset;


	// playing audio
	bool flyPlayed = false;
	bool dropPlayed = false;
	bool recordBroken = false;
	public static bool takeOff = false;
	public GameObject buyPanel,dialogPanel,loadingPanel,coins,dragHintObj;
	public GameObject rewardAdPanel;
	static int textCount = 0;

	Animator ballAnimator;
	Animator camAnimator;

	// Grudge force
	int freezeTimer;
	public AudioClip dropSound;
	public AudioClip flySound;
	public AudioClip bumpSound;
	public AudioClip collectSound;
	public AudioClip moveSound;
	public AudioClip clickSound;
	public AudioClip cheerSound;
	public AudioClip planeSound;
	public AudioClip windSound;
	AudioSource audioSource;
	public Renderer rend;

	// control ball drop
	float x = 0, y, z;

	//ad
	private RewardBasedVideoAd rewardBasedVideo;
	private string testInterstitialAdUnitId = "ca-app-pub-3940256099942544/1033173712";
	/// <summary> Use when releasing the Game </summary>
	private String interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	/// <summary> Use when releasing the Game </summary>
	private String rewardAdUnitId = "YOUR_REWARDED_AD_UNIT_ID";
	InterstitialAd interstitial;
	static int adCount = 0;
	static int rewardAdCount = 0;
	
	// Achievements
	private int achievedLevel = 1;
	private const string ACHV_1_ID = "YOUR_ACHIEVEMENT_1_ID";
	private const string ACHV_2_ID = "YOUR_ACHIEVEMENT_2_ID";
	private const string ACHV_3_ID = "YOUR_ACHIEVEMENT_3_ID";
	private const string ACHV_4_ID = "YOUR_ACHIEVEMENT_4_ID";
	private const string ACHV_5_ID = "YOUR_ACHIEVEMENT_5_ID";

	private const int ACHV_1_DIST = 30;
	private const int ACHV_2_DIST = 50;
	private const int ACHV_2_GAMES = 10;
	private const int ACHV_3_DIST = 200;
	private const int ACHV_4_DIST = 500;
	private const int ACHV_5_DIST = 1000;
	public static int achv2GamesCount = 0;
	float distanceFactor = 5f;
	float newFactor = 1.5f;
	//Achievement end

	ShowToast showToast = new ShowToast();

	float positionZ;
	float startPosition;
	static bool played = false;
	static bool planeSoundPlayed = false;
	private static int dropCount = 50;

	/// <summary>
	/// Order matters here: rb and rend are fetched before SetBallParams and SetBallMaterial, which
	/// write to them. The stored best distance, achievement counters and coin balance are loaded
	/// next, and a negative coin balance is reset to 0 and saved.
	/// </summary>
	void Start () {
		rb = GetComponent<Rigidbody>();
		rend = GetComponent<Renderer> ();
		rend.enabled = true;
		rb.maxAngularVelocity = 0;
		touchStarted = false;
		isPaused = false;
		dragHintObj.SetActive (true);

		SetBallMaterial ();
		SetBallParams();
		textCount = 0;
		// maxDistance is static but is reloaded from PlayerPrefs on every scene start, so the
		// saved value wins over whatever the previous scene left.
		maxDistance = PlayerPrefs.GetFloat ("KeepRollingMaxDistance", 0f);
		achv2GamesCount = PlayerPrefs.GetInt("Achv2GamesCount", 0);
		achievedLevel = PlayerPrefs.GetInt ("AchievedLevel", 1);

		coinsCount = PlayerPrefs.GetInt ("CoinsCount", 0);
		if (coinsCount < 0) {
			coinsCount = 0;
			PlayerPrefs.SetInt ("CoinsCount", 0);
		}

		fuelText.text = " " + coinsCount;
		x = y = z = 0;
		startPosition = switchOffset;
		positionZ = road.transform.position.z;

		// remove pause and restart butten
		Time.timeScale = 1;
		gameOver = false;
		dropPlayed = false;
		resumeButton.gameObject.SetActive(false);
		restartButton.gameObject.SetActive(false);
		exitButton.gameObject.SetActive(false);
		saveMeButton.gameObject.SetActive (false);
		buyPanel.gameObject.SetActive (false);
		dialogPanel.gameObject.SetActive (false);
		rewardAdPanel.gameObject.SetActive (false);
		loadingPanel.gameObject.SetActive (false);

		audioSource = GetComponent<AudioSource>();
		audioSource.mute = PlayerPrefs.GetInt ("MuteSound", 0) == 1 ? true : false;
		setSoundButtonImg ();

		// rewardAdCount counts scene starts since the last rewarded video, and onGameOver uses it
		// to decide when to offer the reward panel.
		rewardAdCount++;
		// takeOff is static and survives SceneManager.LoadScene, so a scene loaded by Save Me or a
		// rewarded video starts with the plane drop and shows the carried distance instead of 0.
		// In that branch adCount only climbs while it is at or below adCountMax, so it stops at
		// adCountMax + 1.
		if (takeOff) {
			startBySaveMe ();
			distanceText.text = string.Format ("{0:0.#}", offSetDis) + " m";
			if (adCount <= adCountMax)
				adCount++;
		}
		else {
			offSetDis = 0;
			setDistanceText ();
			adCount ++;
			// With adCountMax at 1, a fresh game from adCount 0 gives 1 and loads no ad. The next
			// fresh game gives 2, which is above 1, so an interstitial is requested for ShowAd to
			// use on restart.
			if (adCount > adCountMax) {
				RequestInterstitial ();
			}
		}

		camAnimator = cam.gameObject.GetComponent<Animator> ();
		// Ball Animation
		for(int i = 1; i <rotator.Length; i++)
			Animate (rotator[i], "RotatorAnimation");

		Animate (plane, "PlaneAnimation");

		//Ad
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

		// The rewarded video is loaded only if the shared instance has none ready.
		// PlayRewardedVideo checks IsLoaded again before showing.
		if (!rewardBasedVideo.IsLoaded()) {
			RequestRewardedVideo ();
		}
	}

	/// <summary>
	/// Clears both ad counters only when a video is actually shown. Otherwise it shows a toast and
	/// the counters stay as they were.
	/// </summary>
	public void PlayRewardedVideo() {
		rewardAdPanel.gameObject.SetActive (false);
		if (rewardBasedVideo.IsLoaded()) {
			rewardAdCount = 0;
			adCount = 0;
			rewardBasedVideo.Show();
		}
		else {
			showToast.MyShowToastMethod ("Error loading video");
		}
		
	}

	private void RequestRewardedVideo() {
		// Outside release builds the rewarded unit id is replaced before the request, so the
		// release id is used only when HomeScreenController.isRelease is true.
		if (!HomeScreenController.isRelease) {
			rewardAdUnitId = "ca-app-pub-3940256099942544/5224354917";
		}
		AdRequest request = new AdRequest.Builder().Build();
		this.rewardBasedVideo.LoadAd(request, rewardAdUnitId);
	}

	/// <summary>
	/// Granting the reward works like a paid Save Me: takeOff and offSetDis are set before the
	/// reload so Start picks them up and resumes from the current distance.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
		takeOff = true;
		offSetDis = distanceTravelled;
		SceneManager.LoadScene ("MainGame");
	}

	private void HandleRewardBasedVideoClosed (object sender, EventArgs args) {
		// If the reward was granted, takeOff is already true and the scene is reloading, so
		// closing skips the game-over path.
		if (takeOff) { return; }
		onGameOver ();
	}

	private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}

	public void SetBallMaterial()
	{
		int SelectedBall = PlayerPrefs.GetInt("BallSelection", 0);
		// The stored selection is used directly as an index, so it must be within the materials
		// array.
		rend.material = materials[SelectedBall];
	}
	public void SetBallParams()
	{

		// The stored speed is scaled by newFactor and offset by 5. For example, the default 15
		// gives 1.5 × 15 + 5 = 27.5.
		maxSpeed = newFactor* PlayerPrefs.GetFloat("MaxSpeed", 15f)+5 ;
		drift = PlayerPrefs.GetFloat("Drift", .1f);
		rb.mass = PlayerPrefs.GetFloat("Mass", 5f);
	}

	public void Animate(GameObject obj, string anim){
		Debug.Log ("Calling Play Animation");
		animator = obj.gameObject.GetComponent<Animator> ();
		animator.Play (anim);
	}

	public void Update () {
		// "escape" is the key Unity reports for the Android back button. The game is paused, or if
		// it is over, the player is sent home.
		if (Input.GetKeyDown("escape")) {
			onBackPressed ();
		}
		handleTouch ();
		speedUp ();





	}

	public void LateUpdate(){
		// flyPlayed is set as soon as the ball is above 6.5 with nothing playing, but the fly
		// sound only starts above 7. Dropping below 5.8 afterwards plays the bump sound once and
		// clears the flag.
		if (rb.position.y > 6.5f && !audioSource.isPlaying && !CamController.dropBall) {
			flyPlayed = true;
			if (rb.position.y > 7f) {
				audioSource.PlayOneShot (flySound);
			}
		}
		if (flyPlayed) {
			if (rb.position.y < 5.8f) {
				flyPlayed = false;
				audioSource.PlayOneShot (bumpSound);
			}
		}
		// For infinite land
		if (rb.transform.position.z >= startPosition) {
			startPosition += switchOffset;
			positionZ = rb.transform.position.z - 10;
			road.transform.position = new Vector3 (road.transform.position.x, road.transform.position.y, positionZ );
			jumpBall.transform.position = new Vector3 (jumpBall.transform.position.x, jumpBall.transform.position.y, jumpBall.transform.position.z + switchOffset);
			coins.transform.position = new Vector3 (coins.transform.position.x, coins.transform.position.y, coins.transform.position.z + switchOffset);
			// incrSpeed doubles on every switch while the ball is under 105 (1.5 × 70). For
			// example, 0.5 adds 0.5, then 1, then 2 to maxSpeed.
			if (rb.velocity.magnitude < newFactor*70) {
				maxSpeed += incrSpeed;
				incrSpeed += incrSpeed;
			}
		}
	}
	public void FixedUpdate(){
		rollBall ();
	}

	/// <summary>
	/// Runs from FixedUpdate and also from handleTouch each frame, and does nothing until the first
	/// touch or while paused. Below maxSpeed/6 (4.58 at maxSpeed 27.5) an extra impulse of a sixth
	/// of the forward force kicks the ball off. Below maxSpeed the plain force keeps pushing along
	/// the camera's forward direction.
	/// </summary>
	private void rollBall(){
		if (Time.timeScale == 0 || !touchStarted)
			return;

		Vector3 mov = Camera.main.transform.forward*force;

		if (rb.velocity.magnitude <= maxSpeed/6) {
			rb.AddForce(mov/6, ForceMode.Impulse);	
		}
		if (rb.velocity.magnitude < maxSpeed) {
			rb.AddForce(mov);	
		}


	}

	private void rotateBall() {
		
		if (Time.timeScale == 0 || !touchStarted)
			return;
		// Physical spin is held at zero, as in Start where maxAngularVelocity is 0. The rolling
		// look comes only from transform.Rotate, with the Z angle reset to 0 after each turn.
		rb.angularVelocity = new Vector3(0,0,0);

		if(isWater){
			// In water above speed 7, the ball gets a backward acceleration of twice the force,
			// and its velocity is divided by 1.2 on every call. This brakes it quickly before the
			// normal rotation is skipped.
			if (rb.velocity.magnitude > 7) {
				
				Vector3 mov = Camera.main.transform.forward*(-2)*force;
				rb.AddForce(mov, ForceMode.Acceleration);
				rb.velocity = new Vector3 (rb.velocity.x / 1.2f, rb.velocity.y/1.2f, rb.velocity.z/1.2f);
				transform.Rotate (2* maxSpeed/5 * rb.velocity.magnitude *Vector3.right * Time.deltaTime, Space.World);
				return;
			}
		}
		if (rb.velocity.magnitude > 0) {
			transform.Rotate (1.5f *maxSpeed * rb.velocity.magnitude *Vector3.right * Time.deltaTime, Space.World);
			rb.transform.eulerAngles = new Vector3 (rb.transform.eulerAngles.x, rb.transform.eulerAngles.y, 0);
		}


	}

	/// <summary>
	/// Called every frame, this raises force while the ball is under maxSpeed, below height 30 and
	/// under 105 in speed. temp = 1.5 × maxSpeed / e^speed. At maxSpeed 27.5 and speed 3, temp is
	/// about 2.05, so the force grows by the 0.15 cap. At speed 5, temp is about 0.28 and is added
	/// in full.
	/// </summary>
	void speedUp(){
		if (rb.velocity.magnitude < maxSpeed) {
			if (rb.position.y < 30) {
				if (rb.velocity.magnitude < newFactor*70) {
					float temp = newFactor*maxSpeed / Mathf.Exp (rb.velocity.magnitude);
					if (temp > 1) {
						force += newFactor*0.1f;
					} else {
						force += temp;
					}
				}
			}
		}
		// drift grows slowly at low speed, faster between 30 and 50, and stops growing at 50 or
		// more.
		if (rb.velocity.magnitude < 30) {
			drift += 0.000005f;
		} else if (rb.velocity.magnitude < 50) {
			drift += 0.00002f;
		}
	}

	/// <summary>
	/// Three modes are handled here: nothing happens after game over, takeOff runs the plane
	/// sequence, and otherwise this is normal play.
	/// </summary>
	private void handleTouch() {
		if(gameOver){
		}
		else if (takeOff){
			// While the camera has not asked for the drop, the plane climbs 0.2 per frame and
			// dropCount is held at 50, the value of ACHV_2_DIST.
			if(!CamController.dropBall){
				if (!planeSoundPlayed) {
					if (plane.transform.position.y > -58) {
						audioSource.PlayOneShot (planeSound);
						planeSoundPlayed = true;
					}
				}
				played = false;
				y += 0.2f;
				plane.transform.position = new Vector3 (x, y, z);
				dropCount = ACHV_2_DIST;
			} else if (Input.touchCount >= 1 || dropCount < ACHV_2_DIST) {
				planeSoundPlayed = false;
				saveMeText.text = String.Empty;
				// The countdown runs on every frame once it has started, even with no touch. At 50
				// the drop animation plays, at 40 the drop sound plays, and at 0 the ball and
				// plane are placed at x 0. takeOff then ends and a 350-frame protection window
				// begins.
				if (dropCount-- == ACHV_2_DIST) {
					Animate (plane, "DropAnimation");
				} else if (dropCount == 40) {
					audioSource.PlayOneShot (dropSound);
				} else if (dropCount == 0) {
					gameObject.transform.position = new Vector3 (0, y, z);
					plane.transform.position = new Vector3 (0, y, z);
					takeOff = false;
					CamController.dropBall = false;
					gameOver = false;

					// Actual Commands

					pauseButton.gameObject.SetActive (true);
					freezeTimer = 350;
				}
			} else if(Input.touchCount < 1) {
				saveMeText.text = "Tap on screen to drop ball";
				if (!audioSource.isPlaying || !played) {
					audioSource.PlayOneShot (windSound);
				}
				played = true;
			}
		}
		else {
			if (rb.position.y < -35) {
				onGameOver ();
			}
			else {
				if (rb.position.y < -5 && !dropPlayed) {
					dropPlayed = true;
					audioSource.PlayOneShot (dropSound);
				}
				// Only touches on the lower half of the screen steer. The first such touch starts
				// rolling and hides the drag hint.
				if (Input.touchCount > 0 ){
					if(Input.GetTouch (0).position.y < Screen.height / 2) {

						if (!touchStarted) {
							touchStarted = true;
							dragHintObj.SetActive (false);
						}
						// How much do we have to change the X position?

						RaycastHit hit;
						//Create a Ray on the tapped position
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

						//Check if the ray hits any collider
						if(Physics.Raycast(ray, out hit)) {
							Vector3 pos = hit.point;
							pos.z = rb.transform.position.z;
							pos.y = rb.transform.position.y;
							// Only the hit point's X is used. Y and Z are kept from the ball, and
							// each frame closes 40% of the gap. A hit at exactly x 0 is ignored.
							if (Mathf.Abs (pos.x) > 0) {
								rb.transform.position = Vector3.Lerp (rb.transform.position, pos, 0.4f);
							}
						} 
					}
				}

				rotateBall ();
				rollBall ();
				// During the protection window after a drop, the plane moves ahead and the ball is
				// held at height 5.9 and nudged forward 0.1 each frame with Y frozen. It flashes
				// white on every fourth frame. Bomb and water triggers are ignored until
				// freezeTimer reaches 0.
				if (freezeTimer > 0 && rb.position.y < 6) { 
					freezeTimer--;
					y += 0.1f;
					z += 2;
					plane.transform.position = new Vector3 (0, y, z);
					rb.transform.position = new Vector3(rb.position.x, 5.9f , rb.position.z + 0.1f);
					rb.constraints = RigidbodyConstraints.FreezePositionY;
					if (freezeTimer % 4 == 0) {
						rend.material.color = Color.white;
					} else {
						SetBallMaterial ();
					}
				} else {
					// When protection ends or the ball rises above 6, the constraints and material
					// are restored once. The check stops this from repeating every frame.
					if(rb.constraints != RigidbodyConstraints.None) {
						rend.enabled = true;
						SetBallMaterial ();
						rb.constraints = RigidbodyConstraints.None;
					}
				}
			}
			setDistanceText ();
		}
	}

	public void onButtonClick(string param){
		// This local coinsCount is read fresh from PlayerPrefs and hides the field of the same
		// name.
		int coinsCount = PlayerPrefs.GetInt ("CoinsCount", 0);
		if (param == "SaveMe") {
			// The extra-life price is the same number as ACHV_5_DIST (1000 coins). The buy panel
			// opens with 1000 coins or more, as onSaveMeClick accepts.
			if (ACHV_5_DIST <= coinsCount) {
				buyPanel.gameObject.SetActive (true);
				panelText.text = "Get extra life?\nPay 1000 coins";	
			} else {
				audioSource.PlayOneShot (clickSound);
				dialogPanel.gameObject.SetActive (true);
				dialog.text = "You need " + (ACHV_5_DIST - coinsCount) + " more coins\n to get extra life";
			}
		} else if (param == "Restart") {
			if (gameOver || !touchStarted) { 
				onRestartClick ();
			}else
			{
				buyPanel.gameObject.SetActive (true);
				panelText.text = "Are you sure you want to\n restart the game ?";
			}
		} else if (param == "Quit") {
			if (gameOver || !touchStarted ) { 
				onHomeClick ();
			}else
			{
				buyPanel.gameObject.SetActive (true);
				panelText.text = "Are you sure you want to\n quit the game ?";
			}
		} else {
			return;
		}
		// Only the three known actions get this far, so onYesClick dispatches on a value set by
		// one of them.
		buttonSelected = param;
	}

	public String buttonSelected;
	public void onYesClick() {
		audioSource.PlayOneShot (clickSound);
		buyPanel.gameObject.SetActive (false);
		dialogPanel.gameObject.SetActive (false);

		if (buttonSelected == "SaveMe") {
			onSaveMeClick ();
			return;
		} else if (buttonSelected == "Restart") {
			// timeScale may be 0 from the pause menu, so it is restored before the scene loads.
			Time.timeScale = 1;
			onRestartClick ();
			return;
		} else if (buttonSelected == "Quit") {
			Time.timeScale = 1;
			onHomeClick ();
			return;
		}
	}

	public void onCancelClick() {
		audioSource.PlayOneShot (clickSound);
		rewardAdPanel.gameObject.SetActive (false);
		buyPanel.gameObject.SetActive (false);
		dialogPanel.gameObject.SetActive (false);
	}

	// different pick ups
	void OnTriggerEnter(Collider other){
		// The coin is hidden and its particles stopped, not destroyed. The count is re-read from
		// PlayerPrefs before adding 1, so the stored value stays the source of the balance.
		if(other.CompareTag("Coin")){
			audioSource.PlayOneShot (collectSound);
			MeshRenderer myMesh = other.gameObject.GetComponentInChildren<MeshRenderer>();
			myMesh.enabled = false;
			ParticleSystem ps = other.gameObject.GetComponentInChildren<ParticleSystem>();
			ps.Stop();
			coinsCount = PlayerPrefs.GetInt ("CoinsCount", 0);
			coinsCount += 1;
			PlayerPrefs.SetInt ("CoinsCount", coinsCount);
			fuelText.text = " " + coinsCount;
		}
		if(other.CompareTag("Bomb")) {
			if (!takeOff && freezeTimer <= 0) {
				Debug.Log ("explode");
				Explode (other.gameObject);
			}
		}
		if (other.CompareTag ("Water")) {
			// Water is ignored during takeOff and the protection window. Otherwise it turns on the
			// water braking in rotateBall and the splash particles.
			if (!takeOff && freezeTimer <= 0) {
				isWater = true;
				ParticleSystem ps = rb.gameObject.GetComponentInChildren<ParticleSystem>();
				if(!ps.isPlaying)
					ps.Play();
			}
		}


	}
	void OnTriggerExit(Collider other) {
		if (other.CompareTag ("Water")) {
			if (!takeOff && freezeTimer <= 0) {
				isWater = false;
				justOffWater = false;
				ParticleSystem ps = rb.gameObject.GetComponentInChildren<ParticleSystem>();
				ps.Stop();
			}
		}
	}

	// Explode Colliding with bomb
	void Explode(GameObject bomb) {
		// start explosion
		ParticleSystem ps = bomb.GetComponent<ParticleSystem>();
		AudioSource audio = bomb.GetComponent<AudioSource> ();
		ps.Play();
		// The bomb's own sound follows the ball's mute setting.
		if (!audioSource.mute) {
			audio.Play ();
		}
		// make bomb rendering invisible so it looks as if 'exploded'
		bomb.GetComponent<Renderer>().enabled = false;
		// destroy the bomb once the explosion finishes
		Destroy(bomb, ps.duration);
		onGameOver ();
	}

	//Achievement update
	void updateAchievement() {
		// Every report sends 100 as progress. The success callbacks save AchievedLevel, which
		// Start loads on the next scene.
		Social.ReportProgress (ACHV_1_ID, 100, (bool success) => {
			return;
		} );
		if (distanceTravelled >= ACHV_1_DIST) {
			Social.ReportProgress (ACHV_2_ID, 100, (bool success) => {
				if(success) PlayerPrefs.SetInt ("AchievedLevel", 2);
				return;
			} );
		}
		// Runs of 50 m or more are counted across sessions. The report at this step is sent only
		// after 10 such runs.
		if (distanceTravelled >= ACHV_2_DIST) {
			achv2GamesCount ++;
			PlayerPrefs.SetInt ("Achv2GamesCount", achv2GamesCount);
			if (achv2GamesCount >= ACHV_2_GAMES) {
				Social.ReportProgress (ACHV_2_ID, 100, (bool success) => {
					if(success) PlayerPrefs.SetInt ("AchievedLevel", 3);
					return;
				} );
			}
		}
		if (distanceTravelled >= ACHV_3_DIST) {
			Social.ReportProgress (ACHV_3_ID, 100, (bool success) => {
				if(success) PlayerPrefs.SetInt ("AchievedLevel", 4);
				return;
			} );
		}
		if (distanceTravelled >= ACHV_4_DIST) {
			Social.ReportProgress (ACHV_4_ID, 100, (bool success) => {
				if(success) PlayerPrefs.SetInt ("AchievedLevel", 5);
				return;
			} );
		}
		if (distanceTravelled >= ACHV_5_DIST) {
			Social.ReportProgress (ACHV_5_ID, 100, (bool success) => {
				return;
			} );
		}
	}

	void onGameOver(){
		string heading = "Game Over...\n";
		// A new best is saved right away and changes the heading.
		if (distanceTravelled > maxDistance) {
			maxDistance = distanceTravelled;
			PlayerPrefs.SetFloat ("KeepRollingMaxDistance", maxDistance);
			heading = "!!! New Best Score !!!\n";
		}
		// A run of 400 m or more forces adCount above adCountMax, so the next restart shows an
		// interstitial if one is loaded. A run between 200 and 400 m adds one step.
		if (distanceTravelled >= 400) {
			adCount = adCountMax + 1;
		} else if (distanceTravelled >= 200)
			adCount ++;
		
		// The reward offer appears after more than two scene starts without a video, or after more
		// than one when the record was broken and a video is ready.
		if (rewardAdCount > 2 || (rewardAdCount > 1 && recordBroken && rewardBasedVideo.IsLoaded())) {
			rewardAdCount = 0;
			rewardAdPanel.gameObject.SetActive (true);
		}
		gameOverText.text =  heading + "You travelled " + string.Format ("{0:0.#}", distanceTravelled) + " m";
		updateAchievement ();
		gameOver = true;
		// Deactivating the ball stops its Update, LateUpdate and FixedUpdate until the scene is
		// loaded again.
		gameObject.SetActive (false);
		coinsCount = PlayerPrefs.GetInt ("CoinsCount", 0);
		saveMeButton.gameObject.SetActive (true);
		pauseButton.gameObject.SetActive (false);
		restartButton.gameObject.SetActive (true);
		exitButton.gameObject.SetActive (true);
	}

	public void onRestartClick(){
		// Ad errors are caught and shown as a toast, so the scene still reloads if showing the
		// interstitial throws.
		try {
			isPaused = false;
			audioSource.PlayOneShot (clickSound);
			recordBroken = false;
			gameOver = false;
			if (adCount > adCountMax)
				ShowAd ();
		} catch (UnityException e) {
			showToast.MyShowToastMethod (e.Message);
		} catch (AndroidJavaException e) {
			showToast.MyShowToastMethod (e.Message);
		}
		loadingPanel.gameObject.SetActive (true);
		SceneManager.LoadScene ("MainGame");

	} 

	public void onSaveMeClick() {
		
		int freeConsumed = PlayerPrefs.GetInt ("FreeSaveMeConsumed", 0);
		// The first Save Me is allowed without enough coins but still subtracts 1000. For example,
		// 200 coins becomes −800 in storage, which Start then resets to 0.
		if (coinsCount >= ACHV_5_DIST || freeConsumed == 0) {
			PlayerPrefs.SetInt ("FreeSaveMeConsumed", 1);
			coinsCount -= ACHV_5_DIST;
			PlayerPrefs.SetInt ("CoinsCount", coinsCount);
			takeOff = true;
			offSetDis = distanceTravelled;
			SceneManager.LoadScene ("MainGame");

		}
	}
	private void startBySaveMe() {
		gameOverText.text = String.Empty;
		CamController.dropBall = false;
		audioSource.PlayOneShot (clickSound);
		x = 0; y = -35; 
		// Distance is z divided by distanceFactor, so the plane restarts at the matching z. For
		// example, 40 m gives z 200.
		z = offSetDis * distanceFactor;
	}

	public void onHomeClick() {
		takeOff = false;
		audioSource.PlayOneShot (clickSound);
		loadingPanel.gameObject.SetActive (true);
		SceneManager.LoadScene ("HomeScreen");
	}

	public void onPauseClick() {
		audioSource.PlayOneShot (clickSound);
		isPaused = true;
		onBackPressed ();
	}
	public void onSoundClick() {
		audioSource.PlayOneShot (clickSound);
		// The stored flag is flipped from the current mute state, then read back so the
		// AudioSource and icon match what was saved.
		PlayerPrefs.SetInt ("MuteSound", audioSource.mute ? 0 : 1);
		audioSource.mute = PlayerPrefs.GetInt ("MuteSound", 1) == 1 ? true : false;
		setSoundButtonImg ();
	}
	private void setSoundButtonImg() {
		if (audioSource.mute) {

			soundButton.image.overrideSprite = soundOffImg;
		} else {
			soundButton.image.overrideSprite = soundOnImg;
		}
	}

	public void onResumeClick(){
		audioSource.PlayOneShot (clickSound);
		isPaused = false;
		// Pausing forces mute, so the player's stored choice is restored here.
		audioSource.mute = PlayerPrefs.GetInt ("MuteSound", 0) == 1 ? true : false;
		pauseButton.gameObject.SetActive (true);
		resumeButton.gameObject.SetActive (false);
		restartButton.gameObject.SetActive (false);
		exitButton.gameObject.SetActive (false);
		Time.timeScale = 1;
	}
	public void onBackPressed() {
		if (gameOver) {
			onHomeClick ();
		} else {
			audioSource.PlayOneShot (clickSound);
			audioSource.mute = true;
			// timeScale 0 stops physics and rollBall. rotateBall also returns at once while
			// paused.
			Time.timeScale = 0;
			pauseButton.gameObject.SetActive (false);
			resumeButton.gameObject.SetActive (true);
			restartButton.gameObject.SetActive (true);
			exitButton.gameObject.SetActive (true);
		}
	}

	private void RequestInterstitial() {
		AdRequest request;
		if (HomeScreenController.isRelease) {
			interstitial = new InterstitialAd(interstitialAdUnitId);
			request = new AdRequest.Builder().Build();
		} else {
			interstitial = new InterstitialAd(testInterstitialAdUnitId);
			request = new AdRequest.Builder()
				.AddTestDevice("SIMULATOR")
				.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.Build();
		}
		interstitial.LoadAd(request);
	}
	private void ShowAd() {
		// adCount is reset only when an interstitial is actually shown, so a missed ad is tried
		// again on the next restart.
		if (interstitial != null && interstitial.IsLoaded())
		{
			interstitial.Show();
			adCount = 0;
		}
	}

	private void setDistanceText() {
		if(gameOver) {
			distanceText.text = String.Empty;
		} else {
			// Once the best is passed, textCount is set to 80 and the cheer plays once. The
			// heading then blinks while textCount counts down, going blank on every fourth value.
			if(distanceTravelled > maxDistance) {
				
				if(textCount -- > 0) {
					if(textCount % 4 == 0) {
						gameOverText.text = String.Empty;
					} else {
						gameOverText.text = "!!! New Best Score !!!\n";
					}
					gameOverText.color = Color.cyan;
				}
				if(!recordBroken) {
					textCount = 80;
					audioSource.PlayOneShot (cheerSound);
					recordBroken = true;
				}
			}
			// Distance is not updated below height 4.5, so a falling ball keeps the last distance
			// it reached on the track.
			if (rb.transform.position.y < 4.5)
				return;
			distanceTravelled = rb.transform.position.z / distanceFactor;
			distanceText.text = string.Format ("{0:0.#}", distanceTravelled) + " m";
		}
	}
}
