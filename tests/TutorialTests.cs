/*
 * Checks the tutorial flow in help mode: the timed hand hints, when a swipe starts to count, how
 * Skip and Home leave it, and how a green catch resets the round.
 */
using Xunit;

public class TutorialTests : GameTest {

	[Fact]
	public void HandsShowTwoSecondsEachThenTheCutIsAllowed() {
		Constant.MODE = Constant.MODE_HELP;
		// Each hand hint lasts 2 s; a swipe before all three have passed spends no shot.
		Assert.Contains("showing: Hand1\n", Host.Start("Help"));
		Assert.Contains("showing: Hand2\n", Host.Do("wait 2"));
		Assert.Contains("showing: Hand3\n", Host.Do("wait 2"));
		Assert.Contains("SHOT : 0 /3", Host.Do("swipe -4 3 -4 -3"));
		Host.Do("wait 2");
		// After the third hint ends, HELP_PRESS is set and a swipe spends a shot.
		Assert.True(MouseInputRepresentationBehaviour.HELP_PRESS);
		Assert.Contains("SHOT : 1 /3", Host.Do("swipe -4 3 -4 -3"));
	}

	[Fact]
	public void SkipStartsLevelOneAndHomeLeavesInGameMode() {
		Host.Start("Level");
		Assert.Contains("Skip", Host.Do("tap 1"));
		string level = Host.Do("tap Skip");
		Assert.StartsWith("[Main]", level);
		Assert.Contains("LEVEL : 01 | GOAL : 0 /100 | SHOT : 0 /3 | Swipe to cut the shapes", level);
		// Skip stores help state 2 and opens level 01.
		Assert.Equal(2, UserRecord.GetHelp());
		Constant.MODE = Constant.MODE_HELP;
		Host.Start("Help");
		Assert.StartsWith("[Home]", Host.Do("tap Home"));
		// Leaving help through Home puts MODE back to game.
		Assert.Equal(Constant.MODE_GAME, Constant.MODE);
	}

	[Fact]
	public void AGreenCatchRaisesTheGoalAndTheTutorialStartsAgainASecondLater() {
		Constant.MODE = Constant.MODE_HELP;
		Host.Start("Help");
		Host.Do("catch 1");
		Host.Do("catch 2");
		string caught = Host.Do("catch 0");
		// Red and yellow catches do not end the tutorial; a green catch reaches 100 /100 with no
		// Won, and red is still listed.
		Assert.Contains("GOAL : 100 /100", caught);
		Assert.Contains("shape 0: RED", caught);
		Assert.DoesNotContain("Won", caught);
		Assert.Contains("GOAL : 100 /100", Host.Do("wait 0.9"));
		// The goal drops back to 0 between 0.9 and 1.1 s after the catch.
		Assert.Contains("GOAL : 0 /100", Host.Do("wait 0.2"));
	}
}
