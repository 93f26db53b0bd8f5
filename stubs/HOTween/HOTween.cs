// Stand-in for the HOTween tweening library: moves a Vector3 property of a target to its end value over frames.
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
			PropertyInfo info = target.GetType().GetProperty(property);
			FieldInfo fieldInfo = info == null ? target.GetType().GetField(property) : null;
			Tween tween = new Tween { target = target, propertyInfo = info, fieldInfo = fieldInfo, duration = duration, end = endValue };
			tween.start = tween.Value;
			if (overwrite) runner.tweens.RemoveAll(t => t.target == target && t.Name == property);
			runner.tweens.Add(tween);
		}
	}

	internal class Tween {
		public object target;
		public PropertyInfo propertyInfo;
		public FieldInfo fieldInfo;
		public float duration, elapsed;
		public Vector3 start, end;

		public string Name { get { return propertyInfo != null ? propertyInfo.Name : fieldInfo.Name; } }

		public Vector3 Value {
			get { return (Vector3) (propertyInfo != null ? propertyInfo.GetValue(target) : fieldInfo.GetValue(target)); }
			set { if (propertyInfo != null) propertyInfo.SetValue(target, value); else fieldInfo.SetValue(target, value); }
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
