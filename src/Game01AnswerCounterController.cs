/*
 * Shows answer progress as a column of icons that play "Correct" for answered slots and
 * "Unanswered" for the rest. InitAnswersDisplay lays out and enables the icons. Callers change
 * numberOfAnswers through Increment or SetToZero, and Update redraws only when that count differs
 * from the last one drawn.
 */
using UnityEngine;

public class Game01AnswerCounterController : MonoBehaviour {

	public GameObject[] answersIcons;
	
	public int numberOfAnswers;
	/// <summary>
	/// Last count drawn. SetToZero puts -1 here so the next Update redraws even when the count is
	/// already 0.
	/// </summary>
	private int currentNumberOfAnswers;
	public int maxNumberOfAnswers;
	
	public float iconWidth;
	
	void Start () {
		InitAnswersDisplay();
	}
	
	void Update () {
		if(currentNumberOfAnswers != numberOfAnswers) {
			// Clamp so UpdateAnswers never marks more icons than there are slots.
			if (maxNumberOfAnswers < numberOfAnswers) 
				numberOfAnswers = maxNumberOfAnswers;			
			UpdateAnswers();
			currentNumberOfAnswers = numberOfAnswers;
		}
	}
	
	public int GetNumOfAnswers() {
		return currentNumberOfAnswers;
	}
	
	private void UpdateAnswers() {
		for (int i = 0; i < maxNumberOfAnswers; i++) {
			tk2dAnimatedSprite iconAnim = (tk2dAnimatedSprite) answersIcons[i].GetComponent(typeof(tk2dAnimatedSprite));
			if (i < numberOfAnswers) {
				iconAnim.Play("Correct");
			} else {
				iconAnim.Play("Unanswered");
			}
		}
	}
	
	public void SetToZero() {
		currentNumberOfAnswers = -1;
		numberOfAnswers = 0;
	}
	
	public void Increment() {
		numberOfAnswers ++;
	}
	
	public bool AllAnswered() {
		// An empty counter never reports done, so a round with no slots cannot be won at once.
		if (maxNumberOfAnswers == 0)
			return false;
		return (maxNumberOfAnswers == numberOfAnswers);
	}
	
	public void InitAnswersDisplay () {
		if (maxNumberOfAnswers > answersIcons.Length) maxNumberOfAnswers = answersIcons.Length;
	
		float currentHeight = 0;
		for (int i = 0; i < answersIcons.Length; i++) {
			if (i < maxNumberOfAnswers) {
				answersIcons[i].SetActive(true);
				
				Component[] components = answersIcons[i].GetComponentsInChildren(typeof(Renderer));
				foreach (Renderer comp in components) {
					comp.renderer.enabled = true;
				}
				
				answersIcons[i].transform.position = transform.position;
				answersIcons[i].transform.position += Vector3.up * currentHeight;
				// Each visible icon sits iconWidth below the previous one. With iconWidth 0.5,
				// icons land at 0, -0.5 and -1 units from this object.
				currentHeight -= iconWidth;
			} else {
				answersIcons[i].SetActive(false);
			
				Component[] components = answersIcons[i].GetComponentsInChildren(typeof(Renderer));
				foreach (Renderer comp in components) {
					comp.renderer.enabled = false;
				}
			}
		}
	
	}
}
