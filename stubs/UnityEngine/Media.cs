// Stand-in for the game engine (UnityEngine), written for this project: cameras, lights, audio,
// particles and the immediate-mode GUI. Nothing is drawn or heard: sounds are printed and each
// GUI call of a frame is kept as a line of text. Textures, clips and skins are blank placeholders.
using System;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// A perspective camera with a 60 degree field of view.
	/// </summary>
	public class Camera : Behaviour {
		// Pixels from the bottom left; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = Screen.height / 2f / (float)Math.Tan(30 * Mathf.Deg2Rad) / p.z;
			return new Vector3(Screen.width / 2f + p.x * scale, Screen.height / 2f + p.y * scale, p.z);
		}
	}

	public class Renderer : Component {
		// True while an enabled camera has the object in front of it and on screen.
		public bool isVisible => Engine.objects.Select(o => o.camera).Any(c => c != null && c.enabled && OnScreen(c.WorldToScreenPoint(transform.position)));

		static bool OnScreen(Vector3 p) => p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	public class Light : Behaviour {
	}

	public class LensFlare : Behaviour {
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
		public float minSize, maxSize;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float pitch = 1;
		public AudioClip clip;
		public bool loop;
		public float minDistance = 1;
		public float maxDistance = 500;

		public void Play() {
			Console.WriteLine("sound " + clip?.name + " from " + gameObject.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("sound " + clip?.name + " from " + gameObject.name);
		}
	}

	public class Texture2D : Object {
	}

	public class GUISkin : Object {
	}

	public class GUIStyle : Object {
	}

	public static class GUI {
		public static GUISkin skin;

		public static void Label(Rect position, string text) => Engine.Draw("Label " + text, position);
		public static void Box(Rect position, string text) => Engine.Draw("Box " + text, position);
		public static void DrawTexture(Rect position, Texture2D image) => Engine.Draw("DrawTexture " + image?.name, position);
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect) => Engine.Draw("BeginArea", screenRect);
		public static void BeginArea(Rect screenRect, GUIStyle style) => Engine.Draw("BeginArea", screenRect);
		public static void EndArea() => Engine.Draw("EndArea");
		public static void BeginVertical() => Engine.Draw("BeginVertical");
		public static void EndVertical() => Engine.Draw("EndVertical");
		public static void BeginHorizontal() => Engine.Draw("BeginHorizontal");
		public static void EndHorizontal() => Engine.Draw("EndHorizontal");
		public static void Box(string text) => Engine.Draw("Box " + text);
		public static void Label(string text) => Engine.Draw("Label " + text);

		// True on the frame that the host clicks the button with this text.
		public static bool Button(string text) {
			Engine.Draw("Button " + text);
			return Engine.click == text;
		}
	}
}
