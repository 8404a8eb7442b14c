/*
 * Runs the home screen. On Start it shows the saved best distance and coin count, restores the
 * mute setting, loads and shows a bottom banner ad, and activates Play Games. The leaderboard
 * button signs the user in when needed, then reports the best distance and opens the leaderboard.
 * The start and shopping buttons both load the Shopping scene, while Escape or the exit button
 * quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GoogleMobileAds.Api;


[RequireComponent (typeof(AudioSource))]
public class HomeScreenController : MonoBehaviour {

	public Button startButton;
	public Button exitButton;
	public Button soundButton;
	public Button viewLeaderboardButton;
	public GameObject dialogPanel;
	public Sprite soundOnImg;
	public Sprite soundOffImg;
	public Text farthestPoint;
	public Text coinsCount;
	/// <summary>
	/// Selects between the release and test ad unit IDs, and turns Play Games debug logging off
	/// when true.
	/// </summary>
	public static bool isRelease = true;

	private BannerView bannerView;
	private AudioSource audioSource;
	public AudioClip clickSound;
	private InterstitialAd interstitial;
	public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	/// <summary>
	/// Set from authentication callbacks; once true, onShowLeaderBoard skips signing in again.
	/// </summary>
	private bool isUserAuthentic;
	private string testBannerAdUnitId = "ca-app-pub-3940256099942544/6300978111";
	private string bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
	private string testInterstitialAdUnitId =  "ca-app-pub-3940256099942544/1033173712";
	private string interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private ShowToast showToast = new ShowToast();

	// Use this for initialization
	void Start () {
		// Puts the saved best into BallController's static field, which submitScoreAndDisplayRank
		// reads later. It is 0 when nothing is saved.
		BallController.maxDistance = PlayerPrefs.GetFloat("KeepRollingMaxDistance", 0.0f);
		dialogPanel.SetActive (false);
		// "{0:0.#}" keeps at most one decimal, so 12.34 shows as "Best Score: 12.3 m".
		farthestPoint.text = "Best Score: " + string.Format("{0:0.#}",BallController.maxDistance)+ " m";
		coinsCount.text =  " " +PlayerPrefs.GetInt("CoinsCount", 0);
		audioSource = GetComponent<AudioSource>();
		// A stored 1 means muted; the absent default 0 means sound on.
		audioSource.mute = PlayerPrefs.GetInt("MuteSound", 0) ==1 ? true: false;
		setSoundButtonImg ();
		// RequestBanner must run before ShowAd, because ShowAd uses the bannerView it creates.
		RequestBanner();
		ShowAd ();
		InitPlayGamesService ();
	}


	private void InitPlayGamesService(){
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.RequireGooglePlus()
				.Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = !isRelease;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
	}

	private void AuthenticateUser(){

		Social.Active.localUser.Authenticate( 
			(bool success) => {

				isUserAuthentic = success;
			});
	}

	private void GetPlayerStats(){
		PlayGamesLocalUser user = (PlayGamesLocalUser) Social.localUser;

		// gets the extended player stats
		user.GetStats ( (CommonStatusCodes rc, PlayerStats stats) => {
			if (rc <= CommonStatusCodes.Success && stats.HasDaysSinceLastPlayed()) {
			}
		});
	}

	public void submitScoreAndDisplayRank(){
		// Scores are tenths of a metre, truncated: 12.34 becomes 12.35 * 10 = 123.5, reported as
		// 123. The added 0.01 lifts a value like 12.3 that is stored slightly low back to 123.
		long score = (long) (((BallController.maxDistance + 0.01)) * 10);
		Social.ReportScore (score, LEADERBOARD_ID, (bool success2) => {
			// A toast appears either way, but the leaderboard opens only after a successful
			// report.
			showToast.MyShowToastMethod(success2 ? "Reported score successfully" : "Failed to report score");
			if(success2){
				PlayGamesPlatform.Instance.ShowLeaderboardUI(LEADERBOARD_ID);
			}
		});
	}

	public void onShowLeaderBoard(){
		audioSource.PlayOneShot(clickSound);
		if (!isUserAuthentic) {
			// The dialog panel stays up while sign-in is pending and is hidden when the callback
			// runs, whether it succeeded or not.
			dialogPanel.SetActive (true);
			Social.Active.localUser.Authenticate( 
				(bool success) => {
					dialogPanel.SetActive (false);
					if (!success) {
						showToast.MyShowToastMethod("Network error: Failed to authenticate");
						return;
					}
						isUserAuthentic = success;
						submitScoreAndDisplayRank();
					});
		}else{
			submitScoreAndDisplayRank ();
		}
	}
	
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}

	// The banner is a native view that outlives the scene, so it goes with the home screen.
	void OnDestroy () {
		bannerView.Destroy ();
	}

	//Toggles mute and updates the sound button image
	public void onSoundClick(){
		audioSource.PlayOneShot (clickSound);
		// Stores the opposite of the current mute state and then reads it back. For example,
		// unmuted becomes 1, so mute turns true.
		PlayerPrefs.SetInt("MuteSound", audioSource.mute ? 0: 1);
		audioSource.mute = PlayerPrefs.GetInt("MuteSound", 1) ==1 ? true: false;
		setSoundButtonImg ();
	}

	private void setSoundButtonImg(){
		if (audioSource.mute) {
			soundButton.image.overrideSprite = soundOffImg;
		} else {
			soundButton.image.overrideSprite = soundOnImg;
		}
	}

	public void onShoppinglick(){
		audioSource.PlayOneShot (clickSound);
		dialogPanel.SetActive (true);
		// Shows the dialog panel while the Shopping scene loads; onStartClick does the same.
		SceneManager.LoadScene ("Shopping");
	}

	public void onStartClick(){
		audioSource.PlayOneShot (clickSound);
		dialogPanel.SetActive (true);
		SceneManager.LoadScene ("Shopping");
	}

	public void onExitClick(){
		audioSource.PlayOneShot (clickSound);
		Application.Quit ();
	}

	private void RequestBanner()
	{
		string adUnitId;
		AdRequest request;
		// A release build sends an empty request to the real unit. Otherwise the test unit is
		// used, with the simulator and one device registered as test devices.
		if (isRelease) {
			adUnitId = bannerAdUnitId;
			// Create a banner at the bottom of the screen.
			bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
			// Create an empty ad request.
			request = new AdRequest.Builder ().Build ();
		} else {
			adUnitId = testBannerAdUnitId;
			bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
			request = new AdRequest.Builder ().AddTestDevice ("SIMULATOR")
				// My test device.
				.AddTestDevice ("YOUR_TEST_DEVICE_ID")
				.Build ();
		}
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}

	/// <summary>
	/// Builds and loads an interstitial the same way RequestBanner builds the banner, choosing the
	/// release or test unit by isRelease.
	/// </summary>
	private void RequestInterstitial()
	{
		string adUnitId;
		AdRequest request;
		if (isRelease) {
			adUnitId = interstitialAdUnitId;
			interstitial = new InterstitialAd(adUnitId);
			// Create an empty ad request.
			request = new AdRequest.Builder().Build();
		} else {
			adUnitId = testInterstitialAdUnitId;
			interstitial = new InterstitialAd(adUnitId);
			request = new AdRequest.Builder ().AddTestDevice ("SIMULATOR")
				// My test device.
				.AddTestDevice ("YOUR_TEST_DEVICE_ID")
				.Build ();
		}
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}
	
	void ShowAd()
	{
		// Depends on RequestBanner having already assigned bannerView.
		bannerView.Show ();
	}
}
