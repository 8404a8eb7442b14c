/*
 * Drives the in-run menus of the main game through Play. These are pause and resume, restart and
 * quit with their confirm panel, the extra life and its plane ride, the rewarded video and
 * interstitial ads, and the way home. With Game in front, Screens[4] follows the first added
 * command.
 */
using System.Linq;
using Xunit;
using static GameTests;

// Pause, restart, quit, save-me, the ads and home, in the main game.
public class RunMenuTests {
	/// <summary>
	/// Starts the roll, and 30 frames later a touch at x 715 steers off the road. The last 170
	/// frames end the run, so the screen after the fourth of these commands is the game over.
	/// </summary>
	static readonly string[] Fall = { "touch 360 400", "frames 30", "touch 715 630 3", "frames 170" };

	[Fact]
	public void PauseStopsTimeAndMutesResumeRestores() {
		Play play = new Play("MuteSound=0", Game("touch 360 400", "frames 20", "click onPauseClick", "frames 20", "click onResumeClick", "click onSoundClick", "frames 5"));
		string paused = play.Screens[6], still = play.Screens[7];
		Assert.Contains("[resumeButton]\n  [restartButton]\n  [exitButton]", paused);
		Assert.DoesNotContain("pauseButton", paused);
		// Screens 6 and 7 are the pause and the screen 20 frames later, and the ball's z must be
		// the same on both.
		Assert.Equal(Play.Numbers(paused, "ball")[2], Play.Numbers(still, "ball")[2]);
		// Screen 8 is the resume, which plays no sound, and screen 9 is the sound click, which
		// plays clickSound.
		Assert.DoesNotContain("sound:", play.Screens[8]);
		Assert.Contains("[pauseButton]", play.Screens[8]);
		Assert.DoesNotContain("resumeButton", play.Screens[8]);
		Assert.Contains("sound: clickSound", play.Screens[9]);
		Assert.True(Play.Numbers(play.Last, "ball")[2] > Play.Numbers(still, "ball")[2]);
		Assert.Contains("[resumeButton]", new Play("", Game("touch 360 400", "key escape")).Last);
	}

	[Fact]
	public void RestartAndQuitActAtOnceBeforeTouchAndAskDuringRun() {
		// Before the first touch, Restart and Quit act without asking. After the touch each one
		// asks first, and Cancel closes the panel.
		Assert.Contains("ad: interstitial loaded", new Play("", Game("click onButtonClick Restart")).Last);
		Assert.Contains("== HomeScreen", new Play("", Game("click onButtonClick Quit")).Last);
		Play play = new Play("", Game("touch 360 400", "click onButtonClick Restart", "click onCancelClick", "click onButtonClick Restart", "click onYesClick"));
		Assert.Contains("panelText \"Are you sure you want to\\n restart the game ?\"", play.Screens[5]);
		Assert.DoesNotContain("buyPanel", play.Screens[6]);
		Assert.Contains("ad: interstitial loaded", play.Last);
		Assert.Contains("ball at (0.0, 5.5, 0.0)", play.Last);
		play = new Play("", Game("touch 360 400", "click onButtonClick Quit", "click onYesClick"));
		Assert.Contains("panelText \"Are you sure you want to\\n quit the game ?\"", play.Screens[5]);
		Assert.Contains("== HomeScreen", play.Last);
	}

	[Fact]
	public void SaveMeAsksForCoinsOrSaysShortfallUnknownDoesNothing() {
		Assert.Contains("panelText \"Get extra life?\\nPay 1000 coins\"", new Play("CoinsCount=1500", Game("click onButtonClick SaveMe")).Last);
		Play play = new Play("CoinsCount=400", Game("click onButtonClick SaveMe", "click onCancelClick", "click onButtonClick Foo"));
		// The shortfall is the 1000-coin price less the 400 held, which gives 600.
		Assert.Contains("dialog \"You need 600 more coins\\n to get extra life\"", play.Screens[4]);
		Assert.DoesNotContain("Panel", play.Last);
	}

