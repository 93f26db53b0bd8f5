/*
 * Builds each scene as a tree of GameObjects and wires the controllers' fields, then reads the
 * live scene back as text. Start clears the engine, registers four builders under "boot" and the
 * prefixed menu, game and end names, and asks for the boot level. The prefix picks which game
 * builder runs; Game01 and Game03 both call Shared for the answer, point, round, help and pause
 * parts. Look can run at any time after Start, and it lists only objects active in their
 * hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using WelnoVan;

/// <summary>
/// Unity's part: builds the scenes as the editor holds them, with the fields the inspector would set.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Registers the levels for the prefix (Game01 or Game03) and loads the boot scene.
	/// </summary>
	public static void Start (string prefix) {
		// Reset comes first, so a second Start drops the earlier objects, levels and prefs instead
		// of adding to them.
		Engine.Reset();
		// The lambda captures prefix, so Boot receives it when the level is built, not when it is
		// registered.
		Engine.RegisterLevel("boot", () => Boot(prefix));
		Engine.RegisterLevel(prefix + "menu", Menu);
		// The cast gives the conditional one delegate type. Any prefix other than "Game03", such
		// as "Game02", gets the Game01 builder, registered under that prefix's own name.
		Engine.RegisterLevel(prefix + "game", prefix == "Game03" ? (Action) Game03 : Game01);
		Engine.RegisterLevel(prefix + "end", End);
		Application.LoadLevel("boot");
		// Engine.Frame builds a pending level only at the end of the frame, after all messages.
		// This frame therefore creates the boot objects, and their Awake and Start run in later
		// frames.
		Engine.Frame();
	}

	// One object with its component, under a parent; a collider makes it clickable.
	static T Make<T> (string name, Component parent = null, bool clickable = false) where T : Component, new() {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// Engine.Click ignores an object with no enabled Collider, so without clickable no click
		// by name reaches its OnMouseUpAsButton.
		if (clickable) go.AddComponent<Collider>();
		return go.AddComponent<T>();
	}

	static tk2dTextMesh Text (string name, Component parent, string text = "") {
		tk2dTextMesh mesh = Make<tk2dTextMesh>(name, parent);
		mesh.text = text;
		mesh.Commit();
		return mesh;
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	static void Boot (string prefix) {
		PersistentDataController persistentData = Make<PersistentDataController>("PersistentData");
		// MenuController finds this object through FindWithTag with this tag. The prefix stored
		// here is what PrefixName puts in front of "game" to choose the level to load.
		persistentData.gameObject.tag = "PersistentData";
		persistentData.prefix = prefix;
		Game01Init loader = Make<Game01Init>("Loader");
		loader.wheel = Make<tk2dSprite>("Wheel", loader);
		loader.percentageLabel = Make<GUIText>("Percentage", loader);
	}

	static void Menu () {
		WelcomeScreenController welcome = Make<WelcomeScreenController>("WelcomeScreen");
		welcome.gameObject.AddComponent<AudioSource>();
		Make<MenuController>("Menu").welcomeScreen = welcome;
	}

	static void End () {
		Game01EndGameScreenController end = Make<Game01EndGameScreenController>("EndScreen");
		end.pointsText = Text("FinalPoints", end);
		end.recordText = Text("Record", end);
		end.newRecordText = Text("NewRecord", end, "new record !");
		end.exitButton = Make<Game01GenericButtonController>("ExitButton", end, true);
	}

	static void Game01 () {
		Game01GameController game = Make<Game01GameController>("Game");
		game.gameObject.AddComponent<AudioSource>();
		// The out arguments must follow Shared's parameter order: answers, points, round, end of
		// round, help, pause.
		Shared(out game.answerCounterController, out game.pointsController, out game.roundScreenController,
			out game.endRoundScreenController, out game.helpScreenController, out game.pauseButtonController);

		Game01JailAreaController jail = Make<Game01JailAreaController>("Jail");
		jail.cages = new Game01ElephantCageController[8];
		for (int i = 0; i < 8; i++) {
			Game01ElephantCageController cage = Make<Game01ElephantCageController>("Cage" + i, jail, true);
			// Cage i is worth 2^i, so Cage0 is 1, Cage3 is 8 and Cage7 is 128. With all eight
			// cages set, the jail's sum is 255.
			cage.baseDigitValue = 1 << i;
			cage.gateSprite = Make<tk2dSprite>("Gate" + i, cage);
			cage.characterAnimations = Make<tk2dAnimatedSprite>("Elephant" + i, cage);
			cage.buttonAnimations = Make<tk2dAnimatedSprite>("CageButton" + i, cage);
			cage.hintBinaryAnimations = Make<tk2dAnimatedSprite>("BinaryHint" + i, cage);
			cage.hintDecimalText = Text("DecimalHint" + i, cage);
			// These names are what the PlayClipAtPoint stub prints, for example "sound: button
			// up".
			cage.pushUpButtonSound = Clip("button up");
			cage.pushDownButtonSound = Clip("button down");
			jail.cages[i] = cage;
		}
		game.jailController = jail;

		game.machineController = Make<Game01MachineController>("Machine");
		// The text mesh sits on the machine's own object, so Look lists the number under
		// "Machine".
		game.machineController.numberText = game.machineController.gameObject.AddComponent<tk2dTextMesh>();
		game.machineController.gameObject.AddComponent<Animation>();
		game.buttonController = Make<Game01OkButtonController>("OkButton", null, true);
		game.timerController = Timer("Timer");
	}

	static void Game03 () {
		Game03GameController game = Make<Game03GameController>("Game");
		game.gameObject.AddComponent<AudioSource>();
		Shared(out game.answerCounterController, out game.pointsController, out game.roundScreenController,
			out game.endRoundScreenController, out game.helpScreenController, out game.pauseButtonController);

		Game03MainComputerScreenController computer = Make<Game03MainComputerScreenController>("MainComputer");
		// All eight lines share this one spawn point, 1.8 above the computer. Look reports a
		// falling state or a slot only for numbers whose spawnPosition is set, so the bonus
		// numbers get no slot entry.
		GameObject spawn = new GameObject("SpawnPosition");
		spawn.transform.parent = computer.transform;
		spawn.transform.localPosition = new Vector3(0, 1.8f, 0);
		computer.lines = new Game03BinayNumberText[8];
		for (int i = 0; i < 8; i++) {
			// The eight lines are signed and not clickable. The screen's stack holds at most
			// lines.Length of them, so eight here caps the stack at eight.
			computer.lines[i] = Number("Line" + i, computer, false, true);
			computer.lines[i].spawnPosition = spawn;
			computer.lines[i].mainComputer = computer;
		}
		computer.input = DigitInput("Input", "Digit", computer);
		game.mainComputer = computer;

		Game03MainComputerMult bonus = Make<Game03MainComputerMult>("Bonus");
		bonus.firstValue = Number("FirstFactor", bonus, false, false);
		bonus.secondValue = Number("SecondFactor", bonus, false, false);
		bonus.passesValue = new Game03BinayNumberText[4];
		for (int i = 0; i < 4; i++)
			bonus.passesValue[i] = Number("Pass" + i, bonus, true, false);
		bonus.inputValue = DigitInput("BonusInput", "BonusDigit", bonus);
		bonus.timer = Timer("BonusTimer", bonus);
		bonus.timeLenght = 30;
		game.mainComputerMult = bonus;

		// GenericButtonComponent lets the game switch this button's collider on and off.
		game.okButton = Make<GenericButtonComponent>("OkButton", null, true);
		Game03JimmyJumboAreaController area = Make<Game03JimmyJumboAreaController>("JimmyArea");
		area.mikeyMonkey = Make<tk2dAnimatedSprite>("MikeyMonkey", area);
		area.mikeyMonkeyScreen = Make<tk2dSpriteAnimator>("MikeyScreen", area);
		area.jimmyJumbo = Make<tk2dSpriteAnimator>("JimmyJumbo", area);
		area.mikeyMonkeyAngrySound = Clip("mikey angry");
		area.mikeyMonkeyHappySound = Clip("mikey happy");
		game.jjArea = area;
	}

	// One binary number with its text and its sign (hidden unless signed) as children.
	static Game03BinayNumberText Number (string name, Component parent, bool clickable, bool signed) {
		Game03BinayNumberText number = Make<Game03BinayNumberText>(name, parent, clickable);
		number.textMesh = Text(name + "Text", number);
		number.signMesh = Text(name + "Sign", number);
		// An inactive sign object is left out of Engine.Objects, so Look shows no sign for
		// unsigned numbers.
		number.signMesh.gameObject.SetActive(signed);
		return number;
	}

	// An input of 9 clickable digits, least significant first; each toggles 0 and 1 (the defaults).
	static Game03BinaryDigitInputController DigitInput (string name, string digitName, Component parent) {
		Game03BinaryDigitInputController input = Make<Game03BinaryDigitInputController>(name, parent);
		// Nine digits hold values up to 511, which covers, for example, 255 + 255 = 510.
		input.digits = new Game03BinayNumberText[9];
		for (int i = 0; i < 9; i++)
			input.digits[i] = Number(digitName + i, input, true, false);
		return input;
	}

	static Game01TimerController Timer (string name, Component parent = null) {
		Game01TimerController timer = Make<Game01TimerController>(name, parent);
		// Look reads this GUITexture as the timer bar, giving its inset width and its color.
		timer.gameObject.AddComponent<GUITexture>();
		return timer;
	}

	// The parts both games share: answers, points, round screens, help and pause.
	static void Shared (out Game01AnswerCounterController answers, out Game01PointsController points,
			out Game01RoundScreenController round, out Game01EndRoundScreenController endRound,
			out Game01HelpScreenController help, out Game01HelpButtonController pause) {
		answers = Make<Game01AnswerCounterController>("Answers");
		// maxNumberOfAnswers and the length of answersIcons are both 5; keep them equal when
		// changing either.
		answers.maxNumberOfAnswers = 5;
		answers.iconWidth = 0.5f;
		answers.answersIcons = new GameObject[5];
		for (int i = 0; i < 5; i++)
			answers.answersIcons[i] = Make<tk2dAnimatedSprite>("Answer" + i, answers).gameObject;

		points = Make<Game01PointsController>("Points");
		points.pointsText = points.gameObject.AddComponent<tk2dTextMesh>();

		round = Make<Game01RoundScreenController>("RoundScreen");
		round.text = Text("RoundPanel", round);
		// The panel is the text's child object, so hiding it hides the text while the round object
		// stays active. This matters because Engine ends a coroutine once its owner is inactive,
		// which would stop the countdown.
		round.panel = round.text.gameObject;

		endRound = Make<Game01EndRoundScreenController>("EndRoundScreen");
		endRound.gameObject.AddComponent<AudioSource>();
		endRound.pointsText = Text("RoundPoints", endRound);
		endRound.secondsText = Text("SecondsPoints", endRound);
		endRound.totalPointsText = Text("TotalPoints", endRound);
		endRound.continueButton = Make<Game01GenericButtonController>("ContinueButton", endRound, true);
		// The continue button carries its own text mesh on the button object.
		endRound.continueButton.gameObject.AddComponent<tk2dTextMesh>();
		endRound.exitButton = Make<Game01GenericButtonController>("RoundExitButton", endRound, true);
		endRound.jimmyJamboAnimation = Make<tk2dAnimatedSprite>("Jimmy", endRound);
		endRound.jimmyJamboAnimation.gameObject.AddComponent<Animation>();
		endRound.mikeyMonkeyAnimation = Make<tk2dAnimatedSprite>("Mikey", endRound);
		endRound.mikeyMonkeyAnimation.gameObject.AddComponent<Animation>();
		endRound.winLoseTextAnimation = Make<tk2dAnimatedSprite>("WinLose", endRound);
		endRound.winSound = Clip("win");
		endRound.loseSound = Clip("lose");

		help = Make<Game01HelpScreenController>("HelpScreen");
		help.gameObject.AddComponent<PauseController>();
		help.background = Make<tk2dSprite>("HelpBackground", help);
		help.texts = new GameObject[3];
		for (int i = 0; i < 3; i++)
			help.texts[i] = Text("HelpText" + (i + 1), help, "help " + (i + 1) + "/3").gameObject;
		help.backButton = Make<Game01GenericButtonController>("BackButton", help, true);
		help.exitButton = Make<Game01GenericButtonController>("ExitButton", help, true);

		// The pause button is built at the root, not under the help screen, so deactivating the
		// help screen leaves it in place.
		pause = Make<Game01HelpButtonController>("PauseButton", null, true);
		pause.helpScreen = help;
	}

	/// <summary>
	/// What the screen shows: each active object with a text, a clip, a label or a timer bar, then the OnGUI buttons.
	/// </summary>
	public static string Look () {
		StringBuilder screen = new StringBuilder();
		// Objects keeps creation order and leaves out inactive objects, so the output follows the
		// order of the Make calls.
		foreach (GameObject go in Engine.Objects) {
			List<string> shown = new List<string>();
			tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
			// A text mesh with empty shown text is skipped.
			if (mesh != null && mesh.shownText != string.Empty) shown.Add("\"" + mesh.shownText + "\"");
			tk2dAnimatedSprite sprite = go.GetComponent<tk2dAnimatedSprite>();
			if (sprite != null && sprite.playingClip != null) shown.Add("clip " + sprite.playingClip);
			tk2dSpriteAnimator animator = go.GetComponent<tk2dSpriteAnimator>();
			if (animator != null && animator.playingClip != null) shown.Add("clip " + animator.playingClip);
			GUIText label = go.GetComponent<GUIText>();
			// A GUIText label is listed even when empty, and then shows as "".
			if (label != null) shown.Add("\"" + label.text + "\"");
			GUITexture bar = go.GetComponent<GUITexture>();
			if (bar != null) shown.Add("bar " + Mathf.RoundToInt(bar.pixelInset.width) + " wide, " + bar.color);
			Game03BinayNumberText line = go.GetComponent<Game03BinayNumberText>();
			// Only the stack lines have spawnPosition set. The slot is round((y - 0.45) / 0.15),
			// so y 0.45 gives slot 0 and y 0.75 gives slot 2. This reads back correctly only if
			// the controller places slot k at 0.45 + 0.15 * k.
			if (line != null && line.spawnPosition != null) shown.Add(line.IsItFalling() ? "falling" : "slot " + Mathf.RoundToInt((go.transform.localPosition.y - 0.45f) / 0.15f));
			// Objects with nothing to report are left out entirely.
			if (shown.Count > 0) screen.AppendLine(go.name + ": " + string.Join(", ", shown));
		}
		// The button list is cleared before each frame's OnGUI, so it holds the labels from the
		// latest frame.
		if (Engine.Buttons.Count > 0) screen.AppendLine("buttons: " + string.Join(", ", Engine.Buttons));
		return screen.ToString();
	}
}
