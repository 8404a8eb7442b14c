/*
 * Runs the ball shop and tuning screen, keeping all state in PlayerPrefs: the selected ball, a
 * lock flag for each ball, the coin balance, the tuning values and their upgrade caps. Tapping a
 * ball selects it, tapping a mask offers an unlock, and the upgrade buttons offer a higher slider
 * cap. Each offer leaves a price in coinsRequired and a kind in upgradeParam, which onPayClick
 * reads to charge coins and apply the purchase, so it must follow one of them. Next moves from
 * ball selection to tuning and then into MainGame; Back reverses that or returns home.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent (typeof(AudioSource))]
public class Shopping : MonoBehaviour {

	private AudioSource audioSource;
	public AudioClip clickSound;
	public AudioClip unlockSound;
	public GameObject[] balls;
	/// <summary>
	/// Indexed like balls: masks[i] covers locked ball i and is hidden once that ball is unlocked.
	/// </summary>
	public GameObject[] masks;
	public Button nextButton;
	public Button backButton;
	public GameObject ballGroup;
	public GameObject panel;
	public GameObject buyPanel;
	public GameObject dialogPanel;
	public GameObject[] upgradeButtons;
	public Text header;
	public Text details;
	public Text dialog;
	public Text speedText;
	public Text driftText;
	public Text massText;
	public Text coinsText;
	public Slider speedSlider;
	public Slider driftSlider;
	public Slider massSlider;

	/// <summary>
	/// Ball unlocks play the effect at the ball's index; stat upgrades play index 4.
	/// </summary>
	public ParticleSystem[] unlockEffect;
	/// <summary>
	/// Empty means the pending purchase is a ball unlock; otherwise it names the stat being
	/// upgraded.
	/// </summary>
	public string upgradeParam;
	private Animator animator;
	private int coinsRequired;
	
	void Start(){
		audioSource = GetComponent<AudioSource>();
		audioSource.mute = PlayerPrefs.GetInt("MuteSound", 0) ==1 ? true: false;
		panel.SetActive (false);
		nextButton.gameObject.SetActive (true);
		backButton.gameObject.SetActive (true);
		buyPanel.gameObject.SetActive (false);
		dialogPanel.gameObject.SetActive (false);
		// Restores the saved selection, which defaults to ball 0, with its particles and selection
		// animation.
		int selectedBallIndex = PlayerPrefs.GetInt ("BallSelection", 0);
		balls [selectedBallIndex].GetComponent<ParticleSystem> ().Play ();
		Animate (balls [selectedBallIndex], "BallSelectAnim");
		coinsText.text = "" + PlayerPrefs.GetInt ("CoinsCount", 0);
		// Starts at 1, so ball 0 keeps its mask state from the scene. "Ball"+i defaults to 1
		// (locked); 0 means unlocked, and only then is the mask hidden.
		for (int i = 1; i < masks.Length; i++) {
			int status = PlayerPrefs.GetInt("Ball"+i, 1);
			if(status == 0){
				masks[i].SetActive(false);
			}
		}
	}

	void Update () {
		// If the player is on mobile device and back button is pressed
		if(Input.GetKeyDown(KeyCode.Escape)){
			onBackPressed ();
		}

		// Check if there is minimum one touch
		int fingerCount = Input.touchCount;
		// Only the first touch counts, and only on the frame it ends. A raycast of up to 100 units
		// finds what was tapped, so a ball hit selects it and a mask hit opens the unlock offer.
		if (fingerCount > 0)
		{
			//Check if the phase of that touch equals Ended
			if(Input.GetTouch(0).phase == TouchPhase.Ended) {
				
					Touch touch = Input.GetTouch(0);
					Debug.Log("Touch received");
			
				Ray ray = Camera.main.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit, 100))
				{
					for(int i=0; i<balls.Length; i++){
						if(hit.transform.gameObject == balls[i]){
							onStartClick(i);
							break;
						}
					}
			
                	for(int i=0; i<masks.Length; i++){
						if(hit.transform.gameObject == masks[i]){
							onUnlock(i);
							break;
						}
					}
				}
				}
			}
		
	}
	
	/// <summary>
	/// Restores the navigation buttons and closes the buy panel even when the ball is already
	/// selected. Otherwise it moves the animation and particles from the old ball to the new one
	/// and saves the new index.
	/// </summary>
	public void onStartClick(int i){
		audioSource.PlayOneShot (clickSound);
		nextButton.gameObject.SetActive (true);
		backButton.gameObject.SetActive (true);
		buyPanel.gameObject.SetActive (false);
		int selectedBallIndex = PlayerPrefs.GetInt ("BallSelection", 0);
		if (i == selectedBallIndex) {
			return;
		}
		balls [i].GetComponent<Animator> ().enabled = true;
		Animate (balls [i], "BallSelectAnim");
		balls [selectedBallIndex].GetComponent<Animator> ().StopPlayback ();
		balls [selectedBallIndex].GetComponent<Animator> ().enabled = false;
		balls [selectedBallIndex].GetComponent<ParticleSystem> ().Stop ();
		balls [i].GetComponent<ParticleSystem> ().Play ();
		PlayerPrefs.SetInt ("BallSelection", i);
	}

	public void onUnlock(int i){
		// The price is 200 per index, so ball 3 costs 600. It is kept in coinsRequired for
		// onPayClick. upgradeParam is cleared so that onPayClick unlocks the ball.
		coinsRequired = i * 200;
		upgradeParam = string.Empty;
		nextButton.gameObject.SetActive (false);
		backButton.gameObject.SetActive (false);
		int coins = PlayerPrefs.GetInt ("CoinsCount", 0);
		// For ball 3 with 500 coins the price is 600, so the dialog says "You need 100 more coins
		// to unlock".
		if (coinsRequired <= coins) {
			details.text = "Pay "+i*200+" coins to unlock?";
			buyPanel.gameObject.SetActive (true);
		} else {
			dialogPanel.gameObject.SetActive (true);
			dialog.text= "You need "+(coinsRequired - coins)+" more coins to unlock";
		}
	}

	public void onPayClick(){
		// The balance is read again, so the purchase is checked against the current coin count.
		int coins = PlayerPrefs.GetInt ("CoinsCount", 0);
		if (coinsRequired <= coins) {
			buyPanel.gameObject.SetActive (false);
			nextButton.gameObject.SetActive (true);
			backButton.gameObject.SetActive (true);
			dialogPanel.gameObject.SetActive (false);
			//Unlock the ball
			if (upgradeParam.Length > 0) {
					// Each upgrade raises the slider cap by one step and saves it under a
					// Max*Allowed key, which onNextClick reads back.
					if (upgradeParam == "MaxSpeed"){
						speedSlider.maxValue+=2.5f;
						PlayerPrefs.SetFloat("MaxSpeedAllowed", speedSlider.maxValue);
					}else if (upgradeParam == "Drift"){
						driftSlider.maxValue+=0.02f;
						PlayerPrefs.SetFloat("MaxDriftAllowed", driftSlider.maxValue);
					}else if (upgradeParam == "Mass"){
						massSlider.maxValue+=1;
						PlayerPrefs.SetFloat("MaxMassAllowed", massSlider.maxValue);
					}else{
						// An unknown stat name returns here, before any coins are charged.
						return;
					}
					setUpgradeBttons();
					audioSource.PlayOneShot (unlockSound);
					unlockEffect [4].Play ();
					upgradeParam = string.Empty;
			}else{
				// Recovers the ball index from the price set by onUnlock, for example 600 / 200 =
				// 3.
				int ballIndex = coinsRequired/200;
				audioSource.PlayOneShot (unlockSound);
				unlockEffect[ballIndex].Play();
				PlayerPrefs.SetInt("Ball"+ballIndex, 0);
				masks[ballIndex].SetActive(false);
				// Selects the newly unlocked ball straight away.
				onStartClick(ballIndex);
			}
			
			//Deduct number of coins
			PlayerPrefs.SetInt ("CoinsCount", coins - coinsRequired);
			// The last value written is coins - coinsRequired, which matches the saved balance.
			for (int i=coins; i>=(coins-coinsRequired); i--) {
				coinsText.text = "" + i;
			}
		} else{
			// Not enough coins: the buy panel stays as it was and the shortfall dialog is shown
			// instead.
			audioSource.PlayOneShot (clickSound);
			nextButton.gameObject.SetActive (false);
			backButton.gameObject.SetActive (false);
			dialogPanel.gameObject.SetActive (true);
			dialog.text= "You need "+(coinsRequired - coins)+" more coins to unlock";
		}
	}

	public void onCancelClick(){
		audioSource.PlayOneShot (clickSound);
		nextButton.gameObject.SetActive (true);
		backButton.gameObject.SetActive (true);
		buyPanel.gameObject.SetActive (false);
		dialogPanel.gameObject.SetActive (false);
	}

	public void onNextClick(){
		audioSource.PlayOneShot (clickSound);
		// A second Next from the tuning panel loads MainGame. A first Next hides the balls and
		// opens tuning with the saved caps, which default to 15, 0.1 and 6.
		if (panel.activeSelf) {
			panel.SetActive(false);
			header.text = "Loading...";
			nextButton.gameObject.SetActive (false);
			backButton.gameObject.SetActive (false);
			SceneManager.LoadScene ("MainGame");
		} else {
			ballGroup.SetActive(false);
			speedSlider.maxValue = PlayerPrefs.GetFloat("MaxSpeedAllowed", 15.0f);
			driftSlider.maxValue = PlayerPrefs.GetFloat("MaxDriftAllowed", 0.1f);
			massSlider.maxValue = PlayerPrefs.GetFloat("MaxMassAllowed", 6);
			panel.SetActive(true);
			SetBallParamsText();
			SetSliderPosition();
			header.text = "Tune ball";
		}
	}

	public void onBackClick(){
		audioSource.PlayOneShot (clickSound);
		// From tuning, Back returns to ball selection; from ball selection, it goes to the home
		// screen.
		if (panel.activeSelf) {
			ballGroup.SetActive(true);
			panel.SetActive(false);
			header.text = "Select ball";
		} else {
			header.text = "Loading...";
			ballGroup.SetActive(false);
			nextButton.gameObject.SetActive (false);
			backButton.gameObject.SetActive (false);
			onBackPressed();
		}
	}

	/// <summary>
	/// Saves the three slider values under MaxSpeed, Drift and Mass and refreshes their labels.
	/// </summary>
	public void ValueChangeCheck(){
		Debug.Log (speedSlider.value + " "+driftSlider.value + " "+ massSlider.value);
		PlayerPrefs.SetFloat ("MaxSpeed", speedSlider.value);
		PlayerPrefs.SetFloat ("Drift", driftSlider.value);
		PlayerPrefs.SetFloat ("Mass", massSlider.value);
		SetBallParamsText ();
	}

	public void SetBallParamsText(){
		float maxSpeed = PlayerPrefs.GetFloat("MaxSpeed", 14.0f);
		float drift = PlayerPrefs.GetFloat("Drift", 0.08f);
		float mass = PlayerPrefs.GetFloat("Mass", 5);
		// The labels scale the stored values, so the defaults 14, 0.08 and 5 show as 28 m/s, 8 m/s
		// and 100 g.
		speedText.text = "Max Speed: "+string.Format("{0:0.#}",maxSpeed*2) +" m/s";
		driftText.text = "Drift: "+string.Format("{0:0.#}",drift*100) + " m/s";
		massText.text = "Weight: "+string.Format("{0:0.#}",mass*20)+" g";
	}

	public void SetSliderPosition(){
		Debug.Log ("SetSliderPosition called");
		float maxSpeed = PlayerPrefs.GetFloat("MaxSpeed", 14.0f);
		float drift = PlayerPrefs.GetFloat("Drift", 0.08f);
		float mass = PlayerPrefs.GetFloat("Mass", 5);
		speedSlider.value = maxSpeed;
		driftSlider.value = drift;
		massSlider.value = mass;
		setUpgradeBttons ();
	}

	/// <summary>
	/// Hides an upgrade button once its cap is reached. Speed goes from 15 to 25 in four steps of
	/// 2.5, and mass from 6 to 10 in four steps of 1. Nothing in this class shows these buttons
	/// again.
	/// </summary>
	public void setUpgradeBttons(){
		if (speedSlider.maxValue >= 25) {
			upgradeButtons [0].gameObject.SetActive (false);
		}
		if (driftSlider.maxValue >= 0.14f) {
			upgradeButtons [1].gameObject.SetActive (false);
		}
		if(massSlider.maxValue >= 10){
			upgradeButtons[2].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The price tier depends on the current cap, and 500 is used when no tier matches. For
	/// example, a speed cap of 15 costs 100 coins and offers "Increase max speed to 35m/s", from
	/// (15 + 2.5) * 2; a cap of 20 costs 300.
	/// </summary>
	public void onUpgradeClick(string param){
		audioSource.PlayOneShot (clickSound);
		coinsRequired = 500;
		if (param == "MaxSpeed") {
			details.text = "Increase max speed to "+(speedSlider.maxValue + 2.5f) *2 +"m/s ? ";
			if(speedSlider.maxValue < 17.5){
				coinsRequired = 100;
			}else if(speedSlider.maxValue < 20){
				coinsRequired = 200;
			}else if(speedSlider.maxValue < 22.5){
				coinsRequired = 300;
			}else if(speedSlider.maxValue < 25){
				coinsRequired = 500;
			}
		} else if (param == "Drift") {
			details.text = "Increase max drift to "+(driftSlider.maxValue + 0.02f) * 100 +"m/s ? ";
			if(driftSlider.maxValue < 0.12f){
				coinsRequired = 100;
			}else if(driftSlider.maxValue < 0.14f){
				coinsRequired = 200;
			}else if(driftSlider.maxValue < 0.16f){
				coinsRequired = 300;
			}else if(driftSlider.maxValue < 0.18f){
				coinsRequired = 500;
			}
		} else if (param == "Mass") {
			details.text = "Increase max weight to "+(massSlider.maxValue + 1) * 20 +"g ? ";
			if(massSlider.maxValue < 7){
				coinsRequired = 100;
			}else if(massSlider.maxValue < 8){
				coinsRequired = 200;
			}else if(massSlider.maxValue < 9){
				coinsRequired = 300;
			}else if(massSlider.maxValue < 10){
				coinsRequired = 500;
			}
		} else {
			// An unknown name returns with coinsRequired already set to 500, upgradeParam
			// unchanged and no panel shown.
			return;
		}

		upgradeParam = param;
		details.text += "\nPay " + coinsRequired + " coins to upgrade.";
		nextButton.gameObject.SetActive (false);
		backButton.gameObject.SetActive (false);
		int coins = PlayerPrefs.GetInt ("CoinsCount", 0);
		if (coinsRequired <= coins) {
			buyPanel.gameObject.SetActive (true);
		} else {
			dialogPanel.gameObject.SetActive (true);
			dialog.text= "Increase Range\nYou need "+(coinsRequired - coins)+" more coins to upgrade";
		}
	}
	
	public void Animate(GameObject obj, string anim){
		Debug.Log ("Calling Play Animation");
		animator = obj.GetComponent<Animator> ();
		// Restarts the named state from its beginning. The animator is kept in a field, so it
		// refers to the last object animated.
		animator.Play (anim, -1, 0.0f);
	}
	
	public void onBackPressed(){
		audioSource.PlayOneShot (clickSound);
		// Plays the click sound and loads HomeScreen; onBackClick reaches this too, so its click
		// sounds twice.
		SceneManager.LoadScene ("HomeScreen");
	}
}
