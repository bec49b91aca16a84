using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The swipe: each shape whose outline the swipe crosses splits in two along the swipe's line.
/// </summary>
public class MouseInputRepresentationBehaviour : MonoBehaviour {

	/*--------PUBLIC FIELDS--------*/
	// Set by Help once the tutorial's hands have shown: the tutorial allows its cut from then on.
	public static bool HELP_PRESS;


	/*--------PRIVATE FIELDS--------*/
	private Vector3 startPos, endPos;


	/*--------EVENTS--------*/
	void Start() {
		HELP_PRESS = false;
	}

	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		if(Input.GetMouseButtonUp(0)) {
			endPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(!startPos.Equals(endPos) && Constant.GAME_STATUS == Constant.STATUS_START && !Constant.FLAG_PAUSE
				&& Constant.SHOT_USE < Constant.SHOT_MAX && (Constant.MODE == Constant.MODE_GAME || HELP_PRESS)) {
				Cut();
			}
		}
	}

	/*--------PRIVATE METHODS--------*/
	void Cut() {
		Constant.SHOT_USE++;
		GamePlayUI.instance.SetShot();
		GameManager.instance.SetCutEffect(startPos, endPos);
		foreach(Transform shape in GameManager.instance.listShape.ToArray()) {
			if(shape != null) {
				Split(shape);
			}
		}
	}

	// Points are local to the shape, offset by its position only, as AreaOfPolygon reads them.
	void Split(Transform shape) {
		PolygonCollider2D collider = shape.GetComponent<PolygonCollider2D>();
		Vector2[] points = collider.points;
		Vector2 a = startPos - shape.position, b = endPos - shape.position;
		List<Vector2> left = new List<Vector2>(), right = new List<Vector2>();
		bool crossed = false;
		for(int i = 0; i < points.Length; i++) {
			Vector2 p = points[i], q = points[(i + 1) % points.Length];
			float sp = Side(a, b, p), sq = Side(a, b, q);
			if(sp >= 0f) {
				left.Add(p);
			}
			if(sp <= 0f) {
				right.Add(p);
			}
			if(sp * sq < 0f) {
				// Where the edge meets the line; the swipe crosses the outline when it spans the edge too.
				Vector2 cross = p + (q - p) * (sp / (sp - sq));
				left.Add(cross);
				right.Add(cross);
				crossed = crossed || Side(p, q, a) * Side(p, q, b) < 0f;
			}
		}
		if(!crossed || left.Count < 3 || right.Count < 3) {
			return;
		}
		collider.points = left.ToArray();
		GameObject piece = (GameObject) Instantiate(shape.gameObject, shape.position, Quaternion.identity);
		piece.GetComponent<PolygonCollider2D>().points = right.ToArray();
		GameManager.instance.listShape.Add(piece.transform);
	}

	// Positive when p lies left of the line from a to b, negative when right, zero on it.
	float Side(Vector2 a, Vector2 b, Vector2 p) {
		return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
	}
}
