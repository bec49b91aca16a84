using UnityEngine;

/// <summary>
/// Paged scroll view of the level select: SetPage moves the content one page width per page.
/// </summary>
public class ScrollSnapRect : MonoBehaviour {

	/*--------PUBLIC FIELDS--------*/
	public static ScrollSnapRect instance;
	public Transform content;
	public float pageWidth;
	public int currentPage;


	/*--------EVENTS--------*/
	void Awake() {
		instance = this;
	}

	/*--------PUBLIC METHODS--------*/
	public void SetPage(int page) {
		currentPage = page;
		content.localPosition = new Vector3(-page * pageWidth, 0f, 0f);
	}
}
