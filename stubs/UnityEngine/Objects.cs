// A plain stand-in for Unity's engine: objects and components, without physics or rendering.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;

		public static Object Instantiate(Object original) {
			return (Object)original.MemberwiseClone();
		}

		/// <summary>
		/// Keeps the whole GameObject, also when a component of it is given, across level loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			Component component = target as Component;
			GameObject gameObject = (component != null) ? component.gameObject : (GameObject)target;
			gameObject.kept = true;
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal bool kept;
		private List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.Find(c => c is T) as T;
		}

		internal List<Component> GetComponents() {
			return components;
		}

		/// <summary>
		/// Calls the method of that name on every component that has one, with value if it takes a
		/// parameter.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component component in components.ToArray()) {
				component.Call(methodName, value);
			}
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name);
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal void Call(string methodName, params object[] args) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
			}
		}
	}

	public class Behaviour : Component {

		internal bool awake;
		private bool on = true;

		/// <summary>
		/// A change calls OnEnable or OnDisable, once the behaviour is awake.
		/// </summary>
		public bool enabled {
			get { return on; }
			set {
				if (value == on) return;
				on = value;
				if (awake) Call(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {

		internal bool started;
		private List<Routine> routines = new List<Routine>();

		private class Routine {
			public IEnumerator steps;
			public int frame;
		}

		/// <summary>
		/// Runs the routine at once up to its first yield; the engine resumes it from the next frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Routine added = new Routine();
			added.steps = routine;
			added.frame = Engine.frame;
			routines.Add(added);
			if (!routine.MoveNext()) routines.Remove(added);
		}

		public void StopAllCoroutines() {
			routines.Clear();
		}

		internal void ResumeCoroutines() {
			foreach (Routine routine in routines.ToArray()) {
				if (routine.frame == Engine.frame || !routines.Contains(routine)) continue;
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				if (wait != null && Engine.time < wait.until - 0.0001f) continue;
				if (!routine.steps.MoveNext()) routines.Remove(routine);
			}
		}
	}

	public class Transform : Component {

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();

		/// <summary>
		/// The parent's position plus localPosition; nothing is rotated or scaled.
		/// </summary>
		public Vector3 position {
			get { return (parent == null) ? localPosition : parent.position + localPosition; }
			set { localPosition = (parent == null) ? value : value - parent.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}

	public class Renderer : Behaviour {
	}

	public class MeshRenderer : Renderer {
		public Material sharedMaterial;
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public class AudioSource : Behaviour {
	}

	/// <summary>
	/// Keeps velocity and gravityScale; nothing moves the body.
	/// </summary>
	public class Rigidbody2D : Component {

		public Vector2 velocity;
		public float gravityScale = 1f;

		/// <summary>
		/// One fixed step of 0.02 s on a body of mass 1.
		/// </summary>
		public void AddForce(Vector2 force) {
			velocity = velocity + force * 0.02f;
		}
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
	}

	public class Collision2D {

		public GameObject gameObject;
		public Collider2D collider;

		/// <summary>
		/// A contact with the given other object and its collider.
		/// </summary>
		public Collision2D(GameObject other) {
			gameObject = other;
			collider = other.GetComponent<Collider2D>();
		}
	}
}
