using UnityEngine;

/// <summary>
/// A Game01GenericButtonController that can be switched off: clicks arrive only while its collider
/// is enabled.
/// </summary>
public class GenericButtonComponent : Game01GenericButtonController {

	public void EnableButton() {
		collider.enabled = true;
	}

	public void DisableButton() {
		collider.enabled = false;
	}

	public bool IsEnabled() {
		return collider.enabled;
	}
}
