using UnityEngine;

/// <summary>
/// Shows the points won so far.
/// </summary>
public class Game01PointsController : MonoBehaviour {

	public int currentPoints;
	// -1 is never a score, so the first one is always drawn.
	private int shownPoints = -1;

	public tk2dTextMesh pointsText;

	void Update () {
		if (shownPoints != currentPoints) {
			shownPoints = currentPoints;
			pointsText.text = currentPoints.ToString();
			pointsText.Commit();
		}
	}
}
