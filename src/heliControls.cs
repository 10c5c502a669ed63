/*
 * Flies the player helicopter from the keyboard. E and Q restart iTween ValueTo tweens that ramp
 * the rotor speed and engine audio pitch up to idle or down to zero, and UpdSpeed and UpdPitch
 * store each tweened value. Update applies the pitch to the audio, turns the rotor, adjusts the
 * collective and rotates the body for pitch, roll and yaw. FixedUpdate pushes the helicopter along
 * its up axis in proportion to the collective. Holding LeftAlt selects a slower rate for every
 * control.
 */
using UnityEngine;

public class HeliControls : MonoBehaviour {

	public GameObject heli;
	public GameObject rotor;

	/// <summary>
	/// Rotor spin in degrees per second, set by UpdSpeed from the tweens and read in Update.
	/// </summary>
	private float rotationSpeed;
	private float volPitch;
	private float collective = 0;
	public float startUpTime = 30;
	public float idleRotationSpeed = 1417;
	private float maxVolPitch = 1;

	void startHeli(){
			
		// Both ramps start from the current values rather than zero, so pressing E during a
		// spin-down resumes from the present speed; with startUpTime 30 the rotor takes 30 seconds
		// and the pitch 40.
		iTween.ValueTo(gameObject, iTween.Hash("easetype", "easeInCubic", "from", rotationSpeed, "to", idleRotationSpeed, "time", startUpTime, "oncomplete", "MaxRot", "onupdate", "UpdSpeed", "onupdateparams", idleRotationSpeed));
		iTween.ValueTo(gameObject, iTween.Hash("easetype", "easeInSine", "from", volPitch, "to", maxVolPitch, "time", startUpTime+10, "onupdate", "UpdPitch", "onupdateparams", idleRotationSpeed));
	}

	void MaxRot(){
	}
	
	public void UpdSpeed(float val) {
		rotationSpeed = val;
	}
	
	void engineOff(){
			
			// Both ramps start from wherever the rotor and pitch are now and reach zero over
			// startUpTime seconds.
			iTween.ValueTo(gameObject, iTween.Hash("easetype", "easeOutCubic", "from", rotationSpeed, "to", 0f, "time", startUpTime, "oncomplete", "engineStop", "onupdate", "UpdSpeed", "onupdateparams", idleRotationSpeed));
			iTween.ValueTo(gameObject, iTween.Hash("easetype", "easeOutSine", "from", volPitch, "to", 0f, "time", startUpTime, "onupdate", "UpdPitch", "onupdateparams", idleRotationSpeed));
			
	}
	
	void engineStop(){
	}

	public void UpdPitch(float val) {
		volPitch = val;
	}
	
	void Update () {

	heli.audio.pitch = volPitch;

			if ( Input.GetKeyDown(KeyCode.E) ) {
						
				// Stopping first keeps an older start or stop tween from fighting the new one over
				// rotationSpeed and volPitch.
				iTween.Stop(gameObject);
				startHeli();
					
			}
			if ( Input.GetKeyDown(KeyCode.Q) ) {
				iTween.Stop(gameObject);
				engineOff();
			}
			
				// collective is never reset or clamped, so holding the key adds to the lift force
				// without limit.
				if ( Input.GetKey(KeyCode.LeftShift)){

					// LeftAlt gives fine control: 25 a second instead of 100.
					if (Input.GetKey(KeyCode.LeftAlt)){
						collective += 25*Time.deltaTime;
					}else{
					
						collective += 100*Time.deltaTime;
					}
					
				}
				// Lowering mirrors raising; nothing stops collective below zero, where the force
				// in Collective() points down the body's up axis.
				if (Input.GetKey(KeyCode.LeftControl)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
						collective -= 25*Time.deltaTime;
					}else{
					
						collective -= 100*Time.deltaTime;
					
					}

				}
				
				//Pitch	
				if (Input.GetKey(KeyCode.W)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
						// Each key builds a rotation of degrees per second times Time.deltaTime
						// and multiplies it on the right of the current rotation, so it turns
						// about the body's own axes (x pitch, z roll, y yaw): 30 degrees a second
						// at 60 fps is 0.5 degrees a frame.
						Vector3 speed = new Vector3(20, 0, 0);
						
						Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);
					}else{
					
						Vector3 speed = new Vector3(30, 0, 0);
						
						Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);
					
					}
						
					}
				if (Input.GetKey(KeyCode.S)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
							Vector3 speed = new Vector3(-20, 0, 0);
							
							Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
							rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);
					}else{
						Vector3 speed = new Vector3(-30,0, 0);
						Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);
					}
				}
				
				//roll				
				if (Input.GetKey(KeyCode.A)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
							Vector3 speed = new Vector3(0, 0, 20);
							Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
							rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);
					}else{
						Vector3 speed = new Vector3(0, 0, 30);
						Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);

					}
				}
				if (Input.GetKey(KeyCode.D)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
							Vector3 speed = new Vector3(0, 0, -20);
							Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
							rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);
					}else{
						Vector3 speed = new Vector3(0, 0, -30);
						Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);

					}
				}
				
				//yaw
				if (Input.GetKey(KeyCode.Z)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
							Vector3 speed = new Vector3(0, 20, 0);
							Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
							rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);
					}else{
						Vector3 speed = new Vector3(0, 30, 0);
						Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);

					}
				}
				if (Input.GetKey(KeyCode.C)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
							Vector3 speed = new Vector3(0, -20, 0);
							Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
							rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);
					}else{
						Vector3 speed = new Vector3(0, -30, 0);
						Quaternion deltaRotation = Quaternion.Euler(speed * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);

					}
				}
				
				
				// At the default idle of 1417 degrees a second, the rotor turns about 23.6 degrees
				// in a 60 fps frame.
				rotor.transform.Rotate(Vector3.up, rotationSpeed*Time.deltaTime);
	
	}

	// The lift is a force over each physics step, so it is added once a step, not once a frame.
	void FixedUpdate () {

		Collective();
	}
	
	void Collective(){// collective

				// Force is collective times 1.2 in the default force mode, so a collective of 50
				// pushes with 60 units each physics step.
				heli.rigidbody.AddForce (heli.transform.up * (collective *1.2f));
				
			Debug.Log(collective);

	}
}
