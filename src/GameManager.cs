/*
 * Sets up and watches a level. Awake resets the shared Constant state, so TOTAL_AREA is zero
 * before Start instantiates the level prefab, registers its tagged shapes in listShape and sums
 * the green areas into TOTAL_AREA. It then asks GamePlayUI to draw the HUD. While the status is
 * STATUS_START, each frame moves the cut effect along its stroke and checks for a loss.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	/*--------PUBLIC FIELDS--------*/
	public static GameManager instance;
	public PhysicsMaterial2D tempIce;

	internal ArrayList listShape;

	/*--------PRIVATE FIELDS--------*/
	private float cutProgress, waitTime;
	private float maxTime = 1f;
	private Vector3 startPos, endPos;

	/*--------PUBLIC FIELDS--------*/
	public bool isLive;
	public GameObject tempCutEffect;
	public GameObject[] tempLevel;
	

	/*--------CONSTUCTOR--------*/
	public GameManager() {

	}

	/*--------EVENTS--------*/
	void Awake() {
		instance = this;
		listShape = new ArrayList();
		// When the ad counter has run out, the interstitial is requested here, ahead of BtnNext
		// showing it at the end of this level.
		if(Constant.AD_COUNT <= 0) Ads.instance.RequestInterstitial();
		SetData();
	}

	/// <summary>
	/// Resets per-level state; TOTAL_AREA starts at zero, and Constant.GOAL_ACHIEVED divides by it.
	/// </summary>
	internal void SetData() {
		Constant.FLAG_PAUSE = false;
		Constant.TOTAL_AREA = 0f;
		Constant.GAME_STATUS = Constant.STATUS_START;
		Constant.GOAL_ACHIEVED = 0f;
		Constant.SHOT_USE = 0;

		if(Constant.MODE == Constant.MODE_HELP) {
			Constant.GOAL_MAX = Constant.LEVEL_GOAL[0];
			Constant.SHOT_MAX = Constant.LEVEL_SHOT[0];
		}
		else {
			Constant.GOAL_MAX = Constant.LEVEL_GOAL[Constant.CURRENT_LEVEL];
			Constant.SHOT_MAX = Constant.LEVEL_SHOT[Constant.CURRENT_LEVEL];
		}
	}

	void Start() {
		if(Constant.MODE == Constant.MODE_HELP) {
			InitHelp();
		}
		else {
			InitLevel();
		}
	}	

	internal void InitLevel() {
		// With isLive false in game mode, no prefab is created and no shapes are registered, but
		// the HUD is still drawn.
		if(isLive) {
			GameObject levelPart = (GameObject) Instantiate(tempLevel[Constant.CURRENT_LEVEL], Vector3.zero, Quaternion.identity);
			AddShapes(levelPart);
		}
		GamePlayUI.instance.SetLevel();
		GamePlayUI.instance.SetGoal();
		GamePlayUI.instance.SetShot();
	}

	internal void InitHelp() {
		GameObject levelPart = (GameObject) Instantiate(tempLevel[0], Vector3.zero, Quaternion.identity);
		AddShapes(levelPart);
		GamePlayUI.instance.SetLevel();
		GamePlayUI.instance.SetGoal();
		GamePlayUI.instance.SetShot();
	}

	/// <summary>
	/// Registers the level's GREEN, RED and YELLOW shapes; the green ones make up TOTAL_AREA.
	/// </summary>
	void AddShapes(GameObject levelPart) {
		foreach(Transform shape in levelPart.transform) {
			if(shape.tag.Equals("GREEN") || shape.tag.Equals("RED") || shape.tag.Equals("YELLOW")) {
				listShape.Add(shape);
			}
			if(shape.tag.Equals("GREEN")) {
				Constant.TOTAL_AREA = Constant.TOTAL_AREA + AreaOfPolygon(shape);
			}
		}
	}

	/// <summary>
	/// Computes the signed shoelace area of the shape's PolygonCollider2D points in the collider's
	/// local space, and the modulo wraps the last vertex back to the first. For the unit square
	/// (0,0),(1,0),(1,1),(0,1), the terms sum to 2, giving an area of 1.
	/// </summary>
	internal float AreaOfPolygon(Transform obj) {
		float area = 0.0f;
		Vector2 p1, p2;
		PolygonCollider2D collider = obj.GetComponent<PolygonCollider2D>();

		Vector2[] vertices = collider.points;
		for(int i = 0; i < vertices.Length; i++) {
			p1 = vertices[i];
			p2 = vertices[(i + 1) % vertices.Length];
			area = area + p1.x * p2.y;
			area = area - p1.y * p2.x;
		}
		area = area / 2.0f;
			
		return area;
	}

	void Update() {

		if(Constant.GAME_STATUS == Constant.STATUS_START) {
			// SetCutEffect sets maxTime to 0.2, so a cut sweep moves from startPos to endPos in
			// 0.2 s of scaled time.
			cutProgress = cutProgress + Time.deltaTime / maxTime;
			tempCutEffect.transform.position = Vector3.Lerp(startPos, endPos, cutProgress);
			// Lerp clamps at t = 1, where the effect has arrived; it hides 0.2 s after arriving.
			if(cutProgress >= 1f) {
				Invoke("OffCut", 0.2f);
			}
			CheckLevelFailed();
		}
	}

	void OffCut() {
		tempCutEffect.SetActive(false);
	}

	internal void SetCutEffect(Vector3 start, Vector3 end) {
		// Cancelling pending OffCut calls stops a hide queued by an earlier stroke from hiding
		// this new one.
		CancelInvoke("OffCut");
		cutProgress = 0f;
		startPos = start;
		maxTime = 0.2f;
		endPos = end;
		tempCutEffect.SetActive(true);
	}

	void CheckLevelFailed() {
		if(Constant.GOAL_ACHIEVED < Constant.GOAL_MAX) {
			if(Constant.SHOT_USE == Constant.SHOT_MAX) {
				if(CheckMovement()) {
					waitTime = waitTime + Time.deltaTime;
				}
				else {
					waitTime = 0f;
				}
				// waitTime resets whenever anything moves, so a loss needs two unbroken seconds of
				// stillness after the last shot.
				if(waitTime >= 2f) {
					Constant.GAME_STATUS = Constant.STATUS_LOSS;
					GamePlayUI.instance.SetResult();
				}
			}
		}
	}

	bool CheckMovement() {
		bool result = true;
		int total = 0;
		if(listShape.Count == 0) {
			return false;
		}
		for(int i = 0; i < listShape.Count; i++){
			Transform shape = (Transform) listShape[i];

			if(shape != null) {
				// Each velocity component is truncated to an int before adding, so a shape moving
				// below 1 unit per second on both axes, such as (0.9, 0.9), counts as still.
				total = (int) Mathf.Abs(shape.GetComponent<Rigidbody2D>().velocity.x) + (int) Mathf.Abs(shape.GetComponent<Rigidbody2D>().velocity.y);
				if(total > 0) {
					result = false;
				}
			}
		}
		return result;
	}

	void OnApplicationPause(bool pauseState) {
		// On resume, pause a level that is still playing, unless this is the first-time flow.
		if(!pauseState) {
			if(!Constant.FLAG_FIRST && Constant.GAME_STATUS == Constant.STATUS_START) {
				GamePlayUI.instance.BtnPause();
			}
		}
	}
}
