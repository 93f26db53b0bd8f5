// The engine stand-in's own driver, for the host and the tests: levels by name, frames in Unity's order, clicks.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<string> levelNames = new List<string>();
		private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string currentLevel;
		internal static string pendingLevel;
		private static bool pendingAdditive;
		internal static readonly List<string> guiButtons = new List<string>();
		internal static string pressedButton;
		internal static int frameCount;

		public static IList<GameObject> Objects { get { return objects.FindAll(go => go.activeInHierarchy); } }
		public static IList<string> Buttons { get { return guiButtons.AsReadOnly(); } }
		public static string LoadedLevel { get { return currentLevel; } }

		// Forgets every object, level, coroutine and pref, for a new start.
		public static void Reset () {
			foreach (GameObject go in objects) Kill(go);
			objects.Clear();
			coroutines.Clear();
			levelNames.Clear();
			levels.Clear();
			guiButtons.Clear();
			PlayerPrefs.DeleteAll();
			currentLevel = pendingLevel = pressedButton = null;
			Time.time = 0;
		}

		public static void RegisterLevel (string name, Action build) {
			levelNames.Add(name);
			levels[name] = build;
		}

		internal static void RequestLoad (string name, bool additive) {
			if (!levels.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' is not registered");
				return;
			}
			pendingLevel = name;
			pendingAdditive = additive;
		}

		public static void Frame (float length = 0.02f) {
			frameCount++;
			Time.deltaTime = length;
			Time.time += length;
			foreach (MonoBehaviour mb in Behaviours()) {
				// Awake waits here for the next Frame once an object is active in its hierarchy,
				// whereas Unity calls it as soon as an active object is made or loaded.
				if (mb.awoken || !mb.gameObject.activeInHierarchy) continue;
				mb.awoken = true;
				Send(mb, "Awake");
			}
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.started || !mb.awoken || !Running(mb)) continue;
				mb.started = true;
				Send(mb, "Start");
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Running(mb)) Send(mb, "Update");
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (coroutine.done) continue;
				if (!coroutine.OwnerActive) coroutine.done = true;
				else if (coroutine.Ready) coroutine.Step();
			}
			coroutines.RemoveAll(c => c.done);
			guiButtons.Clear();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Running(mb)) Send(mb, "OnGUI");
			if (pendingLevel != null) Load();
		}

		public static void Run (float seconds) {
			for (float t = 0; t < seconds - 0.001f; t += 0.02f) Frame();
		}

		// A click on the active object of that name; where there is none, the OnGUI button of that label.
		public static bool Click (string name) {
			GameObject target = objects.Find(go => go.name == name && go.activeInHierarchy);
			if (target != null) return Click(target);
			if (!guiButtons.Contains(name)) return false;
			pressedButton = name;
			return true;
		}

		// Pressed on the object, then released over it, or elsewhere when releasedOver is false.
		public static bool Click (GameObject target, bool releasedOver = true) {
			Collider collider = target.GetComponent<Collider>();
			if (!target.activeInHierarchy || collider == null || !collider.enabled) return false;
			List<Component> receivers = target.components.FindAll(c => c is MonoBehaviour);
			foreach (Component mb in receivers) Send(mb, "OnMouseDown");
			foreach (Component mb in receivers) Send(mb, "OnMouseUp");
			if (releasedOver) foreach (Component mb in receivers) Send(mb, "OnMouseUpAsButton");
			return true;
		}

		private static void Load () {
			string name = pendingLevel;
			if (!pendingAdditive) {
				foreach (GameObject go in objects.FindAll(go => go.transform.parent == null && !go.keepOnLoad)) Destroy(go);
				currentLevel = name;
			}
			levels[name]();
			pendingLevel = null;
		}

		private static void Destroy (GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			Kill(go);
			objects.Remove(go);
		}

		private static void Kill (GameObject go) {
			go.alive = false;
			foreach (Component c in go.components) c.alive = false;
		}

		// Behaviours in the order their objects were made.
		private static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) list.Add(mb);
				}
			return list;
		}

		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		private static bool Running (MonoBehaviour mb) {
			return mb.enabled && mb.gameObject.activeInHierarchy;
		}

		// Runs a message method found by name on the class or its bases, private ones too.
		private static void Send (Component target, string message) {
			if (!target.alive) return;
			string key = target.GetType().FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method)) {
				for (Type type = target.GetType(); method == null && type != null; type = type.BaseType)
					method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			try {
				if (method != null) method.Invoke(target, null);
			} catch (TargetInvocationException e) {
				// An exception from a message method is rethrown with its own stack trace and ends
				// the frame, whereas Unity logs it and goes on with the next script.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
