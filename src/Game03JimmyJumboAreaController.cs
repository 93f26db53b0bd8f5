/*
 * Plays reaction animations and sounds on three sprite animators for a right or wrong answer, then
 * returns them to their waiting loops after three seconds. Each coroutine takes a number from
 * lastAnimation before it waits. Only the latest one restores the sprites, so a quick second
 * answer is not cut short by the first one's timer. isAnimating reports whether a reaction is
 * still in progress.
 */
using UnityEngine;
using System.Collections;

public class Game03JimmyJumboAreaController : MonoBehaviour {

	public tk2dAnimatedSprite mikeyMonkey;
	public tk2dSpriteAnimator mikeyMonkeyScreen;
	public tk2dSpriteAnimator jimmyJumbo;

	public AudioClip mikeyMonkeyAngrySound;
	public AudioClip mikeyMonkeyHappySound;

	private bool is_animating;
	// The latest animation started; an earlier one that ends leaves it playing.
	private int lastAnimation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public IEnumerator rightAnswerAnimations( float numOfRightAnswers, float maxAnswers) {

		Debug.Log("Right animation");
		is_animating = true;

		mikeyMonkey.Play("Angry");
		mikeyMonkeyScreen.Play("MMAngry");
		jimmyJumbo.Play("JJWin");

		AudioSource.PlayClipAtPoint(mikeyMonkeyAngrySound, transform.position, 0.5f);

		int animation = ++lastAnimation;
		yield return new WaitForSeconds(3f);
		// An older coroutine leaves here without clearing is_animating, which the latest one
		// clears.
		if (animation != lastAnimation) yield break;
		mikeyMonkey.Play("Waiting");
		mikeyMonkeyScreen.Play("MMWaiting");
		jimmyJumbo.Play("JJWaiting");

		Debug.Log("END Right animation");
		is_animating = false;

	}

	public IEnumerator wrongAnswerAnimations() {

		is_animating = true;

		mikeyMonkey.Play("Smiling");
		mikeyMonkeyScreen.Play("MMSmiling");
		AudioSource.PlayClipAtPoint(mikeyMonkeyHappySound, transform.position, 0.5f);
		jimmyJumbo.Play("JJLose");

		int animation = ++lastAnimation;
		yield return new WaitForSeconds(3f);
		if (animation != lastAnimation) yield break;
		mikeyMonkey.Play("Waiting");
		mikeyMonkeyScreen.Play("MMWaiting");
		jimmyJumbo.Play("JJWaiting");

		is_animating = false;
	}

	public bool isAnimating(){

		return is_animating;

	}

}
