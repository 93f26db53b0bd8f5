/*
 * Checks the timer and the jail directly, without the game's own flow driving them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests {

	[Fact]
	public void TimerCountsWholeSecondsUpAndRunsOut () {
		Engine.Reset();
		GameObject go = new GameObject("Timer");
		go.AddComponent<GUITexture>();
		Game01TimerController timer = go.AddComponent<Game01TimerController>();
		timer.timeLenght = 2;
		timer.ResetTimer();
		timer.isRunning = true;
		Engine.Run(0.5f);
		// Half a second into 2, the time still reads 2, so seconds left are rounded up.
		Assert.Equal(2, timer.GetCurrentTime());
		Assert.False(timer.isOver);
		Engine.Run(0.5f);
		Assert.True(timer.guiTexture.color.r > 0.5f);
		Engine.Run(0.7f);
		Assert.True(timer.guiTexture.color.g < 0.5f);
		// 1.7 seconds in, the bar is 15 wide.
		Assert.Equal(15, Mathf.RoundToInt(timer.guiTexture.pixelInset.width));
		Engine.Run(1f);
		Assert.True(timer.isOver);
		Assert.False(timer.isRunning);
		Assert.Equal(0, timer.GetCurrentTime());
		timer.ResetTimer();
		Assert.False(timer.isOver);
		Assert.Equal(2, timer.GetCurrentTime());
	}

	[Fact]
	public void JailCountsActiveCagesAndHalfOpensOnWrongAnswers () {
		Game01Tests.Play("Game01");
		Game01GameController game = Game01Tests.Get<Game01GameController>("Game");
		// Disabling the game stops it from driving the jail while the cages are set by hand.
		game.enabled = false;
		Game01JailAreaController jail = game.jailController;
		jail.numberOfActiveCages = 3;
		Engine.Frame();
		foreach (Game01ElephantCageController cage in jail.cages) cage.currentValue = true;
		// Three active cages all on give binary 111, which is 7.
		Assert.Equal(7, jail.getTheNumber());
		jail.cages[1].currentValue = false;
		Engine.Frame();
		jail.StartCoroutine(jail.startWrongAnswerAnimations(6, true));
		Assert.True(jail.isAnimating());
		// Against 6 (binary 110): cage 0 is on but unwanted (push, sad), cage 1 is off but wanted
		// (sad), and cage 2 is on and wanted (push, happy).
		Assert.Equal(new[] { "JJ Push Sad", "JJ Sad", "JJ Push Happy" }, jail.cages.Take(3).Select(cage => cage.characterAnimations.playingClip));
		Engine.Run(1.3f);
		Assert.False(jail.isAnimating());
		Assert.Equal(0.099f, jail.cages[0].gateSprite.transform.localPosition.y, 3);
	}
}
