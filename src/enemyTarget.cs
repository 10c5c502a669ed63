using UnityEngine;
using System.Collections.Generic;

// targetting system for AI
public class EnemyTarget : MonoBehaviour {

	public Texture2D targetTexture;
	private Transform target;
	public Transform heli;
	public Camera cam;
	public GUISkin skin;
	private Vector3 guiPos;
	private float distance;
	private targetDetails details;
	private int targetInt;

	public float targetTextureSize = 50;
	public float targetRange = 2000;

	// store targets
	private List<GameObject> targetList = new List<GameObject>();
	private List<GameObject> targets = new List<GameObject>();

	private bool targetOn = true;	

	private List<GameObject> RemoveList = new List<GameObject>();
		
	/// <summary>
	/// The target list is rebuilt only when Tab is pressed, not every frame.
	/// </summary>
	void Update(){


		// Tab key Works like change target button in game
		if(Input.GetKeyDown(KeyCode.Tab)){

			// if target turned off switch it back on
			if (!targetOn){
				 targetOn = true;
			}

			targets.Clear();
			targetList.Clear();
			
			// find targets with this tag
			targets.AddRange(GameObject.FindGameObjectsWithTag("Targets"));
			
			//check if they are in range
			for (int i = 0; i < targets.Count; i++){
		      // Strict less-than, so a target exactly at targetRange is left out.
		      if (Vector3.Distance(heli.position, targets[i].transform.position) < targetRange){	              
		              
		              // if in range add them to the list
		              // unless they already exist in the list
		              if (!targetList.Contains(targets[i])){
				              		targetList.Add(targets[i]);
				              		Debug.Log("added");
		              }
		              Debug.Log("Already exists");
		      } else{
			              // remove things thats outa there range
			            if (targetList.Contains(targets[i])){
			              		targetList.Remove(targets[i]);
			              		Debug.Log("removed");
		              }
		              Debug.Log("Not in list");
		              
		      }
			}
			
			
			// this is so that the target increments from one target to the next
			if (targetInt >= targetList.Count){
			 targetInt = 0;
			}

			if (targetList.Count == 0){
				target = null;
			} else {
				target = targetList[targetInt].transform;
				details = target.GetComponent<targetDetails>();
				// Advances so the next press selects the following target; with 3 targets the
				// order is 0, 1, 2, 0.
				targetInt ++;
			}
			
			// incase they press it in succession
			if (targetInt >= targetList.Count){
			 targetInt = 0;
			}
			
		}
		
		// turn targetting off
		if (Input.GetKey(KeyCode.Tab) && Input.GetKey(KeyCode.R)){
			targetOn = false;
			target = null;
		}

		// Drops a target that has flown out of range since it was picked, without waiting for
		// another Tab.
		if (target != null && Vector3.Distance(heli.position, target.position) > targetRange){
			target = null;
		}
		
		// define the targets position when needed
		if (targetOn && target != null){
			guiPos =  cam.WorldToScreenPoint(target.position);
			// The offsets place the box near the target, and y is flipped because GUI coordinates
			// start at the top while screen coordinates start at the bottom.
			guiPos.x = guiPos.x - 12.5f;
			guiPos.y = Screen.height - guiPos.y - 20;

			// find how far away the target is
			distance = Vector3.Distance(heli.transform.position, target.position);
		}
	}

	// helicopter weapons needs to know what the target its shooting at
	public Transform GetTarget() {
		return target;
	}

	void OnGUI () {

		GUI.skin = skin;
		
		//only draw target box if its on and target is visible
		if (targetOn && target != null && target.transform.renderer.isVisible) {

			
			//draw name of target
			GUI.Label(new Rect(guiPos.x - 40, guiPos.y - 18, 100, 20),details.name);
		
			// draw target box
			GUI.DrawTexture(new Rect(guiPos.x, guiPos.y, targetTextureSize, targetTextureSize), targetTexture);

			// draw distance
			GUI.Label(new Rect(guiPos.x - 40, guiPos.y + 22, 100, 20),distance.ToString("0.0M"));
			
		} 		

	}
}
