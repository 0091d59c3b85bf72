/*
 * Provides a keyboard free-fly camera. W, A, S and D translate in local space at speed units per
 * second. The up and down arrows pitch around local X, and the left and right arrows yaw around
 * world Y, each at rotateSpeed degrees per second.
 */
using UnityEngine;

public class TempCameraMove : MonoBehaviour {

	public float speed = 200.0f;
	public float rotateSpeed = 40f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey ("w")) {
			
			transform.Translate (Vector3.forward * speed * Time.deltaTime);
		}
		if (Input.GetKey ("s")) {
			transform.Translate (Vector3.back * speed * Time.deltaTime);
		}
		if (Input.GetKey ("a")) {
			transform.Translate (Vector3.left * speed * Time.deltaTime);
		}
		if (Input.GetKey ("d")) {
			transform.Translate (Vector3.right * speed * Time.deltaTime);
		}


		if (Input.GetKey (KeyCode.UpArrow)) {
			transform.Rotate (Vector3.left * rotateSpeed * Time.deltaTime);
		}
		if (Input.GetKey (KeyCode.DownArrow)) {
			transform.Rotate (Vector3.right * rotateSpeed * Time.deltaTime);
		}
		if (Input.GetKey (KeyCode.LeftArrow)) {
			// Yaw uses world space, so turning stays around the vertical axis even after the
			// camera has pitched.
			transform.Rotate (Vector3.down * rotateSpeed * Time.deltaTime, Space.World);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			transform.Rotate (Vector3.up * rotateSpeed * Time.deltaTime, Space.World);
		}
	}
}
