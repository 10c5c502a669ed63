// Stand-in for the game engine (UnityEngine), written for this project: the frame loop that the
// engine runs (Engine, stand-in only), time, screen, input, logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The engine's part: holds the scene, runs its frames and takes the host's input.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		internal static System.Random random;
		internal static int frames;

		// Input of the current frame, set by the host.
		public static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static string click;

		// The GUI lines of the last frame.
		public static List<string> gui = new List<string>();

		public static void NewScene() {
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			objects.Clear();
			destroyed.Clear();
			Physics.touching.Clear();
			held.Clear();
			down.Clear();
			up.Clear();
			axes.Clear();
			gui.Clear();
			click = null;
			random = new System.Random(0);
			frames = 0;
		}

		// Takes the object and its children out of the scene, to be instantiated later.
		public static void Prefab(GameObject prefab) {
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
		}

		/// <summary>
		/// Start of the scripts not yet started, FixedUpdate, the physics step, Update, LateUpdate,
		/// OnGUI, then the frame's Destroys.
		/// </summary>
		public static void Frame() {
			frames++;
			foreach (MonoBehaviour m in Scripts().Where(m => !m.started)) {
				m.started = true;
				Call(m, "Start", null);
			}
			Send("FixedUpdate");
			Physics.Step();
			Send("Update");
			Send("LateUpdate");
			gui.Clear();
			Send("OnGUI");
			foreach (Object o in destroyed) {
				if (o is GameObject go) {
					go.transform.parent = null;
					Prefab(go);
				} else {
					((Component)o).gameObject.components.Remove((Component)o);
				}
			}
			destroyed.Clear();
		}

		static MonoBehaviour[] Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToArray();

		static void Send(string message) {
			foreach (MonoBehaviour m in Scripts().Where(m => m.started && m.enabled)) Call(m, message, null);
		}

		// Calls the method by name, private ones too, with the value where it takes one; an
		// exception is printed and the frame goes on.
		internal static void Call(MonoBehaviour target, string name, object value) {
			MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try {
				method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				Console.WriteLine("exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		internal static void Draw(string text, Rect? position = null) {
			gui.Add(position == null ? text : text + " " + position);
		}
	}

	public static class Time {
		// 50 frames a second, one physics step a frame.
		public static float deltaTime => 0.02f;
		public static float time => Engine.frames * deltaTime;
	}

	public static class Screen {
		public static int width => 1024;
		public static int height => 768;
	}

	public enum KeyCode { A, C, D, E, F, H, Q, R, S, W, Z, Alpha1, Alpha2, Alpha3, Tab, LeftShift, LeftControl, LeftAlt, Mouse0 }

	public static class Input {
		public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => Engine.up.Contains(key);

		// "Mouse X", "Mouse Y" or "Mouse ScrollWheel".
		public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		// There is no browser here, so the address is printed.
		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}
	}
}
