/*
 * Drives the ball shop through Play, and each play starts with the home screen's start click. It
 * covers ball selection with masks on locked balls, paying to unlock, the tuning panel with its
 * sliders and paid ceiling upgrades, and the ways back home or into the game.
 */
using Xunit;

// The shop opens from the home screen's start button; a touch at x 360 reaches ball 2, at 527 ball 3 or its mask.
public class ShopTests {
	const string Shop = "click onStartClick";

	[Fact]
	public void OpenShowsCoinsSelectedBallAndMasksOfLockedBalls() {
		string screen = new Play("CoinsCount=70;Ball2=0;BallSelection=2", Shop).Last;
		Assert.Contains("coinsText \"70\"", screen);
		Assert.Contains("  ball2 particles playing BallSelectAnim\n", screen);
		Assert.Contains("  ball0 at (-3.0, 0.0, 0.0)\n", screen);
		// Ball2 saved as 0 leaves ball 2 without a mask, while balls 1 and 3 have no such key and
		// show masks.
		Assert.DoesNotContain("mask2", screen);
		Assert.Contains("mask1", screen);
		Assert.Contains("mask3", screen);
	}

	[Fact]
	public void TouchSelectsBallAndTouchOnSelectedOnlyRestoresButtons() {
		// Screens 2 to 4 come from these touches. The first selects ball 2, the second touches
		// locked ball 3 and hides the next button, and the third touches the already selected ball
		// 2, which only brings the buttons back.
		Play play = new Play("Ball2=0;CoinsCount=700", Shop, "touch 360 640", "touch 527 640", "touch 360 640");
		Assert.Contains("  ball2 particles playing BallSelectAnim\n", play.Screens[2]);
		Assert.Contains("  ball0 at (-3.0, 0.0, 0.0)\n", play.Screens[2]);
		Assert.True(play.Saved("BallSelection", 2));
		Assert.DoesNotContain("[nextButton]", play.Screens[3]);
		Assert.DoesNotContain("buyPanel", play.Screens[4]);
		Assert.Contains("[nextButton]", play.Screens[4]);
		Assert.Contains("  ball2 particles playing BallSelectAnim\n", play.Screens[4]);
	}

	[Fact]
	public void UnlockPaysHidesMaskAndSelects() {
		Play play = new Play("CoinsCount=700", Shop, "touch 527 640", "click onPayClick");
		// Unlocking ball 3 costs 600, so 700 coins leave 100, and the ball is saved as Ball3=0 and
		// selected.
		Assert.Contains("details \"Pay 600 coins to unlock?\"", play.Screens[2]);
		Assert.Contains("coinsText \"100\"", play.Last);
		Assert.DoesNotContain("mask3", play.Last);
		Assert.Contains("ball3 at (1.5, 0.0, 0.0) particles playing BallSelectAnim", play.Last);
		Assert.True(play.Saved("CoinsCount", 100) && play.Saved("Ball3", 0) && play.Saved("BallSelection", 3));
		// A cancelled upgrade offer must leave no ceiling behind: 1000 less 600 leaves 400, and
		// MaxSpeedAllowed stays unsaved.
		play = new Play("CoinsCount=1000", Shop, "click onNextClick", "click onUpgradeClick MaxSpeed", "click onCancelClick", "click onBackClick", "touch 527 640", "click onPayClick");
		Assert.DoesNotContain("mask3", play.Last);
		Assert.True(play.Saved("CoinsCount", 400) && play.Saved("Ball3", 0) && !play.Prefs.Contains("MaxSpeedAllowed"));
	}

	[Fact]
	public void UnlockWithTooFewCoinsSaysShortfallAndCancelCloses() {
		Play play = new Play("CoinsCount=500", Shop, "touch 527 640", "click onCancelClick");
		// 500 coins against the 600 price gives a shortfall of 100.
		Assert.Contains("dialog \"You need 100 more coins to unlock\"", play.Screens[2]);
		Assert.DoesNotContain("dialogPanel", play.Last);
		Assert.Contains("[nextButton]", play.Last);
		Assert.Contains("mask3", play.Last);
	}

	[Fact]
	public void TunePanelShowsSavedTuningAndSlidersSaveWithinCeiling() {
		// Speeds are shown doubled in m/s, so 18 reads 36 and 12 reads 24. A slide to 30 stops at
		// the saved ceiling of 20.
		Play play = new Play("MaxSpeedAllowed=20;MaxSpeed=18", Shop, "click onNextClick", "slide speed 12", "slide speed 30");
		Assert.Contains("header \"Tune ball\"", play.Screens[2]);
		Assert.DoesNotContain("ball0", play.Screens[2]);
		Assert.Contains("speedSlider 18 (max 20)", play.Screens[2]);
		Assert.Contains("speedText \"Max Speed: 36 m/s\"", play.Screens[2]);
		Assert.Contains("speedText \"Max Speed: 24 m/s\"", play.Screens[3]);
		Assert.Contains("speedSlider 20 (max 20)", play.Last);
		Assert.True(play.Saved("MaxSpeed", 20));
	}

	[Fact]
	public void UpgradeRaisesCeilingForTieredPrice() {
		Play play = new Play("CoinsCount=150", Shop, "click onNextClick", "click onUpgradeClick MaxSpeed", "click onPayClick");
		// With no ceiling saved, the offer is 17.5, shown doubled as 35m/s, for 100 coins, which
		// leaves 50.
		Assert.Contains("details \"Increase max speed to 35m/s ? \\nPay 100 coins to upgrade.\"", play.Screens[3]);
		Assert.Contains("speedSlider 14 (max 17.5)", play.Last);
		Assert.True(play.Saved("MaxSpeedAllowed", 17.5) && play.Saved("CoinsCount", 50));
	}

	[Fact]
	public void UpgradeShortfallUnknownParameterAndCaps() {
		Play play = new Play("CoinsCount=50;MaxMassAllowed=8", Shop, "click onNextClick", "click onUpgradeClick Mass", "click onCancelClick", "click onUpgradeClick Foo");
		// The Mass upgrade from a ceiling of 8 costs 300 here, which is 250 more than the 50 held.
		Assert.Contains("dialog \"Increase Range\\nYou need 250 more coins to upgrade\"", play.Screens[3]);
		Assert.DoesNotContain("Panel", play.Last);
		Assert.Contains("[nextButton]", play.Last);
		// With every ceiling at these values, no upgrade button is shown.
		string capped = new Play("MaxSpeedAllowed=25;MaxDriftAllowed=0.14;MaxMassAllowed=10", Shop, "click onNextClick").Last;
		Assert.DoesNotContain("Upgrade]", capped);
	}

	[Fact]
	public void NextLoadsGameAndBackClosesPanelOrGoesHome() {
		Assert.Contains("== MainGame", new Play("", Shop, "click onNextClick", "click onNextClick").Last);
		// The first Back closes the tuning panel and returns to ball selection, and a second Back
		// goes home.
		Play play = new Play("", Shop, "click onNextClick", "click onBackClick", "click onBackClick");
		Assert.Contains("header \"Select ball\"", play.Screens[3]);
		Assert.Contains("ball0", play.Screens[3]);
		Assert.Contains("== HomeScreen", play.Last);
		Assert.Contains("== HomeScreen", new Play("", Shop, "key escape").Last);
	}
}
