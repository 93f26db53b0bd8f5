// Stand-in for the HOTween tweening library: moves a Vector3 field of a target (Transform.localPosition here) to its end value over frames.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {

	public static class HOTween {
		private static Tweener runner;
		private static bool overwrite;

		public static void Init (bool permanentInstance, bool renameInstance, bool allowMultipleInstances) {
			if (runner) return;
			GameObject go = new GameObject("HOTween");
			Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Tweener>();
		}

		public static void EnableOverwriteManager (bool enable) {
			overwrite = enable;
		}

		public static void To (object target, float duration, string property, Vector3 endValue) {
			Init(true, true, true);
			Tween tween = new Tween { target = target, member = target.GetType().GetField(property), duration = duration, end = endValue };
			tween.start = tween.Value;
			if (overwrite) runner.tweens.RemoveAll(t => t.target == target && t.member == tween.member);
			runner.tweens.Add(tween);
		}
	}

	internal class Tween {
		public object target;
		public FieldInfo member;
		public float duration, elapsed;
		public Vector3 start, end;

		public Vector3 Value {
			get { return (Vector3) member.GetValue(target); }
			set { member.SetValue(target, value); }
		}

		// One frame's step; true once the end value is reached.
		public bool Step (float deltaTime) {
			elapsed += deltaTime;
			float t = duration > 0 ? System.Math.Min(1f, elapsed / duration) : 1f;
			Value = start + (end - start) * t;
			return t >= 1f;
		}
	}

	// The component that steps the tweens every frame, on an object kept across level loads.
	internal class Tweener : MonoBehaviour {
		internal readonly List<Tween> tweens = new List<Tween>();

		void Update () {
			tweens.RemoveAll(t => !(t.target is Object) || !(Object) t.target || t.Step(Time.deltaTime));
		}
	}
}
