/*
 * Steers a missile once SetTarget detaches it from its parent and gives it a Rigidbody. For the
 * first half second it flies straight. After that, FixedUpdate slerps its facing toward the target
 * and sets velocity along its forward axis. With no target it keeps flying straight.
 */
using UnityEngine;

public class Hellfire : MonoBehaviour {

	public Transform target;
	private bool ifTarget;

	public float starttime;

	public float force = .5f;

	public void SetTarget(Transform helTarg){
		target = helTarg;
		ifTarget = true;
		
		starttime = Time.time + .5f;
		
		transform.parent = null;
		
		gameObject.AddComponent<Rigidbody>();
	}

	void FixedUpdate() {

		if (ifTarget){
			if (target == null){
				rigidbody.velocity = transform.forward * 1500 * Time.deltaTime;
			} else {	
				if (Time.time > starttime){
			        Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
	       			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 2 * Time.deltaTime);
	        	}
	        	rigidbody.velocity = transform.forward * 1500 * Time.deltaTime;
	        }

		}
	}
}
