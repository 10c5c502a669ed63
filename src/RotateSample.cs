/*
 * Rocks this object about its x axis and back forever with iTween, starting after 0.4 seconds.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {
	
	//iTween - Rotating Pad
	void Start (){
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}

}
