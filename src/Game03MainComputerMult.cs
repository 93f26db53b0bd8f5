/*
 * Runs the bonus multiplication stage. NewQuest draws two random factors and resets the partial
 * product rows and the binary input, and IsRightValue compares the entered number with the
 * product. ResetAll restarts the timer with timeLenght seconds and clears the rows. IsTimeEnded
 * reads the timer's rounded-up seconds, so it turns true only once none are left.
 */
using UnityEngine;

public class Game03MainComputerMult : MonoBehaviour {

	public Game03BinayNumberText firstValue;
	public Game03BinayNumberText secondValue;
	public Game03BinayNumberText[] passesValue;
	public int timeLenght;
	public Game01TimerController timer;
	public Game03BinaryDigitInputController inputValue;
	private Vector3 inputStartPosition;

	// Use this for initialization
	void Awake () {
		ResetAll();
		// The scene position is stored as the base for the shifts that SetNumberOfDigits applies.
		inputStartPosition = inputValue.transform.position;
	}

	public void ResetAll(){
		timer.timeLenght = timeLenght;
		timer.ResetTimer();
		timer.isRunning = true;
		foreach (Game03BinayNumberText child in passesValue){
			child.setFirstDecimalValue(0);
			child.displayFirstValue();
		}
	}

	public bool IsTimeEnded(){
		return (timer.GetCurrentTime() <= 0);
	}

	public int GetCurrentTime(){
		return timer.GetCurrentTime();
	}

	public void SetNumberOfDigits(int numDigits){

		firstValue.SetNumberOfDigits(numDigits);
		secondValue.SetNumberOfDigits(numDigits);
		// The input's own SetNumberOfDigits activates one more digit than it is given, so n = 2
		// gives 6 active bits for the product.
		inputValue.SetNumberOfDigits(numDigits*2+1);
		for ( int i = 0; i < passesValue.Length; ++i){
			passesValue[i].SetNumberOfDigits(numDigits);
			Debug.Log(passesValue[i]);
			// Only the first numDigits rows stay visible, so n = 2 shows rows 0 and 1.
			if (i > numDigits - 1){
				passesValue[i].Hide();
			}
			else{
				passesValue[i].Show();
			}
		}

		// The shift is relative to the scene's position, so a later call does not add to it. For
		// example, n = 2 moves it up 0.32.
		inputValue.gameObject.transform.position = new Vector3(inputStartPosition.x, inputStartPosition.y + (4 - numDigits)*0.16f, inputStartPosition.z);

	}

	public void NewQuest(){

		firstValue.generateFirstRandomValue();
		firstValue.displayFirstValue();
		secondValue.generateFirstRandomValue();
		secondValue.displayFirstValue();

		// Create only right values with 0 first factor
		foreach (Game03BinayNumberText child in passesValue)
		{
			child.setFirstDecimalValue(0);
			// Each row starts at 0 and toggles to the first factor.
			child.setSecondDecimalValue(firstValue.getCurrentValue());
			child.displayFirstValue();
		}


		inputValue.Reset();

		Debug.Log("RESULT:");
		Debug.Log(firstValue.getCurrentValue());
		Debug.Log("X");
		Debug.Log(secondValue.getCurrentValue());
		Debug.Log("=");
		Debug.Log(GetValue());
	
	}

	public int GetValue(){

		int firstVal = firstValue.getCurrentValue();
		int secondVal = secondValue.getCurrentValue();

		return firstVal * secondVal;
	}

	public bool IsRightValue(){

		return (inputValue.GetValue() == GetValue());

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

}
