using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the round name, then counts 3, 2, 1, a second each. The panel is a child, so the
/// countdown runs on this always active object.
/// </summary>
public class Game01RoundScreenController : MonoBehaviour {

	public string currentRound;
	public bool isCounting;

	public GameObject panel;
	public tk2dTextMesh text;

	void Start () {
		if (!isCounting)
			panel.SetActive(false);
	}

	public void startCountDown() {
		isCounting = true;
		StartCoroutine(CountDown());
	}

	private IEnumerator CountDown() {
		panel.SetActive(true);
		string[] labels = { currentRound, "3", "2", "1" };
		foreach (string label in labels) {
			text.text = label;
			text.Commit();
			yield return new WaitForSeconds(1f);
		}
		panel.SetActive(false);
		isCounting = false;
	}
}
