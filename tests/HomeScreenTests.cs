/*
 * Checks the home screen on its own: what it shows on opening, the sound toggle and its saved
 * MuteSound value, the ways into the shop, the leaderboard sign-in and score report, and quitting.
 */
using Xunit;

public class HomeScreenTests {
	[Fact]
	public void OpenShowsBestScoreCoinsSoundBannerAndPlayGames() {
		Play play = new Play("KeepRollingMaxDistance=12.34;CoinsCount=40");
		// The best score is shown to one decimal, so a saved 12.34 appears as 12.3.
		Assert.Contains("farthestPoint \"Best Score: 12.3 m\"", play.Last);
		Assert.Contains("coinsCount \" 40\"", play.Last);
		Assert.Contains("[soundButton] soundOn", play.Last);
		Assert.Contains("ad: banner shown at Bottom", play.Last);
		Assert.Contains("Play Games: active", play.Last);
		Assert.Contains("[soundButton] soundOff", new Play("MuteSound=1").Last);
	}

	[Fact]
	public void SoundClickTogglesAndSaves() {
		Play play = new Play("", "click onSoundClick");
		Assert.Contains("[soundButton] soundOff", play.Last);
		Assert.True(play.Saved("MuteSound", 1));
		play = new Play("MuteSound=1", "click onSoundClick");
		Assert.Contains("[soundButton] soundOn", play.Last);
		Assert.True(play.Saved("MuteSound", 0));
	}

	[Fact]
	public void StartAndShopGoToTheShop() {
		Play play = new Play("", "click onStartClick", "click onBackClick");
		Assert.Contains("== Shopping", play.Screens[1]);
		Assert.DoesNotContain("banner ad", play.Screens[1]);
		// Splitting on the banner text gives 2 parts only when the banner appears exactly once on
		// the screen after returning from the shop.
		Assert.Equal(2, play.Last.Split("banner ad at Bottom").Length);
		Assert.Contains("== Shopping", new Play("", "click onShoppinglick").Last);
	}

	[Fact]
	public void LeaderboardSignsInOnceReportsTenthsAndOpens() {
		Play play = new Play("KeepRollingMaxDistance=12.34", "click onShowLeaderBoard", "click onShowLeaderBoard");
		Assert.Contains("sign-in succeeded", play.Screens[1]);
		// The score is reported in tenths, so 12.34 becomes 123.
		Assert.Contains("score YOUR_LEADERBOARD_ID 123\n", play.Screens[1]);
		Assert.Contains("toast: Reported score successfully", play.Screens[1]);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID shows 123", play.Screens[1]);
		// The second click opens the leaderboard without signing in again.
		Assert.DoesNotContain("sign-in", play.Screens[2]);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID shows 123", play.Screens[2]);
	}

	[Fact]
	public void LeaderboardOfflineShowsToastAndRetries() {
		Play play = new Play("KeepRollingMaxDistance=12.34", "network off", "click onShowLeaderBoard", "network on", "click onShowLeaderBoard");
		// With the network off, sign-in fails with a toast and no score is sent. After the network
		// is back on, the next click signs in and shows the board.
		Assert.Contains("toast: Network error: Failed to authenticate", play.Screens[2]);
		Assert.DoesNotContain("dialogPanel", play.Screens[2]);
		Assert.DoesNotContain("score YOUR", play.Screens[2]);
		Assert.Contains("sign-in succeeded", play.Screens[4]);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID shows 123", play.Screens[4]);
	}

	[Fact]
	public void ExitAndBackKeyQuit() {
		Assert.Contains("Application.Quit", new Play("", "click onExitClick").Last);
		Assert.Contains("Application.Quit", new Play("", "key escape").Last);
	}
}
