/*
 * Flies the helicopter through pathPoints in order, reading each point's state, time and delay
 * from its AIpointValues. current() takes the next point and either starts linear iTween move and
 * rotate tweens toward it, whose completion calls current() again, or starts the landing chain in
 * EngineOff(). Landing climbs 10 units above the point, settles onto it, then tweens the rotor
 * speed and audio pitch to zero over 30 seconds. Update applies both values every frame.
 */
using UnityEngine;

public class AI_move : MonoBehaviour {

	public GameObject[] pathPoints;

	//objects used
	public GameObject rotor;
	public GameObject heli;

	//point values
	private int aryLength;
	private int cur = 0;

	//engine start
	private int EngineOffState = 0;

	public float initalSpeed;

	private Transform end;
	private float time;
	private float delay;

	private float volPitch = 1;
	private float rotorSpeed = 2800;
	private float maxRotationSpeed = 2500;

	void Start () {

		//array length
		aryLength = pathPoints.Length;
		current();
		
	}

	void current(){

		// The path ends after its last point, so a last move point's callback stops here.
		if (cur >= aryLength) return;
		AIpointValues currentPoint = pathPoints[cur].GetComponent<AIpointValues>();
		
		end = pathPoints[cur].transform;
		
		time = currentPoint.time;
		delay = currentPoint.delay;
		
		// A state other than move or land starts no tween, so nothing calls current() again and
		// the path stops at that point.
		if(currentPoint.Current() == "move")
		
			Move();
			
		if(currentPoint.Current() == "land")
		
			EngineOff();
		
		cur++;
		
	}


	void Move() {

		// Only the move tween carries oncomplete; the rotate tween shares its time and delay, so
		// both finish together before the next point loads.
		iTween.MoveTo(heli, iTween.Hash("easetype", "linear", "position", end, "time", time, "delay", delay, "oncomplete", "current", "oncompletetarget", gameObject));	
		iTween.RotateTo(heli, iTween.Hash("easetype", "linear", "rotation", end, "time", time, "delay", delay));	
	}

	void EngineOff(){

		switch(EngineOffState){
						
			case 0:

				iTween.MoveTo(heli, iTween.Hash("easetype", "easeOutSine", "position", new Vector3(end.position.x, end.position.y+10, end.position.z), "time", time, "delay", delay, "oncomplete", "EngineOff", "oncompletetarget", gameObject));

				break;
						
			case 1:

				// Step 1 ignores the point's time and delay: it drops over a fixed 9 seconds while
				// turning to the point's rotation, and its completion triggers step 2.
				iTween.MoveTo(heli, iTween.Hash("easetype", "easeOutSine", "position", new Vector3(end.position.x, end.position.y, end.position.z), "time", 9f, "oncomplete", "EngineOff", "oncompletetarget", gameObject));
				iTween.RotateTo(heli, iTween.Hash("easetype", "linear", "rotation", end, "time", 6f, "delay", 1.5f));			

				break;
						
			case 2:
			
				iTween.ValueTo(gameObject, iTween.Hash("easetype", "easeOutCubic", "from", rotorSpeed, "to", 0f, "time", 30f, "oncomplete", "engineStop", "onupdate", "UpdSpeed", "onupdateparams", maxRotationSpeed));
				iTween.ValueTo(gameObject, iTween.Hash("easetype", "easeOutSine", "from", volPitch, "to", 0f, "time", 30f, "onupdate", "UpdPitch", "onupdateparams", maxRotationSpeed));

				break;
		}
		EngineOffState++;
						
	}

	void UpdSpeed(float val) {
		rotorSpeed = val;
	}

	void UpdPitch(float val) {
		volPitch = val;
	}

	void Update () {
		rotor.transform.Rotate(Vector3.up, rotorSpeed*Time.deltaTime);
		heli.audio.pitch = volPitch;
			
	}
}
