using UnityEngine;

public class MouseInputRepresentationBehaviour : MonoBehaviour {

	/*--------PUBLIC FIELDS--------*/
	// Set by Help once the tutorial's hands have shown: the tutorial allows its cut from then on.
	public static bool HELP_PRESS;
}
