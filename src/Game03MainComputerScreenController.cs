using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The screen where binary numbers fall and stack, two by two, and the input where the sum of the
/// two bottom ones is entered. Without noDifference, the second of each pair may be negative.
/// </summary>
public class Game03MainComputerScreenController : MonoBehaviour {

	public Game03BinayNumberText[] lines;
	public Game03BinaryDigitInputController input;
	public bool noDifference;

	// Bottom line first; line k falls to slot k.
	private List<Game03BinayNumberText> stack = new List<Game03BinayNumberText>();
	private bool autoInputDigits;
	private bool running;

	void Update () {
		// An empty stack waits for SpawnNew or Pop.
		if (running && stack.Count > 0 && stack.Count < lines.Length && !stack[stack.Count - 1].IsItFalling())
			SpawnNew();
	}

	public void SetFallingVelocity(float normal, float fast) {
		foreach (Game03BinayNumberText line in lines) {
			line.SetFallingVelocityNormal(normal);
			line.SetFallingVelocityFast(fast);
		}
	}

	public void AutoInputDigitsOn() {
		autoInputDigits = true;
	}

	public void AutoInputDigitsOff() {
		autoInputDigits = false;
		input.SetNumberOfDigits(input.digits.Length);
	}

	/// <summary>
	/// With auto input digits, the input gets one digit more, enough for the sum.
	/// </summary>
	public void SetNumberOfDigits(int numDigits) {
		foreach (Game03BinayNumberText line in lines) {
			line.SetNumberOfDigits(numDigits);
		}
		if (autoInputDigits)
			input.SetNumberOfDigits(numDigits);
	}

	public void ResetState() {
		foreach (Game03BinayNumberText line in lines) {
			line.Hide();
		}
		stack.Clear();
		input.Reset();
	}

	public void SpawnNew() {
		int slot = stack.Count;
		Game03BinayNumberText line = null;
		foreach (Game03BinayNumberText l in lines) {
			if (!stack.Contains(l)) {
				line = l;
				break;
			}
		}
		if (line == null)
			return;

		// The sign must be set before the value is displayed.
		if (noDifference)
			line.hideSign();
		else
			line.showSign();

		// In difference mode the line on an odd slot pairs with the one below it.
		if (!noDifference && slot % 2 == 1)
			line.generateFirstRandomValueWithSign(stack[slot - 1].getCurrentValue());
		else
			line.generateFirstRandomValue();
		line.displayFirstValue();

		line.MoveToSpawnPosition();
		line.Show();
		// A line hidden while falling fast would keep that speed.
		line.EnableVelocityNormal();
		line.SetTargetPositionY(slot);
		stack.Add(line);
	}

	public int LineCount() {
		return stack.Count;
	}

	public bool IsRightValue() {
		if (stack.Count < 2)
			return false;
		int sum = stack[0].getCurrentValue() + stack[1].getCurrentValue();
		return input.GetValue() == Mathf.Abs(sum);
	}

	/// <summary>
	/// The two bottom lines go and the others drop two slots, fast.
	/// </summary>
	public void Pop() {
		if (stack.Count < 2)
			return;
		stack[0].Hide();
		stack[1].Hide();
		stack.RemoveRange(0, 2);
		for (int k = 0; k < stack.Count; k++) {
			stack[k].SetTargetPositionY(k);
			stack[k].EnableVelocityFast();
		}
		if (stack.Count == 0)
			SpawnNew();
	}

	public bool IsFull() {
		return stack.Count == lines.Length && !stack[stack.Count - 1].IsItFalling();
	}

	public void Run() {
		running = true;
		foreach (Game03BinayNumberText line in lines) {
			line.Run();
		}
	}

	public void Stop() {
		running = false;
		foreach (Game03BinayNumberText line in lines) {
			line.Stop();
		}
	}

	public bool IsRunning() {
		return running;
	}

	public void DisableInput() {
		input.Disable();
	}

	public void EnableInput() {
		input.Enable();
	}

	public bool IsInputEnabled() {
		return input.IsInputEnabled();
	}

	public void ResetInput() {
		input.Reset();
	}

	public void Show() {
		gameObject.SetActive(true);
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
