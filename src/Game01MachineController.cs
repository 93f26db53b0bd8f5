using UnityEngine;

/// <summary>
/// The machine that shows the number to build with the cages.
/// </summary>
public class Game01MachineController : MonoBehaviour {

	public int displayNumber;
	// -1 is never a number to show, so the first one is always drawn.
	private int shownNumber = -1;

	public tk2dTextMesh numberText;

	void Update () {
		if (shownNumber != displayNumber) {
			shownNumber = displayNumber;
			numberText.text = displayNumber.ToString();
			numberText.Commit();
		}
	}
}