	[Fact]
	public void SaveMeRunCarriesTheBallOnThePlaneAndDropsItAtTheSameDistance() {
		Play play = new Play("CoinsCount=300", Game(Fall.Concat(new[] { "click onButtonClick SaveMe", "click onYesClick", "frames 300", "frames 40", "touch 360 400", "frames 60", "frames 60", "frames 1", "frames 1", "frames 1", "frames 1" }).ToArray()));
		string gameOver = play.Screens[7], carried = play.Screens[10], waiting = play.Screens[11];
		// Screen 7 is the first game over, 10 the plane ride 300 frames after accepting, 11 the
		// wait for a tap and 13 the drop.
		float distance = Play.Numbers(gameOver, "gameOverText")[0];
		Assert.True(play.Saved("CoinsCount", 0) && play.Saved("FreeSaveMeConsumed", 1));
		float[] plane = Play.Numbers(carried, "plane"), camera = Play.Numbers(carried, "camera"), ball = Play.Numbers(carried, "ball");
		// The plane carries the ball at the run's end point, with z five times the metres shown.
		// For example, 12 m puts the plane at z 60, the camera at 38 and the ball 0.4 below the
		// plane.
		Assert.Equal(distance * 5, plane[2], 0);
		Assert.Equal(plane[2] - 22, camera[2], 1);
		Assert.Equal(plane[1] - 0.4, ball[1], 1);
		Assert.Contains("saveMeText \"Tap on screen to drop ball\"", waiting);
		Assert.Contains("sound: windSound", waiting);
		Assert.Contains("sound: dropSound", play.Screens[13]);
		Assert.Contains("RGBA(1, 1, 1, 1)", string.Concat(play.Screens.Skip(13)));
		Assert.True(Play.Numbers(play.Last, "distanceText")[0] >= distance);
		Assert.Contains("[pauseButton]", play.Last);
		// The free save-me is marked used and 999 coins is below the 1000 price, so the click
		// leaves the game over and the coins unchanged.
		Play refused = new Play("CoinsCount=999;FreeSaveMeConsumed=1", Game(Fall.Concat(new[] { "click onSaveMeClick" }).ToArray()));
		Assert.Contains("You travelled", refused.Last);
		Assert.True(refused.Saved("CoinsCount", 999));
	}

	[Fact]
	public void RewardedVideoWatchedStartsSaveMeRunClosedEndsAgain() {
		// A restart before the first touch begins a second run without asking, and that run ends
		// in a fall. Its game over at Screens[8] offers the rewarded video.
		string[] secondRunWithBest = Game(new[] { "click onButtonClick Restart", "touch 360 400", "frames 60", "touch 715 630 3", "frames 170" });
		Play watched = new Play("KeepRollingMaxDistance=1", secondRunWithBest.Concat(new[] { "click PlayRewardedVideo", "frames 2" }).ToArray());
		Assert.Contains("rewardAdPanel", watched.Screens[8]);
		Assert.Contains("ad: rewarded video watched to the end", watched.Screens[9]);
		Assert.Matches(@"plane at \(0.0, -3\d", watched.Last);
		Play closed = new Play("KeepRollingMaxDistance=1", new[] { "video close" }.Concat(secondRunWithBest).Concat(new[] { "click PlayRewardedVideo" }).ToArray());
		Assert.Contains("ad: rewarded video closed early", closed.Last);
		Assert.Contains("gameOverText \"Game Over...\\nYou travelled", closed.Last);
		Assert.DoesNotContain("rewardAdPanel", closed.Last);
		// With the network off and two restarts, the third run's game over still offers the video,
		// but playing it gives a loading error.
		Play none = new Play("", new[] { "network off" }.Concat(Game("click onButtonClick Restart", "click onButtonClick Restart")).Concat(Fall).Concat(new[] { "click PlayRewardedVideo" }).ToArray());
		Assert.Contains("rewardAdPanel", none.Screens[none.Screens.Length - 2]);
		Assert.Contains("toast: Error loading video", none.Last);
	}

	[Fact]
	public void InterstitialLoadsFromTheSecondRunAndShowsOnRestart() {
		Play play = new Play("", Game("click onButtonClick Restart", "click onButtonClick Restart"));
		// No interstitial is loaded in the first run. The first restart loads one, and the second
		// restart shows it without loading another.
		Assert.DoesNotContain("interstitial", play.Screens[3]);
		Assert.Contains("ad: interstitial loaded", play.Screens[4]);
		Assert.Contains("ad: interstitial shown", play.Last);
		Assert.DoesNotContain("interstitial loaded", play.Last);
	}

	[Fact]
	public void HomeShowsTheBestScore() {
		Play play = new Play("KeepRollingMaxDistance=0.5", Game(Fall.Concat(new[] { "click onHomeClick" }).ToArray()));
		Assert.Contains("== HomeScreen", play.Last);
		Assert.Matches("farthestPoint \"Best Score: 1.\\d m\"", play.Last);
	}
}
