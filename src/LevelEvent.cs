/*
 * Fills the level-select screen from saved progress and starts a level. Init walks the level
 * buttons, showing a lock on locked ones and stars and numbers on unlocked ones, and leaves
 * CURRENT_LEVEL at the highest unlocked index. SetPage then scrolls to the page holding that
 * level. While the stored help stage is 0, BtnLevel opens the tutorial instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelEvent : MonoBehaviour {
	
	/*--------PUBLIC FIELDS--------*/
	public static LevelEvent instance;
	public Transform[] tempLevel;
	public Sprite spriteStar;


	/*--------CONSTUCTOR--------*/
	public LevelEvent() {

	}

	/*--------EVENTS--------*/
	void Start() {
		instance = this;
		Init();
		SetPage();
	}
	
	/*--------PRIVATE METHODS--------*/
	private void Init() {
		Transform levelButton = null;
		int star = 0;
		for(int i = 0; i < tempLevel.Length; i++) {
			levelButton = tempLevel[i];
			if(UserRecord.GetLock(i) == 0) {
				levelButton.GetChild(0).gameObject.SetActive(true);
				levelButton.GetChild(4).GetComponent<Text>().text = string.Empty;
				levelButton.GetComponent<Button>().enabled = false;
			}
			else {
				// Each unlocked index overwrites this value, so after the loop it holds the last
				// unlocked one; if none is unlocked, the previous value stays.
				Constant.CURRENT_LEVEL = i;
				levelButton.GetChild(0).gameObject.SetActive(false);
				star = UserRecord.GetStar(i);
				// Children 1 to 3 take the star sprite for each earned star; a value of 0 or
				// anything outside 1 to 3 leaves them unchanged.
				switch(star) {
					case 1:
						levelButton.GetChild(1).GetComponent<Image>().sprite = spriteStar;
						break;
					case 2:
						levelButton.GetChild(1).GetComponent<Image>().sprite = spriteStar;
						levelButton.GetChild(2).GetComponent<Image>().sprite = spriteStar;
						break;
					case 3:
						levelButton.GetChild(1).GetComponent<Image>().sprite = spriteStar;
						levelButton.GetChild(2).GetComponent<Image>().sprite = spriteStar;
						levelButton.GetChild(3).GetComponent<Image>().sprite = spriteStar;
						break;
				}
				levelButton.GetChild(4).GetComponent<Text>().text = (i + 1).ToString("00");
				levelButton.GetComponent<Button>().enabled = true;
			}
		}
	}

	private void SetPage() {
		// Each page holds 15 levels, so index 17 selects page 1; values outside 0 to 59 select no
		// page.
		if(Constant.CURRENT_LEVEL >= 0 && Constant.CURRENT_LEVEL < 15) {
			ScrollSnapRect.instance.SetPage(0);
		}
		else if(Constant.CURRENT_LEVEL >= 15 && Constant.CURRENT_LEVEL < 30) {
			ScrollSnapRect.instance.SetPage(1);
		}
		else if(Constant.CURRENT_LEVEL >= 30 && Constant.CURRENT_LEVEL < 45) {
			ScrollSnapRect.instance.SetPage(2);
		}
		else if(Constant.CURRENT_LEVEL >= 45 && Constant.CURRENT_LEVEL < 60) {
			ScrollSnapRect.instance.SetPage(3);
		}
	}

	public void BtnLevel(int lvl) {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		// A help stage of 0 ignores lvl and opens the tutorial with FLAG_FIRST set; Help.BtnSkip
		// later starts level index 0.
		if(UserRecord.GetHelp() == 0) {
			Constant.MODE = Constant.MODE_HELP;
			Constant.FLAG_FIRST = true;
			Application.LoadLevel("Help");
		}
		else {
			Constant.CURRENT_LEVEL = lvl;
			Constant.FLAG_FIRST = false;
			Application.LoadLevel("Main");
		}	
	}

	public void BtnHome() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Application.LoadLevel("Home");
	}
}
