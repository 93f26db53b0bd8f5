// Stand-in for the tk2d sprite toolkit: a renderer's stand-in that keeps what it is told to show.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = Color.white;
}

public class tk2dAnimatedSprite : tk2dSprite {
	public string playingClip;

	public void Play (string clipName) {
		playingClip = clipName;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string playingClip;

	public void Play (string clipName) {
		playingClip = clipName;
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = string.Empty;
	public Color color = Color.white;
	public int maxChars = 16;
	// What the mesh shows: the text as of the last Commit, cut to maxChars.
	public string shownText = string.Empty;

	public void Commit () {
		shownText = text.Length > maxChars ? text.Substring(0, maxChars) : text;
	}
}
