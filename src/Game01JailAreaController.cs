using UnityEngine;
using System.Collections;

/// <summary>
/// The row of cages: cage i is worth 2^i, and only the first numberOfActiveCages are shown. The
/// animations keep isAnimating true until they end.
/// </summary>
public class Game01JailAreaController : MonoBehaviour {

	public Game01ElephantCageController[] cages;

	public int numberOfActiveCages;
	private int shownCages = -1;

	// The cages' gate tween lasts 1.2 s; closed cages stay in view for a moment.
	private float openCageTime = 1.2f;
	private float closedCageTime = 0.5f;

	private bool animating;

	void Update () {
		if (shownCages != numberOfActiveCages) {
			shownCages = numberOfActiveCages;
			for (int i = 0; i < cages.Length; i++) {
				cages[i].gameObject.SetActive(i < numberOfActiveCages);
			}
		}
	}

	public int getTheNumber() {
		int number = 0;
		foreach (Game01ElephantCageController cage in cages) {
			if (cage.gameObject.activeSelf)
				number += cage.getNumericValue();
		}
		return number;
	}

	public void SetToZero() {
		foreach (Game01ElephantCageController cage in cages) {
			cage.currentValue = false;
		}
	}

	public void ShowDecimalHint() {
		foreach (Game01ElephantCageController cage in cages) {
			cage.ShowNumericHint();
		}
	}

	public void HideDecimalHint() {
		foreach (Game01ElephantCageController cage in cages) {
			cage.HideNumericHint();
		}
	}

	public void EnableCageClick() {
		foreach (Game01ElephantCageController cage in cages) {
			cage.collider.enabled = true;
		}
	}

	public void DisabelCageClick() {
		foreach (Game01ElephantCageController cage in cages) {
			cage.collider.enabled = false;
		}
	}

	public bool IsCageClickEnabled() {
		foreach (Game01ElephantCageController cage in cages) {
			if (!cage.collider.enabled)
				return false;
		}
		return true;
	}

	public bool isAnimating() {
		return animating;
	}

	public IEnumerator startRightAnswerAnimations() {
		return OpenCages(false, true, 0);
	}

	/// <summary>
	/// A cage is happy where its value already matches its digit of rightNumber, sad where not.
	/// </summary>
	public IEnumerator startWrongAnswerAnimations(int rightNumber, bool half) {
		return OpenCages(half, false, rightNumber);
	}

	public IEnumerator playNewQuestAnimation() {
		return CloseCages();
	}

	public IEnumerator playOldQuestAnimation() {
		return CloseCages();
	}

	private IEnumerator OpenCages(bool half, bool allHappy, int rightNumber) {
		animating = true;
		foreach (Game01ElephantCageController cage in cages) {
			if (cage.gameObject.activeSelf) {
				bool happy = allHappy || cage.currentValue == ((rightNumber & cage.baseDigitValue) != 0);
				cage.StartCoroutine(cage.OpenCageAnimation(half, happy));
			}
		}
		yield return new WaitForSeconds(openCageTime);
		animating = false;
	}

	private IEnumerator CloseCages() {
		animating = true;
		foreach (Game01ElephantCageController cage in cages) {
			cage.CloseCageAnimation();
		}
		yield return new WaitForSeconds(closedCageTime);
		animating = false;
	}
}
