/*
 * Runs the home screen. It reflects stored sound, music and vibration settings on their buttons,
 * requests a banner ad on start, and opens the settings and exit popups over the shared tempScreen
 * backdrop. Buttons that leave for the Level, Help or About scenes destroy the banner first.
 * BtnHelp also switches MODE to help so the next scene runs the tutorial.
 */
using UnityEngine;

public class HomeEvent : MonoBehaviour {

	/*--------PUBLIC FIELDS--------*/
	public static HomeEvent instance;
	public GameObject tempScreen;
	public GameObject tempSetting;
	public GameObject tempExit;
	public GameObject btnSound;
	public GameObject btnMusic;
	public GameObject btnVibrate;


	/*--------CONSTUCTOR--------*/	
	public HomeEvent() {
			
	}

	/*--------EVENTS--------*/
	void Start() {
		instance = this;

		SoundLogic();
		MusicLogic();
		VibrateLogic();

		Ads.instance.RequestBanner();
	}

	void Update() {
		// The back key closes the settings popup first, else opens or closes the exit popup.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(Constant.FLAG_SETTING) {
				BtnSettingCross();
			}
			else {
				ExitPopup(!Constant.FLAG_EXIT);
			}
		}
	}

	/*--------PRIVATE METHODS--------*/
	void SoundLogic() {
		// Child 1 of each button is the indicator shown while the stored value is nonzero.
		if(UserRecord.GetSound() == 0) {
			btnSound.transform.GetChild(1).gameObject.SetActive(false);
		}
		else {
			btnSound.transform.GetChild(1).gameObject.SetActive(true);
		}
	}

	void MusicLogic() {
		if(UserRecord.GetMusic() == 0) {
			btnMusic.transform.GetChild(1).gameObject.SetActive(false);
		}
		else {
			btnMusic.transform.GetChild(1).gameObject.SetActive(true);
		}
	}

	void VibrateLogic() {
		if(UserRecord.GetVibrate() == 0) {
			btnVibrate.transform.GetChild(1).gameObject.SetActive(false);
		}
		else {
			btnVibrate.transform.GetChild(1).gameObject.SetActive(true);
		}
	}
	
	/*--------PUBLIC METHODS--------*/
	internal void ExitPopup(bool flag) {
		// FLAG_EXIT tracks the exit popup so the back key in Update can toggle it.
		Constant.FLAG_EXIT = flag;
		tempScreen.SetActive(flag);
		tempExit.SetActive(flag);
	}

	public void BtnPlay() {
		Ads.instance.DestroyBanner();
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Application.LoadLevel("Level");
	}

	public void BtnHelp() {
		Ads.instance.DestroyBanner();
		Constant.MODE = Constant.MODE_HELP;
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Application.LoadLevel("Help");
	}

	public void BtnSetting() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		// FLAG_SETTING records that the settings popup is open.
		Constant.FLAG_SETTING = true;
		tempScreen.SetActive(true);
		tempSetting.SetActive(true);
	}

	public void BtnSettingCross() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Constant.FLAG_SETTING = false;
		tempScreen.SetActive(false);
		tempSetting.SetActive(false);
	}

	public void BtnSound() { 
		// Flips the stored value between 0 and 1, then redraws the indicator. The tap sound plays
		// only on the branch that writes 0.
		if(UserRecord.GetSound() == 0) { 
			UserRecord.SetSound(1);
		}
		else {
			UserRecord.SetSound(0);
			Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		}
		SoundLogic();
	}

	public void BtnMusic() { 
		if(UserRecord.GetMusic() == 0) {
			UserRecord.SetMusic(1);
		}
		else {
			UserRecord.SetMusic(0);
			Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		}
		MusicLogic();
	}

	public void BtnVibrate() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		// Unlike sound and music, vibration plays the tap sound before the toggle in either
		// direction.
		if(UserRecord.GetVibrate() == 0) {
			UserRecord.SetVibrate(1);
		}
		else {
			UserRecord.SetVibrate(0);
		}
		VibrateLogic();
	}

	public void BtnMore() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Application.OpenURL(Constant.URL_MORE);
	}

	public void BtnAbout() {
		Ads.instance.DestroyBanner();
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Application.LoadLevel("About");
	}

	public void BtnYes() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Application.Quit();
	}

	public void BtnNo() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		// Closing through ExitPopup also clears FLAG_EXIT, so the next back key press reopens the
		// popup.
		ExitPopup(false);
	}
}
