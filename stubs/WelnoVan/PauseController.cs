// Stand-in for the WelnoVan pause asset: pausing stops the scene's playing sounds, resuming plays them on.
using System.Collections.Generic;
using UnityEngine;

namespace WelnoVan {

	public class PauseController : MonoBehaviour {
		private readonly List<AudioSource> paused = new List<AudioSource>();

		public void ActivatePauseProtocol () {
			foreach (AudioSource source in FindObjectsOfType<AudioSource>()) {
				if (source.isPlaying) {
					source.Pause();
					paused.Add(source);
				}
			}
		}

		public void DeactivatePauseProtocol () {
			foreach (AudioSource source in paused) {
				if (source) source.UnPause();
			}
			paused.Clear();
		}
	}
}
