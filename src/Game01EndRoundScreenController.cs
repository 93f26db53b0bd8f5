/*
 * End-of-round panel. SetPoints fills three scores, SetWinMode or SetLoseMode picks the animations
 * and queues a sound, and the caller polls the two buttons through ContinueButtonIsPushed and
 * ExitButtonIsPushed. It hides itself in Start. While active, Update keeps its background audio
 * looping and plays the queued sound once.
 */
using UnityEngine;

public class Game01EndRoundScreenController : MonoBehaviour {	
	//string
	private string points;
	
	//textMesh points
	public tk2dTextMesh pointsText;
	public tk2dTextMesh secondsText;
	public tk2dTextMesh totalPointsText;
	
	//buttons
	public Game01GenericButtonController exitButton;
	public Game01GenericButtonController continueButton;
	
	//Player animations
	public tk2dAnimatedSprite jimmyJamboAnimation;
	public tk2dAnimatedSprite mikeyMonkeyAnimation;
	
	//win/lose animation
	public tk2dAnimatedSprite winLoseTextAnimation;
	
	/// <summary>
	/// One-shot sound request: "win", "lose" or "none". Update plays it and clears it, so it is
	/// heard once per SetWinMode or SetLoseMode call.
	/// </summary>
	private string playSoundEvent = "none";
	public AudioClip winSound;
	public AudioClip loseSound;
	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		//visualizza il game over
		gameObject.SetActive(true);

		if (!audio.isPlaying) {
			audio.Play();
		};
		
		if (playSoundEvent != "none") {
			if (playSoundEvent == "win")
				AudioSource.PlayClipAtPoint(winSound, transform.position, 0.4f);
			else
				AudioSource.PlayClipAtPoint(loseSound, transform.position, 0.5f);
			playSoundEvent = "none";
		}
	}
	
	public void SetPoints(int roundPts, int secondsPts, int totalPoints) {
		pointsText.text = formatNumber(roundPts);
		secondsText.text = formatNumber(secondsPts);
		totalPointsText.text = formatNumber(totalPoints);
		pointsText.Commit();
		secondsText.Commit();
		totalPointsText.Commit();
	}
	
	private string formatNumber (int pts) {
		string tempString = pts.ToString();
		string retString = string.Empty;
	
		int numLen = tempString.Length;
		// Zero and negative scores both print as "0".
		if(pts <= 0) {
			retString = "0";
		} else {
		
			for (int i = 0; i < numLen; i++) {
				// A dot goes before each digit that starts a group of three counted from the
				// right: 1234567 gets dots before '2' and '5', giving "1.234.567".
				if(((numLen - i) % 3) == 0 && i != 0) {
					retString+=".";
				}
				retString += tempString[i];
			}
		}
	
		return retString;
	}
	
	
	public void SetButtonText(string text) {
		// Looks up the child named "ContinueButton" on every call, rather than using the
		// continueButton field.
		tk2dTextMesh buttonText =  transform.Find("ContinueButton").GetComponentInChildren<tk2dTextMesh>();
		
		buttonText.text = text;
		buttonText.Commit();
	}
	
	public bool ContinueButtonIsPushed() {
		return continueButton.isPushed();		
	}
	
	public bool ExitButtonIsPushed() {
		return exitButton.isPushed();		
	}
	
	public void SetWinMode() {
		jimmyJamboAnimation.Play("Win");
		jimmyJamboAnimation.animation.Play();
		winLoseTextAnimation.Play("win");
		mikeyMonkeyAnimation.Play("Lose");
		mikeyMonkeyAnimation.animation.Stop();
		playSoundEvent = "win";
	}
	
	public void SetLoseMode() {
		jimmyJamboAnimation.Play("Lose");
		winLoseTextAnimation.Play("lose");
		jimmyJamboAnimation.animation.Stop();
		mikeyMonkeyAnimation.Play("Win");
		mikeyMonkeyAnimation.animation.Play();
		playSoundEvent = "lose";
	}
	
	public void ShowScreen(bool state) {
		gameObject.SetActive(state);
	}
	
	public bool isVisible() {
		return gameObject.activeSelf;
	}
}
