using UnityEngine;

public class Rotate : MonoBehaviour {
	
	/*--------PUBLIC FIELDS--------*/
	public float rotationSpeed = 1f;
   

	/*--------CONSTUCTOR--------*/
	public Rotate() {

	}

	/*--------EVENTS--------*/
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Vector3.back spins clockwise seen from the camera, rotationSpeed degrees per second.
		transform.Rotate (Vector3.back * (rotationSpeed * Time.deltaTime));
	}
}
