using UnityEngine;

/// <summary>
/// The OK button under the cages. A press counts on release and isPushed reports it once; its
/// width follows the number of cages.
/// </summary>
public class Game01OkButtonController : MonoBehaviour {

	private bool wasPushed;
	private float initialWidth = 1;

	void Start () {
		initialWidth = transform.localScale.x;
	}

	/// <summary>
	/// Eight cages give the full width, four give half.
	/// </summary>
	public void ScaleSizeByCages(int cages) {
		if (cages > 8)
			cages = 8;
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(initialWidth * cages / 8f, scale.y, scale.z);
	}

	public bool isPushed() {
		if (wasPushed) {
			wasPushed = false;
			return true;
		} else {
			return false;
		}
	}

	void OnMouseDown () {
		wasPushed = false;
	}

	void OnMouseUpAsButton () {
		wasPushed = true;
	}

	public void EnableClick() {
		collider.enabled = true;
	}

	public void DisableClick() {
		collider.enabled = false;
	}

	public bool IsEnabled() {
		return collider.enabled;
	}
}
