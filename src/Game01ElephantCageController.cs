/*
 * Shows one binary digit as an elephant in a cage. A click toggles currentValue, and Update
 * replays the button, hint and character animations whenever the value changes. getNumericValue
 * yields baseDigitValue when on and 0 when off, so summing several cages builds a number. Opening
 * the cage tweens the gate upward with HOTween and plays a happy or sad clip; closing snaps it
 * back.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;


public class Game01ElephantCageController : MonoBehaviour {

	public bool currentValue;
	/// <summary>
	/// Last value animated. Update compares against it so the animations restart only on a change.
	/// </summary>
	private bool lastValue;
	public int baseDigitValue = 1; 
	public string elephantName = "JJ";

	public tk2dSprite gateSprite;
	public tk2dAnimatedSprite characterAnimations;
	public tk2dAnimatedSprite buttonAnimations;
	public tk2dAnimatedSprite hintBinaryAnimations;
	public tk2dTextMesh hintDecimalText;
	
	public AudioClip pushUpButtonSound;
	public AudioClip pushDownButtonSound;
	
	public float cageCloseYPoistion;
	public float cageOpenYPoistion = 0.3f;
	
	private string normalClipName;
	private string pushClipName;
	private string happyClipName;
	private string sadClipName;
	private string pushHappyClipName;
	private string pushSadClipName;
	
	/// <summary>
	/// Start builds the clip names from elephantName, a space and one of these ids, for example "JJ
	/// Push".
	/// </summary>
	private string normalClipIdString = "Normal";
	private string pushClipIdString = "Push";
	private string sadClipIdString = "Sad";
	private string happyClipIdString = "Happy";
	private string pushSadClipIdString = "Push Sad";
	private string pushHappyClipIdString = "Push Happy";
	
	/// <summary>
	/// Only a click sets this, so the button sound plays for toggles made by the player and not for
	/// a value set from code.
	/// </summary>
	private bool clicked = false;
	
	void Start () {
		// HOTween has to be inited.
   		 HOTween.Init(false, false, false);
	
		// Init setting the names of the animation clips for this character, from the elephant name.
		normalClipName = elephantName + " " + normalClipIdString;
		pushClipName = elephantName + " " + pushClipIdString;
		
		happyClipName = elephantName + " " + happyClipIdString;
		sadClipName = elephantName + " " + sadClipIdString;
		
		pushHappyClipName = elephantName + " " + pushHappyClipIdString;
		pushSadClipName = elephantName + " " + pushSadClipIdString;

		hintDecimalText.text = baseDigitValue.ToString();
		hintDecimalText.Commit();
		
		UpdateAnimations();
	}

	
	void Update () {
		if (lastValue != currentValue) {
			lastValue = currentValue;
			UpdateAnimations();
		}
	}
	
	private void UpdateAnimations () {
		if (currentValue) {
			buttonAnimations.Play("On");
			hintBinaryAnimations.Play("On");
			if (clicked) {
				AudioSource.PlayClipAtPoint(pushUpButtonSound, transform.position);
				clicked = false;
			}
			
			characterAnimations.Play(pushClipName);
		} else {
			buttonAnimations.Play("Off");
			hintBinaryAnimations.Play("Off");
			if (clicked) {
				AudioSource.PlayClipAtPoint(pushDownButtonSound, transform.position);
				clicked = false;
			}
			
			characterAnimations.Play(normalClipName);
		}
	
	}
	
	void OnMouseUpAsButton () {
		currentValue = !currentValue;
		clicked = true;
	}
	
	public int getNumericValue() {
		if (currentValue)
			return baseDigitValue;
		else 
			return 0;
	}
	
	public void ShowNumericHint() {
		hintDecimalText.text = baseDigitValue.ToString();
		hintDecimalText.Commit();
	}
	
	public void HideNumericHint() {
		hintDecimalText.text = string.Empty;
		hintDecimalText.Commit();
	}
	
	/// <summary>
	/// This collider is disabled for the whole animation so the cage cannot be toggled mid-tween.
	/// The clip is chosen from happy and currentValue; for example, happy with the digit on plays
	/// the push-happy clip.
	/// </summary>
	public IEnumerator OpenCageAnimation (bool half, bool happy = true) {
		collider.enabled = false;
		if (happy && currentValue) {
			characterAnimations.Play(pushHappyClipName);
		} else if (happy && !currentValue) {
			characterAnimations.Play(happyClipName);
		} else if (!happy && currentValue) {
			characterAnimations.Play(pushSadClipName);
		} else {
			characterAnimations.Play(sadClipName);
		}
		
		Vector3 loc = gateSprite.transform.localPosition;
		float animationDuration = 1.2f;
		float increment = 1f;
		// A half opening raises the gate to a third of the height: with cageOpenYPoistion 0.3 the
		// target y is 0.3 × 0.33 = 0.099.
		if (half)
			increment *= 0.33f;
		HOTween.To(gateSprite.transform, animationDuration, "localPosition", new Vector3(loc.x, cageOpenYPoistion * increment, loc.z));
		// Waits as long as the tween lasts before clicks are allowed again.
		yield return new WaitForSeconds(animationDuration);
		collider.enabled = true;
	}
	
	public void CloseCageAnimation () {
		collider.enabled = false;
		Vector3 loc = gateSprite.transform.localPosition;
		// Closing is instant, with no tween.
		gateSprite.transform.localPosition = new Vector3(loc.x, cageCloseYPoistion, loc.z);
		characterAnimations.Play(normalClipName);
		collider.enabled = true;
	}
}
