/*
 * Orbits the first camera in heliCam around the helicopter in LateUpdate, after the helicopter has
 * moved that frame. Mouse X and Y turn the yaw x and pitch y, with pitch clamped to -10..80
 * degrees. The scroll wheel scales distance in proportion to its current value, kept within 2.5 to
 * 20.
 */
using UnityEngine;

public class HeliCameras : MonoBehaviour {

	public GameObject heli;
	public Camera[] heliCam;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	private float distance = 10.0f;
	public float zoomRate = 20.0f;
	private float x = 0.0f;
	private float y = 0.0f;
	private float yTemp = 0.0f;
	private float yMinLimit = -10;
	private float yMaxLimit = 80;

	float ClampAngle (float angle, float min, float max) {
	 if (angle < -360)
	  angle += 360;
	 if (angle > 360)
	  angle -= 360;
	 return Mathf.Clamp (angle, min, max);
	}
	 
	void Start () {
	 x = heliCam[0].transform.eulerAngles.y;
	 y = heliCam[0].transform.eulerAngles.x; 
	}
	 
	void LateUpdate () {
		
		x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
		y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
		yTemp = y;

		distance += -(Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime) * zoomRate * Mathf.Abs(distance);

		if (distance < 2.5f){
			distance = 2.5f;
		}
		if (distance > 20){
			distance = 20;
		}
	 
		y = ClampAngle (y, yMinLimit, yMaxLimit);
	 
		// When pitch is pinned at the lower limit and the mouse keeps pushing down, the extra
		// Mouse Y movement zooms instead; yTemp holds the unclamped pitch to detect this.
		if (y == yMinLimit && yTemp <= yMinLimit){
			distance += -(Input.GetAxis("Mouse Y") * Time.deltaTime) * 10 * Mathf.Abs(distance);
		}
		
	 	Quaternion rotation = Quaternion.Euler(y, x, 0);
	 	// The offset (0, 2, -distance) is rotated by the orbit angles, placing the camera behind
	 	// and above the helicopter in the orbit frame.
	 	Vector3 position = rotation * new Vector3(0.0f, 2.0f, -distance) + heli.transform.position;

	 	heliCam[0].transform.rotation = rotation;
	 	heliCam[0].transform.position = position;
	}
}
