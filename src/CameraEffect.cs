/*
 * Keeps one CameraEffect alive across scene loads; any later copy, such as one from a reloaded
 * scene, destroys itself in Awake.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour {
	
	/*--------PUBLIC FIELDS--------*/
	public static CameraEffect instance = null;


	/*--------CONSTUCTOR--------*/
	public CameraEffect() {

	}

	/*--------EVENTS--------*/
	void Awake() {

		if(instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(transform.gameObject);
	}
}
