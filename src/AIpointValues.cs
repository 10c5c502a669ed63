/*
 * Path point data read by AI_move; Current() returns the state's name.
 */
using UnityEngine;

public class AIpointValues : MonoBehaviour {

	public State current;
	public float time;
	public float delay;
	public float setSpeed = 10;

	public string Current(){

		return current.ToString();

	}
}
