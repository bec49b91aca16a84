/*
 * Runs the tutorial: three hand hints appear in turn, two seconds apart, and after six seconds the
 * static HELP_PRESS flag on MouseInputRepresentationBehaviour is set. BtnLogic picks which button
 * to show, and BtnSkip or BtnHome leaves help mode.
 */
using UnityEngine;

public class Help : MonoBehaviour {

	/*--------PUBLIC FIELDS--------*/
	public static Help instance = null;
	public GameObject[] tempHelpHand;
	public GameObject[] btn;

	
	/*--------PRIVATE FIELDS--------*/
	private float TIME = 2f;
	private int INDEX = 0;

	/*--------CONSTUCTOR--------*/
	public Help() {

	}

	/*--------EVENTS--------*/
	void Start() {
		instance = this;
		InitOne();
		BtnLogic();
	}

	void BtnLogic() {
		// btn[1] appears only on the first-time flow that LevelEvent starts while the stored help
		// stage is 0; otherwise btn[0] appears.
		if(UserRecord.GetHelp() == 0 && Constant.FLAG_FIRST) {
			btn[0].SetActive(false);
			btn[1].SetActive(true);
		}
		else {
			btn[1].SetActive(false);
			btn[0].SetActive(true);
		}
	}
	
	/*--------PUBLIC METHODS--------*/
	internal void InitOne() {
		tempHelpHand[0].SetActive(true);	
		Invoke("InitTwo", TIME);
	}

	void InitTwo() {
		tempHelpHand[0].SetActive(false);
		tempHelpHand[1].SetActive(true);
		Invoke("InitThree", TIME);
	}

	void InitThree() {
		tempHelpHand[1].SetActive(false);
		tempHelpHand[2].SetActive(true);
		Invoke("CutLogic", TIME);
	}

	void CutLogic() {
		tempHelpHand[2].SetActive(false);
		MouseInputRepresentationBehaviour.HELP_PRESS = true;
	}

	public void BtnHome() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		Constant.MODE = Constant.MODE_GAME;
		Application.LoadLevel("Home");
	}

	public void BtnSkip() {
		Sound.instance.PlaySfx(Sound.instance.audioBtnTap);
		// Storing help stage 1 ends the first-time flow and lets GamePlayUI show the first tip at
		// level index 0.
		UserRecord.SetHelp(1);
		Constant.FLAG_FIRST = false;
		Constant.MODE = Constant.MODE_GAME;
		Constant.CURRENT_LEVEL = 0;
		Application.LoadLevel("Main");
	}
}
