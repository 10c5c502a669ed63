// A small working replacement for the tween library iTween, written for this project from its
// callers in src/: each tween is a script on the tweened object that advances in the frame loop.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each tween call adds an iTween component to the target, and that component reads its Hashtable
/// every frame, takes its start values once the delay has passed, eases the transform or value, and
/// removes itself at the end unless it ping-pongs.
/// </summary>
public class iTween : MonoBehaviour {

	private string kind;
	private Hashtable args;
	private float elapsed;
	private bool begun;
	private bool back;
	private Vector3 fromPosition, toPosition, byAngles;
	private Quaternion fromRotation, toRotation;

	/// <summary>
	/// Keys and values in turn; the keys are case-insensitive.
	/// </summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// An odd count of arguments drops the last key here, while iTween logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "MoveTo", args);
	public static void MoveBy(GameObject target, Hashtable args) => Launch(target, "MoveBy", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "RotateTo", args);
	public static void RotateBy(GameObject target, Hashtable args) => Launch(target, "RotateBy", args);
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "ValueTo", args);

	// Stops every tween of the object; a stopped tween sends no more messages.
	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, string kind, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Number(string key, float otherwise) => args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;

	// The start values are taken once the delay is over.
	void Begin() {
		begun = true;
		fromPosition = transform.position;
		fromRotation = transform.rotation;
		byAngles = new Vector3(Number("x", 0), Number("y", 0), Number("z", 0));
		toPosition = kind == "MoveBy" ? fromPosition + fromRotation * byAngles : args["position"] is Transform t ? t.position : args["position"] as Vector3? ?? fromPosition;
		toRotation = args["rotation"] is Transform r ? r.rotation : fromRotation;
		byAngles = byAngles * 360;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0), time = Number("time", 1);
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = Math.Min((elapsed - delay) / time, 1);
		float e = Ease(back ? 1 - t : t);
		switch (kind) {
			case "MoveTo":
			case "MoveBy":
				transform.position = fromPosition + (toPosition - fromPosition) * e;
				break;
			case "RotateTo":
				transform.rotation = Quaternion.Slerp(fromRotation, toRotation, e);
				break;
			case "RotateBy":
				transform.rotation = fromRotation * Quaternion.Euler(byAngles * e);
				break;
			case "ValueTo":
				float from = Number("from", 0);
				Send("onupdate", gameObject, from + (Number("to", 0) - from) * e);
				break;
		}
		if (t < 1) return;
		// pingPong goes back and forth for ever.
		if ("pingPong".Equals(args["looptype"] as string, StringComparison.OrdinalIgnoreCase)) {
			back = !back;
			elapsed -= time;
			return;
		}
		Send("oncomplete", args["oncompletetarget"] as GameObject ?? gameObject, null);
		Destroy(this);
	}

	void Send(string key, GameObject target, object value) {
		if (args[key] is string message) target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t) {
		const float overshoot = 1.70158f * 1.525f;
		switch (args["easetype"] as string) {
			case "easeInSine": return 1 - (float)Math.Cos(t * Math.PI / 2);
			case "easeOutSine": return (float)Math.Sin(t * Math.PI / 2);
			case "easeInCubic": return t * t * t;
			case "easeOutCubic": return 1 - (1 - t) * (1 - t) * (1 - t);
			case "easeInOutExpo":
				if (t <= 0 || t >= 1) return t;
				return t < .5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
			case "easeInOutBack":
				float s = 2 * t;
				return t < .5f ? s * s * ((overshoot + 1) * s - overshoot) / 2 : ((s - 2) * (s - 2) * ((overshoot + 1) * (s - 2) + overshoot) + 2) / 2;
			// Any missing or unknown ease type runs linear here, while iTween's default is
			// easeOutExpo.
			default: return t;
		}
	}
}
