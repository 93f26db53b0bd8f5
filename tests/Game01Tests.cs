/*
 * End-to-end tests of the Game01 cage game, driven by the engine's simulated frames, clicks and
 * elapsed time. They cover the boot menu, level choice, answers built from cages whose bits add up
 * to the shown number, round wins and time-outs, pause and help, and the end scene's record. Play
 * carries a fresh start up to the first playable moment, Answer turns a number into cage clicks,
 * and WinRound chains five answers. The tests share static Engine and PlayerPrefs state, so the
 * assembly turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game01Tests {

	/// <summary>
	/// Takes the first object in Engine.Objects with that name. First throws when there is none;
	/// GetComponent gives null when the object lacks the component.
	/// </summary>
	internal static T Get<T> (string name) where T : Component {
		return Engine.Objects.First(go => go.name == name).GetComponent<T>();
	}

	/// <summary>
	/// Looks the data object up by tag, and FindWithTag only sees objects active in the hierarchy.
	/// </summary>
	internal static PersistentDataController Data () {
		return GameObject.FindWithTag("PersistentData").GetComponent<PersistentDataController>();
	}

	// From the start through the menu's pick, the first help closed and the countdown over.
	internal static void Play (string prefix, string level = "Facile") {
		Scenes.Start(prefix);
		Engine.Run(0.1f);
		Engine.Click(level);
		Engine.Run(0.1f);
		Engine.Click("BackButton");
		Engine.Run(4.1f);
	}

	static Game01GameController Game { get { return Get<Game01GameController>("Game"); } }
	/// <summary>
	/// Reads what the machine's mesh last committed, not its pending text. int.Parse throws if that
	/// is not a plain number.
	/// </summary>
	static int Number { get { return int.Parse(Get<tk2dTextMesh>("Machine").shownText); } }
	static string Shown (string name) { return Get<tk2dTextMesh>(name).shownText; }

	/// <summary>
	/// Clicks Cage i for each set bit i among the low eight bits, so 5 (binary 101) clicks Cage0
	/// and Cage2; higher bits are ignored. Cages already on would be toggled, so callers start from
	/// all cages off.
	/// </summary>
	static void Answer (int number) {
		for (int i = 0; i < 8; i++)
			if ((number & (1 << i)) != 0) Engine.Click("Cage" + i);
		Engine.Frame();
		Engine.Click("OkButton");
		Engine.Frame();
	}

	/// <summary>
	/// Five right answers, each followed by 2 seconds for the next number to appear. The won-round
	/// test's 5.000 round points (5 × 1000) confirms that five answers close a round.
	/// </summary>
	static void WinRound () {
		for (int i = 0; i < 5; i++) {
			Answer(Number);
			Engine.Run(2f);
		}
	}

	[Fact]
	public void BootLoadsTheMenuOnTopOnce () {
		Scenes.Start("Game01");
		Engine.Frame();
		// One frame is enough for the loader to show 100%, because the stub reports every listed
		// level as fully streamed.
		Assert.Equal("100%", Get<GUIText>("Percentage").text);
		Engine.Run(1f);
		Assert.Single(Engine.Objects, go => go.name == "WelcomeScreen");
		Assert.DoesNotContain(Engine.Objects, go => go.name == "Loader");
		Assert.Equal("boot", Engine.LoadedLevel);
		Assert.Contains("Super Difficile", Engine.Buttons);
	}

	[Fact]
	public void MenuPickSetsTheLevelAndLoadsTheGame () {
		Scenes.Start("Game01");
		Engine.Run(0.1f);
		Engine.Click("Difficile");
		Engine.Run(0.1f);
		Assert.Equal("hard", Data().gameLevel);
		Assert.Equal("Game01game", Engine.LoadedLevel);
	}

	[Fact]
	public void RightAnswerScoresAndBringsANewNumber () {
		Play("Game01");
		Engine.Click("Cage0");
		Engine.Frame();
		Assert.Equal("JJ Push", Get<tk2dAnimatedSprite>("Elephant0").playingClip);
		Assert.Equal("On", Get<tk2dAnimatedSprite>("CageButton0").playingClip);
		Assert.Equal("On", Get<tk2dAnimatedSprite>("BinaryHint0").playingClip);
		// The second click takes Cage0 back off, so Answer starts from empty cages.
		Engine.Click("Cage0");
		int number = Number;
		Answer(number);
		Engine.Run(2f);
		Assert.Equal("Correct", Get<tk2dAnimatedSprite>("Answer0").playingClip);
		Assert.Equal("Unanswered", Get<tk2dAnimatedSprite>("Answer1").playingClip);
		// One right answer on Facile is worth 1000; Difficile doubles that, as the last test
		// checks.
		Assert.Equal(1000, Game.roundPoints);
		Assert.NotEqual(number, Number);
		Assert.Equal(0, Game.jailController.getTheNumber());
	}

	[Fact]
	public void WrongAnswerKeepsTheNumberAndClearsTheCages () {
		Play("Game01");
		int number = Number;
		// XOR with 1 flips only bit 0, so the answer is off by exactly one cage; for example, 6
		// becomes 7.
		Answer(number ^ 1);
		Engine.Run(0.2f);
		// Stripping "Push " accepts the clip whether or not the cage was pushed.
		Assert.Equal("JJ Sad", Get<tk2dAnimatedSprite>("Elephant0").playingClip.Replace("Push ", ""));
		Assert.Equal("JJ Happy", Get<tk2dAnimatedSprite>("Elephant1").playingClip.Replace("Push ", ""));
		Engine.Run(2f);
		Assert.Equal(number, Number);
		Assert.Equal(0, Game.jailController.getTheNumber());
		Assert.Equal("Unanswered", Get<tk2dAnimatedSprite>("Answer0").playingClip);
		Assert.Equal(0, Game.roundPoints);
	}

	[Fact]
	public void TimeOutLosesTheRoundAndRetryReplaysIt () {
		Play("Game01");
		// 25 seconds outlasts the round timer, so the round is lost by time-out.
		Engine.Run(25f);
		Assert.Equal("Riprova", Shown("ContinueButton"));
		Assert.Equal("lose", Get<tk2dAnimatedSprite>("WinLose").playingClip);
		Engine.Click("ContinueButton");
		Engine.Run(0.1f);
		Assert.Equal("Round 1", Shown("RoundPanel"));
		Engine.Run(4.1f);
		// A width above 95 shows the timer bar refilled for the replayed round.
		Assert.True(Get<GUITexture>("Timer").pixelInset.width > 95);
		Assert.Equal(2, Game.jailController.cages.Count(cage => cage.gameObject.activeSelf));
	}

	[Fact]
	public void WonRoundShowsPointsAndBonusThenRoundTwo () {
		Play("Game01");
		WinRound();
		int seconds = Game.timerController.GetCurrentTime();
		Assert.Equal("5.000", Shown("RoundPoints"));
		// Points show with dots between thousands, so they are stripped before comparing; for
		// example, 17 seconds left shows "1.700" and compares as 1700.
		Assert.Equal((seconds * 100).ToString(), Shown("SecondsPoints").Replace(".", ""));
		Assert.Equal((5000 + seconds * 100).ToString(), Shown("TotalPoints").Replace(".", ""));
		Assert.Equal("Continua", Shown("ContinueButton"));
		Engine.Click("ContinueButton");
		Engine.Run(0.1f);
		Assert.Equal("Round 2", Shown("RoundPanel"));
		// Round 1 opens two cages and round 2 opens three.
		Assert.Equal(3, Game.jailController.cages.Count(cage => cage.gameObject.activeSelf));
		Assert.Equal(Game.globalPoints.ToString(), Shown("Points"));
	}

	[Fact]
	public void PauseOpensTheHelpAndStopsTheTimerBackResumesExitGoesToTheMenu () {
		Play("Game01");
		Engine.Click("PauseButton");
		Engine.Run(0.1f);
		Assert.Contains(Engine.Objects, go => go.name == "HelpScreen");
		Assert.DoesNotContain(Engine.Objects, go => go.name == "HelpText1");
		float width = Get<GUITexture>("Timer").pixelInset.width;
		Engine.Run(1.5f);
		Assert.Contains(Engine.Objects, go => go.name == "HelpText1");
		Assert.DoesNotContain(Engine.Objects, go => go.name == "HelpText2");
		// An unchanged bar width over 1.5 seconds shows the timer stopped during the pause.
		Assert.Equal(width, Get<GUITexture>("Timer").pixelInset.width);
		// This click is passed false, and the assertion after it checks that the help screen stays
		// up. The plain click two steps later is the one that closes the help.
		Engine.Click(Get<Game01GenericButtonController>("BackButton").gameObject, false);
		Engine.Run(0.1f);
		Assert.Contains(Engine.Objects, go => go.name == "HelpScreen");
		Engine.Click("BackButton");
		Engine.Run(0.5f);
		Assert.True(Get<GUITexture>("Timer").pixelInset.width < width);
		Engine.Click("PauseButton");
		Engine.Run(0.1f);
		Engine.Click("ExitButton");
		Engine.Run(0.1f);
		Assert.Equal("Game01menu", Engine.LoadedLevel);
	}

	[Fact]
	public void EndSceneShowsTheRecordWithDots () {
		Scenes.Start("Game01");
		Engine.Run(0.1f);
		// The record is set after boot. 1234567 must show as "1.234.567", and a total of 1000
		// under it must not raise NewRecord.
		PlayerPrefs.SetInt("Game01ScoreRecord", 1234567);
		Data().totalScore = 1000;
		Application.LoadLevel("Game01end");
		Engine.Run(0.1f);
		Assert.Equal("1.234.567", Shown("Record"));
		Assert.DoesNotContain(Engine.Objects, go => go.name == "NewRecord");
		Engine.Click("ExitButton");
		Engine.Run(0.1f);
		Assert.Equal("Game01menu", Engine.LoadedLevel);
	}

	[Fact]
	public void LastRoundLeadsToTheEndSceneWithANewRecord () {
		Play("Game01");
		// Lowering maxRoundNumber to 1 makes round one the last, so Continue goes to the end
		// scene.
		Game.maxRoundNumber = 1;
		WinRound();
		int total = Game.globalPoints;
		Engine.Click("ContinueButton");
		Engine.Run(0.1f);
		Assert.Equal("Game01end", Engine.LoadedLevel);
		Assert.Equal(total.ToString(), Shown("FinalPoints").Replace(".", ""));
		Assert.Equal("new record !", Shown("NewRecord"));
		Assert.Equal(total, PlayerPrefs.GetInt("Game01ScoreRecord"));
	}

	[Fact]
	public void HardLevelShortensTimeRaisesPointsAndHidesHints () {
		Play("Game01", "Difficile");
		// The Difficile level cuts the time to 22 seconds, pays 2000 per answer and leaves the
		// decimal hint empty.
		Assert.Equal(22, Game.timerController.timeLenght);
		Assert.Equal(2000, Game.pointForRightAnswer);
		Assert.Equal("", Shown("DecimalHint1"));
	}
}
