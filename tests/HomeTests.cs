/*
 * Checks the home screen through Host: the saved sound, music and vibrate settings, the banner,
 * the Settings and Exit popups with their dark backdrop, the back key order, and where each button
 * leads.
 */
using UnityEngine;
using Xunit;

public class HomeTests : GameTest {

	[Fact]
	public void HomeShowsTheSavedSettingsAndAsksForABanner() {
		UserRecord.SetMusic(0);
		// Music 0 saved before loading shows as Music:off.
		Assert.Contains("banner up", Host.Start("Home"));
		Assert.Contains("Sound:on Music:off Vibrate:on", Host.Do("tap Settings"));
	}

	[Fact]
	public void SettingsOpensWithTheDarkScreenAndCloseClosesBoth() {
		Host.Start("Home");
		Assert.Contains("showing: Screen Setting\n", Host.Do("tap Settings"));
		Assert.Contains("showing: \n", Host.Do("tap Close"));
	}

	[Fact]
	public void TogglesFlipAndSaveTheirSettingAtHomeAndInThePausePopup() {
		Host.Start("Home");
		Host.Do("tap Settings");
		Assert.Contains("Music:off", Host.Do("tap Music"));
		Assert.True(Sound.instance.audioMusic.mute);
		Assert.Contains("Sound:off", Host.Do("tap Sound"));
		// With sound off, Close plays nothing.
		Assert.DoesNotContain("played", Host.Do("tap Close"));
		Host.Start("Main");
		Host.Do("tap Pause");
		Assert.Contains("Vibrate:off", Host.Do("tap Vibrate"));
		// Toggles in Home settings and in the pause popup all save 0 when switched off.
		Assert.Equal(new[] { 0, 0, 0 }, new[] { UserRecord.GetSound(), UserRecord.GetMusic(), UserRecord.GetVibrate() });
	}

	[Fact]
	public void MoreOpensItsLinkAndAboutDropsTheBanner() {
		Host.Start("Home");
		Assert.Contains("opened: " + Constant.URL_MORE, Host.Do("tap More"));
		string about = Host.Do("tap About");
		Assert.StartsWith("[About]", about);
		Assert.Contains("banner down", about);
	}

	[Fact]
	public void BackKeyClosesSettingsFirstThenTogglesTheExitPopup() {
		Host.Start("Home");
		Host.Do("tap Settings");
		// Back first closes Settings, then opens Exit, then closes Exit again.
		Assert.Contains("showing: \n", Host.Do("back"));
		Assert.Contains("showing: Screen Exit\n", Host.Do("back"));
		Assert.Contains("showing: \n", Host.Do("back"));
		Host.Do("back");
		Assert.Contains("showing: \n", Host.Do("tap No"));
		Host.Do("back");
		Assert.Contains("the application quit", Host.Do("tap Yes"));
	}

	[Fact]
	public void PlayOpensLevelSelectAndHelpStartsTheTutorial() {
		Host.Start("Home");
		Assert.StartsWith("[Level]", Host.Do("tap Play"));
		Host.Start("Home");
		string help = Host.Do("tap Help");
		Assert.StartsWith("[Help]", help);
		Assert.Contains("banner down", help);
		// Help also switches the static MODE to help.
		Assert.Equal(Constant.MODE_HELP, Constant.MODE);
	}
}
