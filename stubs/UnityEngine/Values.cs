// Stand-in for the Unity engine's value types and static services (time, random, prefs, GUI, log, levels).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1); } }
		public override string ToString () { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public const float Deg2Rad = (float) Math.PI / 180f;
		public const float Rad2Deg = 180f / (float) Math.PI;
		public static float Pow (float f, float p) { return (float) Math.Pow(f, p); }
		public static int RoundToInt (float f) { return (int) Math.Round(f, MidpointRounding.ToEven); }
		public static int CeilToInt (float f) { return (int) Math.Ceiling(f); }
		public static int Abs (int value) { return Math.Abs(value); }
		public static int Max (int a, int b) { return Math.Max(a, b); }
	}

	public static class Random {
		private static readonly System.Random generator = new System.Random();

		// A float from min to max, as in Unity.
		public static float Range (float min, float max) { return min + (float) generator.NextDouble() * (max - min); }
		// The upper end excluded, as in Unity.
		public static int Range (int min, int max) { return max > min ? generator.Next(min, max) : min; }
	}

	public class Time {
		/// <summary>
		/// These are writable fields, unlike Unity's read-only Time properties.
		/// </summary>
		public static float deltaTime;
		public static float time;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 by 600, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}

	public static class GUI {
		/// <summary>
		/// Draws nothing and ignores position. It records the label in Engine.guiButtons and
		/// returns true only when Engine.pressedButton holds that label, then clears it so one
		/// press counts once. Unity returns true on an on-screen click.
		/// </summary>
		public static bool Button (Rect position, string text) {
			Engine.guiButtons.Add(text);
			if (Engine.pressedButton != text) return false;
			Engine.pressedButton = null;
			return true;
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Console.WriteLine("error: " + message); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only, unlike Unity, which saves prefs to disk. A missing key reads 0 in
		/// both.
		/// </summary>
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) { int value; return ints.TryGetValue(key, out value) ? value : 0; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class Application {
		public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }
		public static int loadedLevel { get { return Engine.levelNames.IndexOf(Engine.currentLevel); } }

		public static void LoadLevel (string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive (string name) { Engine.RequestLoad(name, true); }

		// Nothing streams here: a level that is there is all loaded.
		public static float GetStreamProgressForLevel (int levelIndex) {
			return levelIndex >= 0 && levelIndex < Engine.levelNames.Count ? 1f : 0f;
		}
	}
}
