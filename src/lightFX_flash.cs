using UnityEngine;

/// <summary>
/// Toggles the light and lens flare each time the current phase ends, alternating interval and
/// flash lengths.
/// </summary>
public class lightFX_flash : MonoBehaviour {

	// Light FX Settings
	public float interval = 1;		// Time between flashes
	public float flashTime = 0.5f;	// Flash duration
	public bool invert = false;	// Invert Interval and flash Times

	private float StartTime;
	private float flashStartTime;
	private bool isInterval = true;
	private LensFlare flare;

	// Attach this script object to the Light Object

	void Start () {
		// set timer
		StartTime = Time.time + interval;
		// Inverting swaps which duration follows the first toggle, so the light stays on for
		// interval and off for flashTime.
		if(invert){isInterval = !isInterval;}
	}

	void Update () {
		// loop
		if (Time.time >= StartTime){

			// if in a interval cycle change to flash
			if (isInterval){
				StartTime = Time.time + flashTime;
				isInterval = !isInterval;
			}
			// otherwise change to interval
			else{
				StartTime = Time.time + interval;
				isInterval = !isInterval;
			}
			
			// Switch Light and Lens flare on / off
			light.enabled = !light.enabled;
			// The object needs both a Light and a LensFlare, and they must start in the same state
			// or they stay out of step.
			GetComponent<LensFlare>().enabled = !GetComponent<LensFlare>().enabled;
		}
	}
}
