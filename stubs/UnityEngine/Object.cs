// Stand-in for the game engine (UnityEngine), written for this project: objects, components,
// messages and transforms, as the scripts in src/ use them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum SendMessageOptions { DontRequireReceiver }

	/// <summary>
	/// No == operator is defined here, so a destroyed object does not compare equal to null, unlike
	/// Unity, whose Object reports destroyed objects as null.
	/// </summary>
	public class Object {
		public string name;

		/// <summary>
		/// Clones a GameObject with its components and children into the scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned in this stub, and any other object makes the cast
			// throw. Unity's Instantiate also clones a component.
			GameObject clone = ((GameObject)original).Clone(null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// Removed at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.destroyed.Add(obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components) {
				if (c is Transform) continue;
				// Fields are copied memberwise, so a reference to an object inside the original
				// still points there. Unity's Instantiate points such references at the matching
				// parts of the clone.
				Component k = c.Copy();
				k.gameObject = copy;
				k.started = false;
				copy.components.Add(k);
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
			return copy;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// A tag that is not defined gives an empty array here, unlike Unity, which throws.
			return Engine.objects.Where(o => o.tag == tag).ToArray();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}

		// Itself first, then its children in order, depth first.
		public T GetComponentInChildren<T>() where T : Component {
			T c = GetComponent<T>();
			foreach (Transform child in transform.children) c ??= child.gameObject.GetComponentInChildren<T>();
			return c;
		}

		/// <summary>
		/// Calls the named method, private ones too, on every script of the object.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(m, methodName, value);
		}

		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public Light light => GetComponent<Light>();
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool started;

		internal Component Copy() => (Component)MemberwiseClone();

		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public AudioSource audio => gameObject.audio;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Camera camera => gameObject.camera;
		public Light light => gameObject.light;
		public Renderer renderer => gameObject.renderer;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	/// <summary>
	/// Position and rotation, local to the parent; world values are worked out through the parents.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		// Keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		// Rotate and Translate work in the object's own axes.
		public void Rotate(Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public void Rotate(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void Translate(Vector3 translation) {
			position += rotation * translation;
		}

		public void LookAt(Transform target) {
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}
}
