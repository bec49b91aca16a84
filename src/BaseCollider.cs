/*
 * Scores shapes that hit this collider. A green shape adds its polygon area to caughtArea, which
 * becomes GOAL_ACHIEVED as a percentage of TOTAL_AREA. GamePlayUI.SetGoal then redraws the HUD and
 * may declare a win. A red shape during play ends the level in a loss, and a yellow one is only
 * destroyed. In help mode only green shapes count, and the Help scene reloads a second later.
 */
using UnityEngine;
using System;

public class BaseCollider : MonoBehaviour {

	/*--------PRIVATE FIELDS--------*/
	private float caughtArea;


	/*--------CONSTUCTOR--------*/
	public BaseCollider() {

	}

	/*--------EVENTS--------*/
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter2D(Collision2D other) {
		if(Constant.MODE == Constant.MODE_HELP) {
			if(other.transform.tag.Equals("GREEN")) {
				caughtArea = caughtArea + GameManager.instance.AreaOfPolygon(other.transform);
				// Worked example: if the level's green shapes total 12 units of area and 3 have
				// been caught, GOAL_ACHIEVED becomes 25.
				Constant.GOAL_ACHIEVED = (100f * caughtArea) / Constant.TOTAL_AREA;
				GamePlayUI.instance.SetGoal();
				GameManager.instance.listShape.Remove(other.transform);
				Destroy(other.gameObject);
				Invoke("ResetHelp", 1f);
			}
			return;
		}	
		if(other.transform.tag.Equals("GREEN")) {
			caughtArea = caughtArea + GameManager.instance.AreaOfPolygon(other.transform);
			Constant.GOAL_ACHIEVED = (100f * caughtArea) / Constant.TOTAL_AREA;
			GamePlayUI.instance.SetGoal();
			GameManager.instance.listShape.Remove(other.transform);
			Destroy(other.gameObject);
		}
		else if(other.transform.tag.Equals("RED") && Constant.GAME_STATUS == Constant.STATUS_START) {
			Constant.GAME_STATUS = Constant.STATUS_LOSS;
			GamePlayUI.instance.SetResult();
			Destroy(other.gameObject);
		}
		else if(other.transform.tag.Equals("YELLOW")) {
			Destroy(other.gameObject);
		}
	}

	/*--------PRIVATE METHODS--------*/
	private void ResetHelp() {
		Application.LoadLevel("Help");
	}
}
