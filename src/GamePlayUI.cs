/*
 * Drives the play scene's HUD and popups and turns button presses into scene changes. GameManager
 * and BaseCollider call SetLevel, SetGoal, SetShot and SetResult as state changes. SetGoal can
 * itself declare a win and call SetResult, which scores the level, opens the won or lost panel and
 * counts down to a rate prompt. The Btn methods pause and resume through Time.timeScale and
 * GAME_STATUS, load other scenes, toggle settings stored in UserRecord, and pace interstitials
 * through AD_COUNT.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayUI : MonoBehaviour {
	
	/*--------PUBLIC FIELDS--------*/
	public static GamePlayUI instance = null;
	public Text[] textHUD;
	public Text[] textHelp;
	public Text text;
	public Transform[] tempStar;
	public GameObject tempPause;
	public GameObject tempLoss;
	public GameObject tempWon;
	public GameObject tempRate;
	public GameObject btnSound;
	public GameObject btnMusic;
	public GameObject btnVibrate;
	public GameObject btnNext;
	public GameObject btnRate;


	/*--------CONSTUCTOR--------*/
	public GamePlayUI() {

	}

	/*--------EVENTS--------*/
	void Awake() {	
		instance = this;
		if(Constant.MODE == Constant.MODE_GAME) {
			SoundLogic();
			MusicLogic();
			VibrateLogic();

			HelpLogic();
		}
	}

	/*--------PRIVATE METHODS--------*/
	void HelpLogic() {
		// Each stored stage shows its tip once, at level indices 0, 5 and 10 in turn, and then
		// advances the stage; any other stage or level shows nothing.
		switch(UserRecord.GetHelp()) {
		case 1:
			if(Constant.CURRENT_LEVEL == 0) {
				textHelp[0].gameObject.SetActive(true);
				UserRecord.SetHelp(2);
			}
			break;
		case 2:
			if(Constant.CURRENT_LEVEL == 5) {
				textHelp[1].gameObject.SetActive(true);
				UserRecord.SetHelp(3);
			}
			break;
		case 3:
			if(Constant.CURRENT_LEVEL == 10) {
				textHelp[2].gameObject.SetActive(true);
				UserRecord.SetHelp(4);
			}
			break;
		}
	}

	private void SoundLogic() {
		if(UserRecord.GetSound() == 0) {
			// Child 1 of each settings button is the indicator shown while the stored value is
			// nonzero.
			btnSound.transform.GetChild(1).gameObject.SetActive(false);
		}
		else {
			btnSound.transform.GetChild(1).gameObject.SetActive(true);
		}
	}

	private void MusicLogic() {
		if(UserRecord.GetMusic() == 0) {
			btnMusic.transform.GetChild(1).gameObject.SetActive(false);
		}
		else {
			btnMusic.transform.GetChild(1).gameObject.SetActive(true);
		}
	}

	private void VibrateLogic() {
		if(UserRecord.GetVibrate() == 0) {
			btnVibrate.transform.GetChild(1).gameObject.SetActive(false);
		}
		else {
			btnVibrate.transform.GetChild(1).gameObject.SetActive(true);
		}
	}
	
	/*--------PUBLIC METHODS--------*/
	internal void SetLevel() {
		if(Constant.MODE == Constant.MODE_HELP) {
			textHUD[0].text = "LEVEL : " + (1).ToString("00");
		}
		else {
			textHUD[0].text = "LEVEL : " + (Constant.CURRENT_LEVEL + 1).ToString("00");
		}
	}

	internal void SetGoal() {
		// Rounds to two decimals, so 33.3333 becomes 33.33, then caps the value at 100.
		Constant.GOAL_ACHIEVED = Mathf.Round(Constant.GOAL_ACHIEVED * 100f) / 100f;
		if(Constant.GOAL_ACHIEVED > 100f) {
			Constant.GOAL_ACHIEVED = 100f;
		}
		textHUD[1].text = "GOAL : " + Constant.GOAL_ACHIEVED + " /" + Constant.GOAL_MAX;
		if(Constant.GAME_STATUS == Constant.STATUS_START) {
			// A win is declared within half a point of the goal, for example at 91.5 for a goal of
			// 92, and the HUD then shows the goal itself. Help mode shows it without ending the
			// level.
			if(Constant.GOAL_ACHIEVED >= (Constant.GOAL_MAX - 0.5f)) {
				textHUD[1].text = "GOAL : " + Constant.GOAL_MAX + " /" + Constant.GOAL_MAX;
				if(Constant.MODE != Constant.MODE_HELP) {
					Constant.GAME_STATUS = Constant.STATUS_WON;
					SetResult();
				}
			}
		}
	}

	internal void SetResult() {
		if(Constant.GAME_STATUS == Constant.STATUS_WON) {
			ScoreLogic();
			// Index 59 is the last level, so its won panel offers rating instead of a next level.
			if(Constant.CURRENT_LEVEL >= 59) {
				btnRate.SetActive(true);
				btnNext.SetActive(false);
			}
			else {
				btnNext.SetActive(true);
				btnRate.SetActive(false);
			}
			tempWon.SetActive(true);
		}
		else {
			tempLoss.SetActive(true);
		}
		// Every result, won or lost, counts down. When the count reaches zero and the player has
		// not rated, it restarts at 10 and the rate popup opens half a second later. Once the
		// player has rated, the counter keeps falling without a popup.
		Constant.RATE_COUNT--;
		if(Constant.RATE_COUNT <= 0) {
			if(UserRecord.GetRate() == 0) {
				Constant.RATE_COUNT = 10;
				StartCoroutine(RatePopup(0.5f, true));
			}
		}
	}

	internal void SetShot() {
		textHUD[2].text = "SHOT : " + Constant.SHOT_USE + " /" + Constant.SHOT_MAX;

	}

	void ScoreLogic() {
		// With 3 shots and 1 used, 66.7 percent left gives 3 stars; with 2 used, 33.3 percent
		// gives 2; with all used, 1. A win also unlocks the next level index and stores the stars.
		float shotsLeft = Constant.SHOT_MAX - Constant.SHOT_USE;
		float percent = (shotsLeft * 100f) / Constant.SHOT_MAX;
		int star = 1;
		if(percent >= 50f && percent < 100f) {
			star = 3;
		}
		else if(percent >= 25f && percent < 50f) {
			star = 2;
		}
		else {
			star = 1;
		}
		StartCoroutine(StarLogic(star));
		UserRecord.SetLock(Constant.CURRENT_LEVEL + 1, 1);
		UserRecord.SetStar(Constant.CURRENT_LEVEL, star);
	}

	IEnumerator StarLogic(int max) {
		// Stars appear 0.7 s after the panel, then one every 0.6 s, each with a sound.
		yield return new WaitForSeconds(0.7f);
		for(int i = 0; i < max; i++) {
			tempStar[i].GetChild(0).gameObject.SetActive(true);
			Sound.instance.PlaySfx(Sound.instance.audioStar);
			yield return new WaitForSeconds(0.6f);
		}	
	}

	void PauseFlagLogic() {
		Constant.FLAG_PAUSE = false;
	}

	IEnumerator RatePopup(float time, bool flag) {
		yield return new WaitForSeconds(time);
		tempRate.SetActive(flag);
	}
	
	public void BtnPause() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Constant.GAME_STATUS = Constant.STATUS_PAUSE;
		Time.timeScale = 0f;
		Constant.FLAG_PAUSE = true;
		tempPause.SetActive(true);
	}
	
	public void BtnResume() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		tempPause.SetActive(false);
		// Time scale returns to 1 before the Invoke, because Invoke delays count scaled time and
		// would not elapse at 0. FLAG_PAUSE stays true for 0.1 s after the panel closes.
		Time.timeScale = 1f;
		Constant.GAME_STATUS = Constant.STATUS_START;
		Invoke("PauseFlagLogic", 0.1f);
	}
	
	public void BtnRestart() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Time.timeScale = 1f;
		Constant.GAME_STATUS = Constant.STATUS_STOP;
		Application.LoadLevel("Main");
	}
	
	public void BtnNext() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		// Each advance decrements AD_COUNT. When it has run out, this press shows the interstitial
		// and resets the count to 3 without changing level, so a further press is needed to
		// advance.
		if(Constant.AD_COUNT <= 0) {
			Constant.AD_COUNT = 3;
			Ads.instance.ShowInterstitial();
		}
		else {
			if(Constant.CURRENT_LEVEL >= 59) {
				Application.OpenURL(string.Empty);
			}
			else {
				Constant.AD_COUNT--;
				Time.timeScale = 1f;
				Constant.GAME_STATUS = Constant.STATUS_STOP;
				Constant.CURRENT_LEVEL = Constant.CURRENT_LEVEL + 1;
				Application.LoadLevel("Main");
			}
		}
	}
	
	public void BtnLevel() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Time.timeScale = 1f;
		Constant.GAME_STATUS = Constant.STATUS_STOP;
		Application.LoadLevel("Level");
	}
	
	public void BtnHome() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Time.timeScale = 1f;
		Constant.GAME_STATUS = Constant.STATUS_STOP;
		Application.LoadLevel("Home");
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

	public void BtnSound() {
		if(UserRecord.GetSound() == 0) { 
			UserRecord.SetSound(1);
		}
		else {
			UserRecord.SetSound(0);
			Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		}
		SoundLogic();
	}

	public void BtnVibrate() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		if(UserRecord.GetVibrate() == 0) {
			UserRecord.SetVibrate(1);
		}
		else {
			UserRecord.SetVibrate(0);
		}
		VibrateLogic();
	}

	public void BtnRateYes() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		StartCoroutine(RatePopup(0f, false));
		UserRecord.SetRate(1);
		Application.OpenURL(Constant.URL_RATE);
	}

	public void BtnRateNo() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		StartCoroutine(RatePopup(0f, false));
	}
}
