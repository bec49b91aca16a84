using UnityEngine;

/// <summary>
/// Saved settings and progress on PlayerPrefs. On a first run sound, music and vibrate are on,
/// level index 0 is unlocked, and there are no stars, no rating and no tutorial step.
/// </summary>
public static class UserRecord {

	/*--------SETTINGS--------*/
	public static int GetHelp() {
		return PlayerPrefs.GetInt("HELP", 0);
	}

	public static void SetHelp(int value) {
		PlayerPrefs.SetInt("HELP", value);
	}

	public static int GetSound() {
		return PlayerPrefs.GetInt("SOUND", 1);
	}

	public static void SetSound(int value) {
		PlayerPrefs.SetInt("SOUND", value);
	}

	public static int GetMusic() {
		return PlayerPrefs.GetInt("MUSIC", 1);
	}

	public static void SetMusic(int value) {
		PlayerPrefs.SetInt("MUSIC", value);
	}

	public static int GetVibrate() {
		return PlayerPrefs.GetInt("VIBRATE", 1);
	}

	public static void SetVibrate(int value) {
		PlayerPrefs.SetInt("VIBRATE", value);
	}

	public static int GetRate() {
		return PlayerPrefs.GetInt("RATE", 0);
	}

	public static void SetRate(int value) {
		PlayerPrefs.SetInt("RATE", value);
	}


	/*--------PROGRESS--------*/
	public static int GetLock(int level) {
		return PlayerPrefs.GetInt("LOCK" + level, level == 0 ? 1 : 0);
	}

	public static void SetLock(int level, int value) {
		PlayerPrefs.SetInt("LOCK" + level, value);
	}

	public static int GetStar(int level) {
		return PlayerPrefs.GetInt("STAR" + level, 0);
	}

	public static void SetStar(int level, int value) {
		PlayerPrefs.SetInt("STAR" + level, value);
	}
}
