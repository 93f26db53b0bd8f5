/*
 * End-to-end tests of Game03, where binary lines fall into a stack and the player enters the sum
 * of the bottom two by toggling input digits. They also cover Medio's signed lines, a full stack
 * losing the round, pause, and the multiplication bonus that follows round three on Difficile.
 * RunUntil steps frames until a condition holds, BottomTwo waits for a landed pair, and Enter and
 * Answer set digits bit by bit. ToBonus chains Play, AnswerRight and NextRound to reach the bonus.
 * Lookups and Play come from Game01Tests.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Game03Tests {

	static Game03GameController Game { get { return Game01Tests.Get<Game03GameController>("Game"); } }
	static Game03MainComputerScreenController Computer { get { return Game.mainComputer; } }
	static string Shown (string name) { return Game01Tests.Get<tk2dTextMesh>(name).shownText; }
	static string Clip (string name) { return Game01Tests.Get<tk2dAnimatedSprite>(name).playingClip; }

	/// <summary>
	/// t advances 0.02 per frame, so the default 90 gives up after about 4500 frames. It counts
	/// frames, not engine time.
	/// </summary>
	static void RunUntil (Func<bool> done, float seconds = 90f) {
		for (float t = 0; !done(); t += 0.02f) {
			Assert.True(t < seconds, "timed out");
			Engine.Frame();
		}
	}

	// The stack's bottom two lines, once both have landed.
	static Game03BinayNumberText[] BottomTwo () {
		// The lambda stores each attempt in two, so once the wait ends it holds the landed pair,
		// lowest y first.
		Game03BinayNumberText[] two = null;
		RunUntil(() => (two = Computer.lines.Where(l => l.IsVisible()).OrderBy(l => l.transform.localPosition.y).Take(2).ToArray()).Length == 2
			&& !two.Any(l => l.IsItFalling()));
		return two;
	}

	/// <summary>
	/// The absolute value matters on Medio, where a line can be negative; for example, -3 and 1
	/// give 2.
	/// </summary>
	static int Sum (Game03BinayNumberText[] two) { return Math.Abs(two[0].getCurrentValue() + two[1].getCurrentValue()); }

	static void Enter (Game03BinaryDigitInputController input, int value) {
		foreach (Game03BinayNumberText digit in input.digits.Where(d => d.IsVisible()))
			if (digit.getCurrentValue() != (value >> Array.IndexOf(input.digits, digit) & 1)) Engine.Click(digit.gameObject);
		Assert.Equal(value, input.GetValue());
	}

	static void Answer (Game03BinaryDigitInputController input, int value) {
		Enter(input, value);
		// Click's result says whether the OK button took the press; the test for fewer than two
		// lines expects false.
		Assert.True(Engine.Click("OkButton"));
		Engine.Frame();
	}

	static void AnswerRight () {
		Answer(Computer.input, Sum(BottomTwo()));
		Engine.Run(0.1f);
	}

	static void NextRound () {
		// Waits for the win, continues, then gives 4.5 seconds for the next round's countdown.
		RunUntil(() => Game.gameState == "win_round");
		Engine.Click("ContinueButton");
		Engine.Run(4.5f);
	}

	// Hard level, rounds 1 to 3 won by right answers: the bonus comes.
	static Game03MainComputerMult ToBonus () {
		Game01Tests.Play("Game03", "Difficile");
		for (int round = 1; round <= 3; round++) {
			for (int i = 0; i < 5; i++) AnswerRight();
			if (round < 3) NextRound();
		}
		RunUntil(() => Game.gameState == "bonus_play");
		return Game.mainComputerMult;
	}

	[Fact]
	public void RightAnswerScoresAndTakesTheTwoLinesAway () {
		Game01Tests.Play("Game03");
		Game03BinayNumberText[] two = BottomTwo();
		int lines = Computer.LineCount();
		Answer(Computer.input, Sum(two));
		Assert.Equal("Correct", Clip("Answer0"));
		Assert.Equal("Unanswered", Clip("Answer1"));
		Assert.Equal(1000, Game.roundPoints);
		// The answered pair leaves, but the expected count never drops below one; for example, 2
		// lines become 1.
		Assert.Equal(Math.Max(lines - 2, 1), Computer.LineCount());
		// No visible line may remain under 0.7, so the bottom of the stack is now clear.
		Assert.DoesNotContain(Computer.lines, l => l.IsVisible() && l.transform.localPosition.y < 0.7f);
		Assert.Equal("JJWin", Game.jjArea.jimmyJumbo.playingClip);
		Engine.Run(0.1f);
		Assert.Equal(0, Computer.input.GetValue());
	}

	[Fact]
	public void WrongAnswerMakesMikeySmileAndKeepsTheLines () {
		Game01Tests.Play("Game03");
		Game03BinayNumberText[] two = BottomTwo();
		Answer(Computer.input, Sum(two) ^ 1);
		Assert.Equal("Smiling", Game.jjArea.mikeyMonkey.playingClip);
		Assert.Equal("JJLose", Game.jjArea.jimmyJumbo.playingClip);
		Engine.Run(0.1f);
		Assert.True(two.All(l => l.IsVisible()));
		Assert.Equal(0, Game.roundPoints);
		Assert.Equal("Unanswered", Clip("Answer0"));
		Assert.Equal(0, Computer.input.GetValue());
		Engine.Run(3f);
		Assert.Equal("Waiting", Game.jjArea.mikeyMonkey.playingClip);
	}

	[Fact]
	public void FullStackLosesTheRound () {
		Game01Tests.Play("Game03", "Difficile");
		// After 40 seconds the round is still playing, and it must be lost within 10 more seconds
		// once the stack fills to 8 lines.
		Engine.Run(40f);
		Assert.Equal("playing", Game.gameState);
		RunUntil(() => Game.gameState == "lose_round", 10f);
		Engine.Frame();
		Assert.Equal(8, Computer.LineCount());
		Assert.Equal("Riprova", Shown("ContinueButton"));
		Assert.Equal("lose", Clip("WinLose"));
		Assert.False(Computer.IsRunning());
	}

	[Fact]
	public void BonusAfterRoundThreeWinsWithTheProductInTime () {
		Game03MainComputerMult bonus = ToBonus();
		Assert.False(Computer.gameObject.activeSelf);
		Assert.Equal(4, bonus.passesValue.Count(p => p.IsVisible()));
		// Clicking a pass copies the first factor into it.
		Engine.Click("Pass0");
		Assert.Equal(bonus.firstValue.getCurrentValue(), bonus.passesValue[0].getCurrentValue());
		Engine.Run(10.5f);
		Answer(bonus.inputValue, bonus.firstValue.getCurrentValue() * bonus.secondValue.getCurrentValue());
		Engine.Run(0.1f);
		Assert.Equal("win", Clip("WinLose"));
		// The 56.000 bonus plus 100 for each of the 20 seconds left.
		Assert.Equal("58.000", Shown("SecondsPoints"));
		// SecondsPoints is 56.000 plus 20 × 100.
		Assert.Equal("88.000", Shown("TotalPoints"));
	}

	[Fact]
	public void BonusTimeRunningOutLosesEvenWithTheProductEntered () {
		Game03MainComputerMult bonus = ToBonus();
		// Enter sets the digits without pressing OK, so the product is never submitted and the
		// time runs out.
		Enter(bonus.inputValue, bonus.firstValue.getCurrentValue() * bonus.secondValue.getCurrentValue());
		Engine.Run(29f);
		Assert.Equal("bonus_play", Game.gameState);
		Engine.Run(1.5f);
		Assert.Equal("lose", Clip("WinLose"));
		Assert.Equal("Riprova", Shown("ContinueButton"));
		Assert.Equal("56.000", Shown("SecondsPoints"));
		Assert.Equal(20000, Game.globalPoints);
	}

	[Fact]
	public void PauseFreezesTheLinesUntilBack () {
		Game01Tests.Play("Game03", "Difficile");
		Engine.Click("PauseButton");
		Engine.Run(0.1f);
		float y = Computer.lines[0].transform.localPosition.y;
		Engine.Run(5f);
		Assert.Equal(y, Computer.lines[0].transform.localPosition.y);
		Assert.False(Computer.IsInputEnabled());
		Engine.Click("BackButton");
		Engine.Run(5f);
		Assert.True(Computer.lines[0].transform.localPosition.y < y);
		Assert.True(Computer.IsInputEnabled());
	}

	[Fact]
	public void OkIsHeldOffBelowTwoLines () {
		Game01Tests.Play("Game03");
		// A round starts with one line, and OK refuses the press until a second line has landed.
		Assert.Equal(1, Computer.LineCount());
		Assert.False(Engine.Click("OkButton"));
		RunUntil(() => Computer.LineCount() == 2);
		Engine.Frame();
		Assert.True(Engine.Click("OkButton"));
	}

	// Pairs are answered until one has a negative line (each about one in two).
	[Fact]
	public void MediumSignsTheLinesAndAsksTheSizeOfTheDifference () {
		Game01Tests.Play("Game03", "Medio");
		for (int pair = 0; ; pair++) {
			Game03BinayNumberText[] two = BottomTwo();
			Assert.True(two.All(l => l.isSignVisible()));
			Game03BinayNumberText negative = two.FirstOrDefault(l => l.getCurrentValue() < 0);
			if (negative != null) {
				Assert.Equal("-", negative.signMesh.shownText);
				int answers = Game.answerCounterController.numberOfAnswers;
				// Medio asks for the size of the difference of the magnitudes; for example, -5 and
				// 3 give 2. Only the counted answer is checked, not whether it scored.
				Answer(Computer.input, Math.Abs(Math.Abs(two[0].getCurrentValue()) - Math.Abs(two[1].getCurrentValue())));
				Assert.Equal(answers + 1, Game.answerCounterController.numberOfAnswers);
				return;
			}
			// Each pair has about a one-in-two chance of a negative line, so failing 15 pairs in a
			// row happens about once in 32768 runs.
			Assert.True(pair < 14);
			AnswerRight();
			// Five right answers may end the round, so the next one is started before the loop
			// goes on.
			if (Game.gameState == "win_round") NextRound();
		}
	}

	[Theory]
	[InlineData("Facile", 3)]
	[InlineData("Difficile", 9)]
	public void InputHasOneDigitMoreThanTheLinesOnlyWithAutoInputDigits (string level, int digits) {
		Game01Tests.Play("Game03", level);
		// The lines read two characters on both levels. Facile's input shows 3 digits, while
		// Difficile's shows 9.
		Assert.Equal(2, Computer.lines[0].textMesh.text.Length);
		Assert.Equal(digits, Computer.input.digits.Count(d => d.IsVisible()));
	}
}
