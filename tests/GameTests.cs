/*
 * Plays whole runs of the main game and checks the printed scene: ball, road, coins, bomb, water,
 * jump, falls, game over and camera. Game puts the three clicks leading through the shop's two
 * panels in front of the commands. So Screens[3] is the main game before any added command, and
 * Screens[4] follows the first added one.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// A run starts from the home screen through the shop; a touch at (360, 400) starts the ball rolling.
public class GameTests {
	public static string[] Game(params string[] commands) =>
		new[] { "click onStartClick", "click onNextClick", "click onNextClick" }.Concat(commands).ToArray();

	[Fact]
	public void RunStartsWithSavedBallTuningAndCoins() {
		Play play = new Play("BallSelection=2;CoinsCount=33;MaxSpeed=10", Game("touch 360 400", "frames 300"));
		string start = play.Screens[3];
		Assert.Contains("ball at (0.0, 5.5, 0.0) speed 0.0 ball2", start);
		Assert.Contains("fuelText \" 33\"", start);
		Assert.Contains("  dragHint\n", start);
		Assert.Matches("plane at .* playing PlaneAnimation", start);
		Assert.Matches("rotator1 at .* playing RotatorAnimation", start);
		Assert.Contains("ad: rewarded video loaded", start);
		Assert.DoesNotContain("Panel", start);
		foreach (string button in new[] { "resume", "restart", "exit", "saveMe" }) Assert.DoesNotContain(button + "Button", start);
		// Numbers reads the ball line as [x, y, z, speed, ball number], and a saved MaxSpeed of 10
		// shows as speed 20.
		Assert.Equal(20, Play.Numbers(play.Last, "ball")[3]);
	}

	[Fact]
	public void TouchOnLowerHalfRollsAndSteers() {
		// Screens 5 to 9 follow these commands: the touch at y 900, the touch at y 400, 40 frames,
		// then touches right and left of the centre x 360. Only the touch at y 400 starts the
		// roll.
		Play play = new Play("", Game("frames 10", "touch 360 900", "touch 360 400", "frames 40", "touch 500 400 3", "touch 220 400 5"));
		Assert.Contains("ball at (0.0, 5.5, 0.0) speed 0.0", play.Screens[5]);
		Assert.Contains("  dragHint\n", play.Screens[5]);
		Assert.DoesNotContain("dragHint", play.Screens[6]);
		float[] ball = Play.Numbers(play.Screens[7], "ball");
		Assert.True(ball[2] > 5);
		// The shown distance is the ball's z over 5, and both are rounded to one decimal: z 27.5
		// shows 5.5.
		Assert.Equal((ball[2] / 5).ToString("0.#"), Play.Numbers(play.Screens[7], "distanceText")[0].ToString("0.#"));
		Assert.True(Play.Numbers(play.Screens[8], "ball")[0] > 0.3);
		Assert.True(Play.Numbers(play.Last, "ball")[0] < -0.3);
	}

	[Fact]
	public void PassingTheBestBlinksHeadingAndCheersOnce() {
		Play play = new Play("KeepRollingMaxDistance=2", Game("touch 360 400", "frames 60", "frames 10", "frames 1", "frames 1", "frames 1", "frames 1", "frames 100"));
		Assert.DoesNotContain("cheerSound", play.Screens[5]);
		// Screens 6 to 10 cover the 10 frames and four single frames after the best of 2 is
		// passed. Across them the heading appears both with and without its text.
		string blink = string.Concat(play.Screens.Skip(6).Take(5));
		Assert.Contains("gameOverText \"!!! New Best Score !!!\\n\"", blink);
		Assert.Contains("gameOverText \"\"", blink);
		Assert.Single(Regex.Matches(string.Concat(play.Screens), "cheerSound"));
	}

	[Fact]
	public void RoadMovesTenBehindTheBallAfterEachSegment() {
		Play play = new Play("", Game("touch 360 400", "frames 300", "frames 100"));
		// Right after the touch the road sits at z -10, ten behind the ball's start at 0.
		Assert.Equal(-10, Play.Numbers(play.Screens[4], "road")[2]);
		float[] ball = Play.Numbers(play.Last, "ball"), road = Play.Numbers(play.Last, "road");
		Assert.True(ball[2] > 100 && road[2] > 90 && road[2] < ball[2] - 10);
	}

	[Fact]
	public void CoinsAreCollectedAndSaved() {
		Play play = new Play("CoinsCount=5", Game("touch 360 400", "frames 260"));
		Assert.Contains("fuelText \" 8\"", play.Last);
		Assert.True(play.Saved("CoinsCount", 8));
		Assert.Contains("coin0 at (0.0, 5.5, 80.0) hidden\n", play.Last);
		Assert.Contains("sound: collectSound", play.Last);
	}

	[Fact]
	public void BombExplodesAndEndsTheRun() {
		Play play = new Play("KeepRollingMaxDistance=500", Game("touch 360 400", "frames 890", "frames 60"));
		Assert.Contains("sound: explosionSound", play.Screens[5]);
		Assert.Matches("bomb at .* hidden particles", play.Screens[5]);
		Assert.Contains("gameOverText \"Game Over...\\nYou travelled 69", play.Screens[5]);
		Assert.DoesNotContain("bomb", play.Last);
		Play muted = new Play("MuteSound=1", Game("touch 360 400", "frames 900"));
		Assert.DoesNotContain("explosionSound", muted.Last);
		Assert.Contains("You travelled", muted.Last);
	}

	[Fact]
	public void WaterSplashesAndBrakes() {
		Play play = new Play("", Game("touch 360 400", "frames 480", "frames 170"));
		// After 480 frames the splash is between z 210 and 229 with particles, and the speed has
		// dropped to at most 7. By the last screen the splash is past z 230.
		Assert.Matches(@"splash at \(0.0, 5.5, 2[12]\d.\d\) particles", play.Screens[5]);
		Assert.True(Play.Numbers(play.Screens[5], "ball")[3] <= 7);
		Assert.Matches(@"splash at \(0.0, 5.5, 2[3-9]\d.\d\)\n", play.Last);
	}

	[Fact]
	public void JumpFliesAndLandsWhileTheCameraTilts() {
		Play play = new Play("", Game("touch 360 400", "frames 200", "frames 60"));
		Assert.Contains("sound: flySound", play.Screens[5]);
		Assert.True(Play.Numbers(play.Screens[5], "ball")[1] > 7);
		// The camera line's fourth number is its pitch, which is below the resting 13.5 while the
		// ball is in the air.
		Assert.True(Play.Numbers(play.Screens[5], "camera")[3] < 13.5);
		Assert.Contains("sound: bumpSound", play.Last);
		Assert.Contains("pitch 13.50", play.Last);
	}

	[Fact]
	public void FallingOffTheRoadDropsAndEndsTheRun() {
		Play play = new Play("KeepRollingMaxDistance=100", Game("touch 360 400", "frames 30", "touch 715 630 3", "frames 170"));
		Assert.Contains("sound: dropSound", play.Last);
		Assert.Contains("gameOverText \"Game Over...\\nYou travelled", play.Last);
	}

	[Fact]
	public void GameOverSavesBestShowsButtonsAndOffersVideoFromTheThirdRun() {
		string[] fall = { "touch 360 400", "frames 30", "touch 715 630 3", "frames 170" };
		// Three runs each end in a fall, and the first two are followed by Restart. Screens[7]
		// closes the first run, Screens[12] the second and the last screen the third.
		Play play = new Play("KeepRollingMaxDistance=0.5", Game(fall.Concat(new[] { "click onButtonClick Restart" }).Concat(fall).Concat(new[] { "click onButtonClick Restart" }).Concat(fall).ToArray()));
		Assert.Matches("gameOverText \"!!! New Best Score !!!\\\\nYou travelled 1.\\d m\"", play.Screens[7]);
		// Prepends a made-up best line so that Numbers can read the saved value: with
		// KeepRollingMaxDistance=1.3 saved, it parses "best 1.3" to [1.3].
		Assert.True(Play.Numbers("\n  best " + play.Prefs.Split("KeepRollingMaxDistance=")[1], "best")[0] > 1);
		Assert.DoesNotContain("ball at", play.Screens[7]);
		Assert.DoesNotContain("pauseButton", play.Screens[7]);
		Assert.Contains("[restartButton]\n  [exitButton]\n  [saveMeButton]", play.Screens[7]);
		Assert.DoesNotContain("rewardAdPanel", play.Screens[12]);
		Assert.Contains("gameOverText \"Game Over...", play.Screens[12]);
		Assert.Contains("rewardAdPanel", play.Last);
	}

	[Fact]
	public void SoundClickTogglesInGame() {
		Play play = new Play("", Game("click onSoundClick"));
		Assert.Contains("[soundButton] soundOff", play.Last);
		Assert.True(play.Saved("MuteSound", 1));
	}

	[Fact]
	public void CameraTrailsTheBall() {
		float[] ball = Play.Numbers(new Play("", Game("touch 360 400", "frames 100")).Last, "ball");
		float[] cam = Play.Numbers(new Play("", Game("touch 360 400", "frames 100")).Last, "camera");
		// Ball and camera come from two separate runs with the same commands, so this check relies
		// on runs being repeatable. The camera trails 10 behind and 1.9 above the ball, to one
		// decimal place.
		Assert.Equal(ball[2] - 10, cam[2], 1);
		Assert.Equal(ball[1] + 1.9, cam[1], 1);
	}
}
