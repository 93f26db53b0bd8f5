// Stand-in for the Unity engine: objects, components and the scene tree, enough to run the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Marks the root of the target's tree, so a child passed in keeps its whole tree. Unity
	/// instead acts only on root objects and warns when given a child.
	/// </summary>
	public class Object {
		internal bool alive = true;
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object obj) {
			return obj != null && obj.alive;
		}

		public override string ToString () {
			return name + " (" + GetType().Name + ")";
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T[] FindObjectsOfType<T> () where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy) found.AddRange(go.components.FindAll(c => c is T).ConvertAll(c => (T) c));
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		private bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return alive && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.owner = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent (Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T> () where T : Component {
			return (T) GetComponent(typeof(T));
		}

		public Component[] GetComponentsInChildren (Type type) {
			List<Component> found = new List<Component>();
			if (activeInHierarchy) {
				found.AddRange(components.FindAll(c => type.IsInstanceOfType(c)));
				foreach (Transform child in transform.children)
					found.AddRange(child.gameObject.GetComponentsInChildren(type));
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T> () where T : Component {
			Component[] found = GetComponentsInChildren(typeof(T));
			return found.Length > 0 ? (T) found[0] : null;
		}

		public static GameObject FindWithTag (string tag) {
			// A tag that no active object carries gives null, as in Unity. A tag that was never
			// defined also gives null here, unlike Unity, which throws.
			return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindWithTag(tag);
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public Component GetComponent (Type type) { return owner.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T> () where T : Component { return owner.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren (Type type) { return owner.GetComponentsInChildren(type); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Step();
			if (!coroutine.done) Engine.coroutines.Add(coroutine);
			return coroutine;
		}
	}

	public class Transform : Component {
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			// World position here is only the sum of the local positions up the tree. In Unity, a
			// parent's rotation and scale also move the child.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform Find (string childName) {
			// Matches only a direct child's exact name, unlike Unity's Find, which also follows
			// paths split by slashes.
			return children.Find(child => child.name == childName);
		}

		// The angle is in radians, as in Unity.
		public void RotateAroundLocal (Vector3 axis, float angle) {
			localEulerAngles = localEulerAngles + axis * (angle * Mathf.Rad2Deg);
		}
	}

	public class Coroutine {
		private readonly MonoBehaviour owner;
		private readonly IEnumerator routine;
		private float resumeAt;
		private int yieldFrame;
		private Coroutine waitingFor;
		internal bool done;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal bool OwnerActive { get { return owner.gameObject.activeInHierarchy; } }

		internal bool Ready {
			get { return Engine.frameCount > yieldFrame && Time.time >= resumeAt - 0.0001f && (waitingFor == null || waitingFor.done); }
		}

		internal void Step () {
			if (!routine.MoveNext()) {
				done = true;
				return;
			}
			yieldFrame = Engine.frameCount;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = wait != null ? Time.time + wait.seconds : Time.time;
			waitingFor = routine.Current as Coroutine;
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
