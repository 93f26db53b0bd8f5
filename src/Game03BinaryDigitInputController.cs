/*
 * Groups a row of binary digit toggles into one number entry. SetNumberOfDigits activates the
 * first numDigits + 1 digits, and GetValue reads the active ones as bits. Reset, Enable and
 * Disable are passed through to every digit.
 */
using UnityEngine;

public class Game03BinaryDigitInputController : MonoBehaviour {

	public Game03BinayNumberText[] digits;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetNumberOfDigits(int numDigits){
		for ( int i = 0; i < digits.Length; i++ ){
			// The active count is one more than the argument, so passing 3 leaves four digits on.
			if (i < numDigits + 1){
				digits[i].gameObject.SetActive(true);
			}
			else{
				digits[i].gameObject.SetActive(false);
			}
		}
	}

	public int GetValue(){

		int val = 0;

		for ( int i = 0; i < digits.Length; i++ ){

			// Bits are read from index 0 up to the first inactive digit, so a gap hides every
			// digit after it.
			if ( !digits[i].gameObject.activeSelf ) break;

			// Digit i is weighted 2^i, so digits showing 1, 0, 1 give 1 + 0 + 4 = 5.
			val += digits[i].getCurrentValue() * Mathf.RoundToInt(Mathf.Pow(2,i));

		}

		return val;

	}

	public void Reset(){
		for ( int i = 0; i < digits.Length; i++ ){

			digits[i].displayFirstValue();

		}
	}

	public void Hide(){
		gameObject.SetActive(false);
	}
	
	public void Show(){
		gameObject.SetActive(true);
	}
	
	public bool IsVisible(){
		return gameObject.activeSelf;
	}

	public void Disable(){
		foreach (Game03BinayNumberText child in digits){
			child.DisableToggle();
		}
	}

	public void Enable(){
		foreach (Game03BinayNumberText child in digits){
			child.EnableToggle();
		}
	}

	public bool IsInputEnabled(){

		bool res = false;
		foreach (Game03BinayNumberText child in digits){
			res = res || child.IsToggleEnabled();
			if (res) break;
		}
		return res;

	}

}
