using UnityEngine;

public class HeliControls : MonoBehaviour {

	public GameObject heli;
	public GameObject rotor;

	private float rotationSpeed;
	private float volPitch;
	private float collective = 0;
	public float startUpTime = 30;
	public float idleRotationSpeed = 1417;
	private float maxVolPitch = 1;

	/// <summary>
	/// Spools the rotor from its current speed, so pressing E mid-spool-down restarts from there.
	/// </summary>
	void startHeli(){
			
		iTween.ValueTo(gameObject, iTween.Hash("easetype", "easeInCubic", "from", rotationSpeed, "to", idleRotationSpeed, "time", startUpTime, "oncomplete", "MaxRot", "onupdate", "UpdSpeed", "onupdateparams", idleRotationSpeed));
		// Pitch rises 10 seconds longer than the rotor, so the sound keeps rising after the rotor
		// reaches idle.
		iTween.ValueTo(gameObject, iTween.Hash("easetype", "easeInSine", "from", volPitch, "to", maxVolPitch, "time", startUpTime+10, "onupdate", "UpdPitch", "onupdateparams", idleRotationSpeed));
	}

	void MaxRot(){
	}
	
	public void UpdSpeed(float val) {
		rotationSpeed = val;
	}
	
	void engineOff(){
			
			iTween.ValueTo(gameObject, iTween.Hash("easetype", "easeOutCubic", "from", rotationSpeed, "to", 0f, "time", startUpTime, "oncomplete", "engineStop", "onupdate", "UpdSpeed", "onupdateparams", idleRotationSpeed));
			iTween.ValueTo(gameObject, iTween.Hash("easetype", "easeOutSine", "from", volPitch, "to", 0f, "time", startUpTime, "onupdate", "UpdPitch", "onupdateparams", idleRotationSpeed));
			
	}
	
	void engineStop(){
	}

	public void UpdPitch(float val) {
		volPitch = val;
	}
	
	void Update () {

	// Pitch is pushed to the AudioSource every frame, which makes the tweened value audible.
	heli.audio.pitch = volPitch;

			if ( Input.GetKeyDown(KeyCode.E) ) {
						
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
						Vector3 speed1 = new Vector3(20, 0, 0);
						
						// Rates are degrees per second; times deltaTime this gives a per-frame
						// turn, for example 30 × 0.02 = 0.6 degrees.
						Quaternion deltaRotation1 = Quaternion.Euler(speed1 * Time.deltaTime);
						// Multiplying on the right applies the turn in the helicopter's local
						// axes.
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation1);
					}else{
					
						Vector3 speed2 = new Vector3(30, 0, 0);
						
						Quaternion deltaRotation2 = Quaternion.Euler(speed2 * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation2);
					
					}
						
					}
				if (Input.GetKey(KeyCode.S)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
							Vector3 speed11 = new Vector3(-20, 0, 0);
							
							Quaternion deltaRotation11 = Quaternion.Euler(speed11 * Time.deltaTime);
							rigidbody.MoveRotation (rigidbody.rotation * deltaRotation11);
					}else{
						Vector3 speed21 = new Vector3(-30,0, 0);
						Quaternion deltaRotation21 = Quaternion.Euler(speed21 * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation21);
					}
				}
				
				//roll				
				if (Input.GetKey(KeyCode.A)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
							Vector3 speed2 = new Vector3(0, 0, 20);
							Quaternion deltaRotation2 = Quaternion.Euler(speed2 * Time.deltaTime);
							rigidbody.MoveRotation (rigidbody.rotation * deltaRotation2);
					}else{
						Vector3 speed22 = new Vector3(0, 0, 30);
						Quaternion deltaRotation22 = Quaternion.Euler(speed22 * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation22);

					}
				}
				if (Input.GetKey(KeyCode.D)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
							Vector3 speed3 = new Vector3(0, 0, -20);
							Quaternion deltaRotation3 = Quaternion.Euler(speed3 * Time.deltaTime);
							rigidbody.MoveRotation (rigidbody.rotation * deltaRotation3);
					}else{
						Vector3 speed23 = new Vector3(0, 0, -30);
						Quaternion deltaRotation23 = Quaternion.Euler(speed23 * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation23);

					}
				}
				
				//yaw
				if (Input.GetKey(KeyCode.Z)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
							Vector3 speed4 = new Vector3(0, 20, 0);
							Quaternion deltaRotation4 = Quaternion.Euler(speed4 * Time.deltaTime);
							rigidbody.MoveRotation (rigidbody.rotation * deltaRotation4);
					}else{
						Vector3 speed24 = new Vector3(0, 30, 0);
						Quaternion deltaRotation24 = Quaternion.Euler(speed24 * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation24);

					}
				}
				if (Input.GetKey(KeyCode.C)) {
	
					if (Input.GetKey(KeyCode.LeftAlt)){
							Vector3 speed5 = new Vector3(0, -20, 0);
							Quaternion deltaRotation5 = Quaternion.Euler(speed5 * Time.deltaTime);
							rigidbody.MoveRotation (rigidbody.rotation * deltaRotation5);
					}else{
						Vector3 speed25 = new Vector3(0, -30, 0);
						Quaternion deltaRotation25 = Quaternion.Euler(speed25 * Time.deltaTime);
						rigidbody.MoveRotation (rigidbody.rotation * deltaRotation25);

					}
				}
				
				
				// rotationSpeed is degrees per second; the idle speed of 1417 is about 3.9 turns
				// per second.
				rotor.transform.Rotate(Vector3.up, rotationSpeed*Time.deltaTime);
	
	}

	// The lift is a force over each physics step, so it is added once a step, not once a frame.
	void FixedUpdate () {

		Collective();
	}
	
	void Collective(){// collective

				// Lift is along the helicopter's up axis, so tilting it turns part of the lift
				// into horizontal thrust.
				heli.rigidbody.AddForce (heli.transform.up * (collective *1.2f));
				
			Debug.Log(collective);

	}
}
