/*
 * Drives the level scene end to end through Host. Each test sets static values on Constant or
 * saved values through UserRecord, then loads a scene with Host.Start. It feeds taps, swipes,
 * catches and waits through Host.Do and checks the text dump that each call returns. The dump
 * lists texts, shapes with their colour, area and position, the popups showing, buttons, sounds
 * and opened links. Miss and Win are inherited from GameTest; Miss(3) leaves SHOT at 3 /3.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : GameTest {

	[Fact]
	public void ALevelStartsWithItsShotsGoalShapesAndItsHintOnce() {
		// Help state 2 is what Skip stores, so Main opens the level directly. CURRENT_LEVEL is
		// zero-based, so 5 is shown as LEVEL : 06.
		UserRecord.SetHelp(2);
		Constant.CURRENT_LEVEL = 5;
		string level = Host.Start("Main");
		Assert.Contains("texts: LEVEL : 06 | GOAL : 0 /100 | SHOT : 0 /3 | Red pieces must not fall\n", level);
		Assert.Contains("shape 0: GREEN area 4 at (-4, 0)\n shape 1: RED area 4 at (0, 0)\n shape 2: YELLOW area 4 at (4, 0)\n", level);
		// Only green area counts toward the total: three shapes of area 4 give a total of 4, not
		// 12.
		Assert.Equal(4f, Constant.TOTAL_AREA);
		Host.Do("tap Pause");
		// Restart brings the shot count back to zero.
		Assert.Contains("SHOT : 0 /3\n", Host.Do("tap Restart"));
		Constant.MODE = Constant.MODE_HELP;
		Constant.CURRENT_LEVEL = 9;
		// In help mode the level shown is 01 whatever CURRENT_LEVEL holds, here 9.
		Assert.Contains("LEVEL : 01 | GOAL : 0 /100 | SHOT : 0 /3\n", Host.Start("Help"));
	}

	[Fact]
	public void ASwipeUsesAShotSplitsTheShapesItCrossesAndShowsTheCut() {
		Host.Start("Main");
		// A vertical swipe at x = -4 from y 3 to -3 crosses only the green square at (-4, 0). It
		// splits area 4 into two halves of 2, and the new half is appended as shape 3, so the
		// total stays 4.
		string cut = Host.Do("swipe -4 3 -4 -3");
		Assert.Contains("SHOT : 1 /3", cut);
		Assert.Contains("shape 0: GREEN area 2 at (-4, 0)\n shape 1: RED area 4 at (0, 0)\n shape 2: YELLOW area 4 at (4, 0)\n shape 3: GREEN area 2 at (-4, 0)\n cut effect", cut);
		Assert.Equal(4f, Constant.TOTAL_AREA);
		// The cut effect sits at the swipe's end point. It is still listed at 0.34 s and gone by
		// 0.44 s.
		Assert.Contains("cut effect at (-4, -3)", Host.Do("wait 0.24"));
		Assert.Contains("cut effect", Host.Do("wait 0.1"));
		Assert.DoesNotContain("cut effect", Host.Do("wait 0.1"));
	}

	[Fact]
	public void NoCutWhilePausedWithNoShotLeftOrAfterTheResult() {
		Host.Start("Main");
		Host.Do("tap Pause");
		// A swipe while paused spends no shot.
		Assert.Contains("SHOT : 0 /3", Host.Do("swipe -4 3 -4 -3"));
		Host.Do("tap Resume");
		Host.Do("wait 0.2");
		Miss(3);
		string none = Host.Do("swipe -4 3 -4 -3");
		Assert.Contains("SHOT : 3 /3", none);
		Assert.DoesNotContain("shape 3", none);
		Host.Start("Main");
		// Catching red gives the Loss result, after which a swipe spends no shot.
		Host.Do("catch 1");
		Assert.Contains("SHOT : 0 /3", Host.Do("swipe -4 3 -4 -3"));
	}

	[Fact]
	public void CatchingBothGreenHalvesWinsWithThreeStarsAndUnlocksTheNextLevel() {
		Host.Start("Main");
		Host.Do("swipe -4 3 -4 -3");
		// One green half of area 2 out of a total of 4 gives 50 /100.
		Assert.Contains("GOAL : 50 /100", Host.Do("catch 0"));
		string won = Host.Do("catch 2");
		Assert.Contains("showing: Won\n", won);
		Assert.Contains("Next Restart", won);
		// The stars appear one per second, and the won popup's sound plays once for each star.
		Assert.Contains("showing: Won FullStar1\n", Host.Do("wait 1"));
		string stars = Host.Do("wait 1");
		Assert.Contains("showing: Won FullStar1 FullStar2 FullStar3\n", stars);
		Assert.Contains("played: star star", stars);
		// Lock 1 for index 1 unlocks the second level; no missed shot gives the first level 3
		// stars.
		Assert.Equal(1, UserRecord.GetLock(1));
		Assert.Equal(3, UserRecord.GetStar(0));
	}

	[Fact]
	public void FewerUnusedShotsGiveFewerStarsAndTheLastLevelShowsRate() {
		// Index 59 is the last level, so the result offers Rate instead of Next.
		Constant.CURRENT_LEVEL = 59;
		Host.Start("Main");
		Miss(2);
		string won = Win();
		Assert.Contains("Rate Restart", won);
		Assert.DoesNotContain("Next", won);
		Assert.Equal(2, UserRecord.GetStar(59));
		Host.Do("tap Restart");
		Miss(3);
		Win();
		// Two misses before winning gave 2 stars; three give 1, and the lower result overwrites
		// the stored 2.
		Assert.Equal(1, UserRecord.GetStar(59));
	}

	[Fact]
	public void RedLosesTheLevelAndYellowIsOnlyRemoved() {
		Host.Start("Main");
		// Yellow is dropped from the list with no popup.
		string yellow = Host.Do("catch 2");
		Assert.DoesNotContain("YELLOW", yellow);
		Assert.Contains("showing: \n", yellow);
		Assert.Contains("showing: Loss\n", Host.Do("catch 1"));
	}

	[Fact]
	public void AfterTheLastShotStillShapesLoseInTwoSecondsButAMovingOneHoldsItOff() {
		Host.Start("Main");
		Miss(3);
		// listShape holds Transforms; a shape still moving downward keeps the loss from firing
		// during 3 s.
		Rigidbody2D falling = ((Transform) GameManager.instance.listShape[0]).GetComponent<Rigidbody2D>();
		falling.velocity = new Vector2(0f, -3f);
		Assert.Contains("showing: \n", Host.Do("wait 3"));
		falling.velocity = new Vector2(0f, 0f);
		// Once every shape is still, the loss comes between 1.9 and 2.1 s.
		Assert.Contains("showing: \n", Host.Do("wait 1.9"));
		Assert.Contains("showing: Loss\n", Host.Do("wait 0.2"));
	}

	[Fact]
	public void PauseFreezesTimeAndItsButtonsResumeRestartOrLeave() {
		Host.Start("Main");
		Assert.Contains("showing: Pause\n", Host.Do("tap Pause"));
		// Two equal dumps while paused show that no time passes.
		Assert.Equal(Host.Do("wait 1"), Host.Do("wait 1"));
		Assert.Contains("showing: \n", Host.Do("tap Resume"));
		Assert.Equal(1f, Time.timeScale);
		Host.Do("leave");
		Assert.Contains("showing: Pause\n", Host.Do("return"));
		Assert.Contains("showing: \n", Host.Do("tap Restart"));
		Host.Do("tap Pause");
		Assert.StartsWith("[Level]", Host.Do("tap Levels"));
		Host.Start("Main");
		Host.Do("tap Pause");
		Assert.StartsWith("[Home]", Host.Do("tap Home"));
		Host.Start("Main");
		Host.Do("catch 1");
		Host.Do("leave");
		// Returning after a Loss keeps Loss and does not open Pause; in the first tutorial run it
		// opens no Pause at all.
		Assert.Contains("showing: Loss\n", Host.Do("return"));
		Constant.MODE = Constant.MODE_HELP;
		Constant.FLAG_FIRST = true;
		Host.Start("Help");
		Host.Do("leave");
		Assert.DoesNotContain("Pause\n", Host.Do("return"));
	}

	[Fact]
	public void EveryFourthNextShowsAnInterstitialInstead() {
		// With AD_COUNT at 1, the first Next advances and loads an interstitial, the second shows
		// it and stays on level 02, and the third advances.
		Constant.AD_COUNT = 1;
		Host.Start("Main");
		Win();
		string next = Host.Do("tap Next");
		Assert.Contains("LEVEL : 02", next);
		Assert.Contains("interstitial loaded", next);
		Win();
		string ad = Host.Do("tap Next");
		Assert.Contains("LEVEL : 02", ad);
		Assert.Contains("1 shown", ad);
		Assert.Contains("LEVEL : 03", Host.Do("tap Next"));
	}

	[Fact]
	public void TheRatePopupComesEveryTenthResultUntilARatingIsSaved() {
		// With RATE_COUNT at 1, the popup joins the Loss 0.5 s after it. Yes saves rating 1, after
		// which the popup stays away even when the count is set to 1 again.
		Constant.RATE_COUNT = 1;
		Host.Start("Main");
		Host.Do("catch 1");
		Assert.Contains("showing: Loss RatePopup\n", Host.Do("wait 0.5"));
		string rated = Host.Do("tap Yes");
		Assert.Contains("opened: " + Constant.URL_RATE, rated);
		Assert.Contains("showing: Loss\n", rated);
		Assert.Equal(1, UserRecord.GetRate());
		Constant.RATE_COUNT = 1;
		Host.Do("tap Restart");
		Host.Do("catch 1");
		Assert.Contains("showing: Loss\n", Host.Do("wait 0.5"));
	}

	[Fact]
	public void ASpinningPartTurnsClockwiseAtItsSpeed() {
		Host.Start("Main");
		Transform part = Object.FindObjectsOfType<Rotate>()[0].transform;
		float before = part.eulerAngles.z;
		Host.Do("wait 1");
		// Clockwise means z decreases by 90 per second. Adding 360 before % 360 keeps the
		// difference in range when the angle wraps past zero.
		Assert.InRange((before - part.eulerAngles.z + 360f) % 360f, 89.99f, 90.01f);
	}

	[Fact]
	public void TheCameraEffectStaysOneAcrossSceneLoads() {
		Host.Start("Home");
		CameraEffect kept = CameraEffect.instance;
		Host.Do("tap Play");
		// The Home instance survives the load into the Level scene, and no second copy is made.
		Assert.Same(kept, CameraEffect.instance);
		Assert.Single(Object.FindObjectsOfType<CameraEffect>());
	}
}
