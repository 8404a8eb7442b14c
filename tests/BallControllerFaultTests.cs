/*
 * Each test starts a fresh game process through Play, goes from the home screen into the main game
 * with Game, and sends touches, clicks and frame counts. It then reads the printed screens and the
 * PlayerPrefs text left behind.
 */
using System.Linq;
using Xunit;
using static GameTests;

// The four mended faults of BallController, each through the MainGame scene.
public class BallControllerFaultTests {
	/// <summary>
	/// A touch at (360, 400) starts the roll, and 900 frames are enough to reach the bomb and end
	/// the run.
	/// </summary>
	static readonly string[] ToTheBomb = { "touch 360 400", "frames 900" };

	[Fact]
	public void GameOverReportsAchievementsWhenSignedIn() {
		Play play = new Play("", new[] { "click onShowLeaderBoard" }.Concat(Game(ToTheBomb)).ToArray());
		Assert.Contains("Play Games: progress YOUR_ACHIEVEMENT_1_ID 100\n", play.Last);
		Assert.Contains("Play Games: progress YOUR_ACHIEVEMENT_2_ID 100\n", play.Last);
		Assert.True(play.Saved("Achv2GamesCount", 1) && play.Saved("AchievedLevel", 2));
		// Without the leaderboard click first, the achievement report is refused and the saved
		// AchievedLevel of 1 is kept.
		Play refused = new Play("AchievedLevel=1", Game(ToTheBomb));
		Assert.Contains("Play Games: progress YOUR_ACHIEVEMENT_1_ID 100 refused", refused.Last);
		Assert.True(refused.Saved("AchievedLevel", 1));
	}

	[Fact]
	public void JumpAndCoinsMoveOneSegmentAheadEachTime() {
		Play play = new Play("", Game("touch 360 400", "frames 780"));
		float[] ball = Play.Numbers(play.Last, "ball");
		Assert.True(ball[2] > 290 && ball[2] < 300);
		Assert.Equal(260, Play.Numbers(play.Last, "jump")[2]);
		Assert.Contains("fuelText \" 9\"", play.Last);
	}

	[Fact]
	public void SaveMeWithExactlyThousandCoinsOpensBuyPanel() {
		Assert.Contains("panelText \"Get extra life?\\nPay 1000 coins\"", new Play("CoinsCount=1000", Game("click onButtonClick SaveMe")).Last);
	}

	[Fact]
	public void ResumeWithNothingSavedKeepsSoundOn() {
		Play play = new Play("", Game("touch 360 400", "click onPauseClick", "click onResumeClick", "click onSoundClick"));
		Assert.Contains("sound: clickSound", play.Last);
		Assert.Contains("[soundButton] soundOff", play.Last);
	}
}
