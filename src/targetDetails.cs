/*
 * Target data; name, hiding Object.name, is the label EnemyTarget draws.
 */
using UnityEngine;

public class targetDetails : MonoBehaviour {
	public new string name;
	public bool ground;
	public bool air;
	public bool water;
}
