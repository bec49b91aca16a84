/*
 * Checks the level select screen, built from saved locks and stars, and what its buttons start.
 */
using Xunit;

public class LevelTests : GameTest {

	[Fact]
	public void LevelSelectShowsTheSavedProgressOnThePageOfTheHighestUnlockedLevel() {
		// On a fresh save only 01 is unlocked; locked levels show as #.
		Assert.Contains("page 1: 01 # #", Host.Start("Level"));
		// Unlocking indices 1 to 20 makes level 21 the highest, which sits on page 2; stars show
		// as asterisks and 22 stays locked.
		for(int i = 1; i <= 20; i++) {
			UserRecord.SetLock(i, 1);
		}
		UserRecord.SetStar(0, 3);
		UserRecord.SetStar(1, 2);
		string screen = Host.Start("Level");
		Assert.Contains("page 2: 01*** 02** 03 04", screen);
		Assert.Contains(" 21 # ", screen);
	}

	[Fact]
	public void LevelButtonStartsTheTutorialUntilItWasSkippedAndALockedOneDoesNothing() {
		// Index 4 unlocks level 5; level 6 stays locked and has no button.
		UserRecord.SetLock(4, 1);
		Host.Start("Level");
		Assert.Contains("buttons: Pause Skip", Host.Do("tap 5"));
		Host.Do("tap Skip");
		Host.Start("Level");
		Assert.Contains("no such button", Host.Do("tap 6"));
		string level = Host.Do("tap 5");
		Assert.StartsWith("[Main]", level);
		Assert.Contains("LEVEL : 05", level);
	}

	[Fact]
	public void HomeGoesBackHome() {
		Host.Start("Level");
		Assert.StartsWith("[Home]", Host.Do("tap Home"));
	}
}
