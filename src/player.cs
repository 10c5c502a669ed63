using UnityEngine;

/// <summary>
/// Switches between three cameras with keys 1 to 3; only one is enabled after each key press.
/// </summary>
public class player : MonoBehaviour {
	public Camera camOne; //Chase Cam
	public Camera camTwo; // Pilot Cam
	public Camera camThree; // Bottom Cam
	public GameObject firstPerson; //Cockpit Gameobject
	public Transform Target; // Lookat Target

	void Update () {
		if (Input.GetKeyUp (KeyCode.Alpha1)) { //Chase Pressed
			camTwo.camera.enabled = false; //Disable Other Cams
			camThree.camera.enabled = false;
			camOne.camera.enabled = true; // Enable Chase Cam
		}
		if (Input.GetKeyUp (KeyCode.Alpha2)) { // Pilot Pressed
			camOne.camera.enabled = false; // Disable other Cams
			camThree.camera.enabled = false;
			camTwo.camera.enabled = true; // Enable Pilot Cam
		}
		if (Input.GetKeyUp (KeyCode.Alpha3)) { // Bottom Cam Pressed
			camTwo.camera.enabled = false; // Disable Other Cams
			camOne.camera.enabled = false;
			camThree.camera.enabled = true; // Enable Bottom Cam
		}
		// Runs every frame, even when the pilot camera is disabled, so it is already aimed when
		// you switch to it.
		camTwo.transform.LookAt (Target); // Clamp Pilot Cam to Target Looking Straight
	
	}
}
