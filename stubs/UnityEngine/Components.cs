// Stand-in for the Unity engine's built-in components: they keep their state, and play sounds by printing them.
using System;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		private bool playing;
		private bool paused;

		public bool isPlaying { get { return playing && !paused; } }

		public void Play () { playing = true; paused = false; }
		public void Stop () { playing = false; paused = false; }
		public void Pause () { paused = playing; }
		public void UnPause () { paused = false; }

		// The audio device's stand-in: a one-shot sound is printed.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1f) {
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class Animation : Behaviour {
		public bool isPlaying;

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class GUIText : Behaviour {
		public string text = string.Empty;
	}

	public class GUITexture : Behaviour {
		public Color color = Color.white;
		public Rect pixelInset;
	}
}
