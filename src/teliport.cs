using UnityEngine;

public enum State { move,land}; // Flight States For Player

/// <summary>
/// Sends the player back to where it was at scene start whenever any collider enters this trigger.
/// </summary>
public class teliport : MonoBehaviour { // This Script Acts as the Boundary
	public GameObject FirstPerson; // Player Main Holding Object
	public AudioSource soundSource; // This Objects Audio Source 
	public AudioClip teliSound; // Sound Clip for Teliport
	
	private Vector3 start; // Player Start Point
	private Quaternion startRot; // Player Start Rotation

	/// <summary>
	/// The return point is captured once, here, not updated later.
	/// </summary>
	void Start () { // Get Start Position and Rotation
		start = FirstPerson.transform.position;
		startRot = FirstPerson.transform.rotation;
	}

	void OnTriggerEnter(Collider other) { // When The Player Collides With The Boundary Cube
		// Movement and rotor state are not reset, so the craft keeps flying from the start point.
		FirstPerson.transform.position = start; // Move Player Object to Start
		FirstPerson.transform.rotation = startRot; // Set Player Rotation to Start
		soundSource.PlayOneShot(teliSound); // Play Sound
	}
}
