using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a fresh install: no saved settings or progress, and the statics at rest.
/// </summary>
public abstract class GameTest {

	protected GameTest() {
		PlayerPrefs.DeleteAll();
		Constant.MODE = Constant.MODE_GAME;
		Constant.CURRENT_LEVEL = 0;
		Constant.RATE_COUNT = 10;
		Constant.AD_COUNT = 3;
		Constant.FLAG_FIRST = Constant.FLAG_SETTING = Constant.FLAG_EXIT = false;
		Ads.instance = new Ads();
		Application.quit = false;
	}

	// Swipes where no shape is: each swipe only uses a shot.
	protected static void Miss(int shots) {
		for(int i = 0; i < shots; i++) {
			Host.Do("swipe 0 5 1 5");
		}
	}

	// Cuts the green square in two and catches both halves, which wins the level with 3 stars.
	protected static string Win() {
		Host.Do("swipe -4 3 -4 -3");
		Host.Do("catch 0");
		return Host.Do("catch 2");
	}
}
