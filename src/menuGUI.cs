/*
 * Shows a list of control key bindings in a 200-pixel-wide area at the left of the screen while
 * menu is true. Update flips menu each time H is released, so the list starts visible and each
 * release hides or shows it.
 */
using UnityEngine;

public class menuGUI : MonoBehaviour {

	public GUIStyle Skin;

	private bool menu = true;

	void OnGUI(){

		if(menu){
		
			// The area spans the full screen height so the list has room to run down the left
			// edge.
			GUILayout.BeginArea(new Rect(40,10,200,Screen.height), Skin);
			GUILayout.BeginVertical();
			
			GUILayout.Box("Controls");
			GUILayout.Label("Change weapon - F");
			GUILayout.Label("Fire weapon - Mouse 0");
			GUILayout.Label("Target / Change target - Tab");
			GUILayout.Label("Engine must be 'ready' to be able to use collective / pitch / raw. Altitude must be < 1 to be able to turn off the engine.");
			GUILayout.Label("engine start - E");
			GUILayout.Label("engine stop - Q");
			GUILayout.Label("Collective raise - LShift");
			GUILayout.Label("collective lower - Lctrl");
			GUILayout.Label("roll left - A");
			GUILayout.Label("roll right - D");
			GUILayout.Label("pitch forward - W");
			GUILayout.Label("pitch back - S");
			GUILayout.Label("yaw left - C");
			GUILayout.Label("yaw Right - Z");
			GUILayout.Label("Fire rockets - Left click");
			GUILayout.Label("Move camera - mouse");
			GUILayout.Label("Camera zoom - Mouse wheel");
			GUILayout.Label("Hide this menu - H");
			
			
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}

	void Update(){
		if(Input.GetKeyUp(KeyCode.H)){
			// `=!` assigns the negation of menu, toggling it.
			menu =! menu;
		}
	}
}
