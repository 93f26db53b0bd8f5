using UnityEngine;

/// <summary>
/// String state machine, one branch per frame: welcome → init → (firsthelp) → starting → playing.
/// From playing it goes to pause, right → new_quest, or wrong → old_quest. Rounds end in win_round
/// or lose_round, leading back to init or on to win_game.
/// </summary>
public class Game01GameController : MonoBehaviour {
	
	public int globalPoints;
	public int roundPoints;
	
	//max round number
	public int maxRoundNumber = 7;
	
	//start round number
	public int startRoundNumber = 1;
	
	//points for answer right
	public int pointForRightAnswer = 1000;
	
	//points in every seconds rest
	public int pointForSeconds = 100;
	
	//seconds for jail's cage
	public float secondForJailCage = 1f;
	
	//time and point factors for each level
	public float timeFactorForEasyLevel = 2f;
	public float pointFactorForEasyLevel = 1f;

	public float timeFactorForMediumLevel = 1.5f;
	public float pointFactorForMediumLevel = 1.5f;

	public float timeFactorForHardLevel = 1f;
	public float pointFactorForHardLevel = 2f;

	public float timeFactorForImpossibleLevel = 0.9f;
	public float pointFactorForImpossibleLevel = 2.5f;

	public float baseTimeFactor = 4f;
	private float timeFactorForLevel = 1f;
	
	
	/// <summary>
	/// Overwritten in init every round.
	/// </summary>
	public int maxValue = 255; //(2^8)-1
	
	//attributes
	public string gameType = "arcade";
	private string gameState = "welcome";
	private string gameLevel = "none";
	
	private int currentRoundNumber = 1;
	private int questNumber;
	private int lastQuest;
	
	//controllers
	public Game01JailAreaController jailController;
	public Game01MachineController machineController;
	public Game01OkButtonController buttonController;
	public Game01TimerController timerController;
	public Game01AnswerCounterController answerCounterController;
	public Game01PointsController pointsController;
	
	public Game01EndRoundScreenController endRoundScreenController;
	public Game01RoundScreenController roundScreenController;
	public Game01HelpScreenController helpScreenController;
	public Game01HelpButtonController pauseButtonController;
	
	private PersistentDataController persistentData;
	
	void Awake() {
		GameObject persistentDataGO = GameObject.FindWithTag("PersistentData");
		persistentData = persistentDataGO.GetComponent(typeof(PersistentDataController)) as PersistentDataController;
	
	}
	
	
	void Start () {
		gameObject.SetActive(true);
	}
	
	void Update () {
		if (gameState == "welcome") {
			if(audio.isPlaying)
				audio.Stop();
			
			//hide screens
			endRoundScreenController.ShowScreen(false);
			helpScreenController.HideScreen();
			 //init
			currentRoundNumber = startRoundNumber;
	
			//clear score
			globalPoints = 0;
			
			//get level
			gameLevel = persistentData.gameLevel;
			
			// Waits here until persistentData.gameLevel is set. An unrecognised level keeps the
			// default factors but still proceeds.
			if(gameLevel != "none") {		
				//custom settings for each level
				if (gameLevel == "easy") {
					timeFactorForLevel = timeFactorForEasyLevel; 
					// Scales the fields in place: hard turns 1000 and 100 into 2000 and 200,
					// medium into 1500 and 150.
					pointForRightAnswer = Mathf.RoundToInt(pointForRightAnswer * pointFactorForEasyLevel);
					pointForSeconds = Mathf.RoundToInt(pointForSeconds * pointFactorForEasyLevel);
					jailController.ShowDecimalHint();
				} else if (gameLevel == "medium") {
					timeFactorForLevel = timeFactorForMediumLevel; 
					pointForRightAnswer = Mathf.RoundToInt(pointForRightAnswer * pointFactorForMediumLevel);
					pointForSeconds = Mathf.RoundToInt(pointForSeconds * pointFactorForMediumLevel);
					jailController.ShowDecimalHint();
				} else if (gameLevel == "hard") {
					timeFactorForLevel = timeFactorForHardLevel; 
					pointForRightAnswer = Mathf.RoundToInt(pointForRightAnswer * pointFactorForHardLevel);
					pointForSeconds = Mathf.RoundToInt(pointForSeconds * pointFactorForHardLevel);
					jailController.HideDecimalHint();
				} else if (gameLevel == "impossible") {
					timeFactorForLevel = timeFactorForImpossibleLevel; 
					pointForRightAnswer = Mathf.RoundToInt(pointForRightAnswer * pointFactorForImpossibleLevel);
					pointForSeconds = Mathf.RoundToInt(pointForSeconds * pointFactorForImpossibleLevel);
					jailController.HideDecimalHint();
				} 
				gameState = "init";
			}
		} else if (gameState == "init") {
			pointsController.currentPoints = globalPoints;
			roundPoints = 0;
			
			answerCounterController.SetToZero();
	
			// Round n uses n+1 cages, so maxValue = 2^(n+1)-1. Round 3 gives 15 with four cages,
			// and round 7 gives 255 with eight.
			maxValue = (int) Mathf.Pow(2f, currentRoundNumber + 1) - 1;
			
			// fino ad un massimo di 8 gabbie 
			buttonController.ScaleSizeByCages(currentRoundNumber + 1);
			buttonController.DisableClick();
			
			
			// The round time set below is baseTimeFactor × maxNumberOfAnswers + cages ×
			// secondForJailCage × level factor, rounded. For example, 4×5 + 4×1×1.5 gives 26 s.
			pauseButtonController.collider.enabled = true;
			
			// calcolo del tempo disponibile per ogni round.
			timerController.timeLenght = Mathf.RoundToInt(baseTimeFactor * answerCounterController.maxNumberOfAnswers + 
				((currentRoundNumber + 1) * secondForJailCage * timeFactorForLevel));
			
			
			// InitState must run first, since it resets the timer and sets the cage count from
			// maxValue's bit length before NewQuest picks a number.
			InitState();
			NewQuest();
		
			// Labels count from startRoundNumber, so starting at round 3 shows "Round 1".
			if (currentRoundNumber != maxRoundNumber)
				roundScreenController.currentRound = "Round " + (currentRoundNumber - startRoundNumber + 1).ToString();
			else
				roundScreenController.currentRound = "Ultimo Round";
				
			// firstHelp is cleared before the help opens, so the help opens automatically only
			// once. The timer and pause button stay off until the help closes.
			if(persistentData.firstHelp) {
				persistentData.firstHelp = false;
				gameState = "firsthelp";
				timerController.isRunning = false;
				pauseButtonController.collider.enabled = false;
				StartCoroutine(helpScreenController.ShowScreen());
			} else {
				//animazione di start del round
				roundScreenController.startCountDown();
				gameState = "starting";
			}
			
		} else if (gameState == "firsthelp") {
			if(!helpScreenController.gameObject.activeSelf) {
				roundScreenController.startCountDown();
				pauseButtonController.collider.enabled = false;
				gameState = "starting";
			}
		
		} else if (gameState == "starting") {
			//se la countdown è terminata il gioco prosegue normalmente.
			if(!roundScreenController.isCounting) {
				timerController.isRunning = true;
				pauseButtonController.collider.enabled = true;
				buttonController.DisableClick();
				gameState = "playing";
			}
			
		} else if (gameState == "playing") {
			//controllo per riabilitare i pulsanti se pausati
			if(!buttonController.IsEnabled())
				buttonController.EnableClick();
			
			//riabilita il click sulle gabbie
			if(!jailController.IsCageClickEnabled())
				jailController.EnableCageClick();
		
			//background audio
			if(!audio.isPlaying) {
				audio.Play();
			}
		
			// isGameOver may end the round. The answer and pause checks below run only while still
			// playing.
			gameState = isGameOver();
			
		
			if(gameState == "playing") {
				if (buttonController.isPushed()) {
					// The answer is right when the sum of the active cage digits equals
					// questNumber.
					if(questNumber == jailController.getTheNumber()) {
						//risposta esatta!
						buttonController.DisableClick();
						
						//incrementa il punteggio locale
						roundPoints += pointForRightAnswer;
						//aumenta la variabile di stato delle risposte
						answerCounterController.Increment();
						// Cage clicks stay off during the animations. The playing branch turns
						// them back on every frame.
						jailController.DisabelCageClick();
						StartCoroutine(jailController.startRightAnswerAnimations());
						gameState = "right";
					} else {
						//risposta errata!
						buttonController.DisableClick();
						
						jailController.DisabelCageClick();
						if(gameLevel == "easy")
							StartCoroutine(jailController.startWrongAnswerAnimations(questNumber, false));
						else
							StartCoroutine(jailController.startWrongAnswerAnimations(questNumber, true));
						gameState = "wrong";
					}
				}
				
				if(pauseButtonController.isPushed()) {
					timerController.isRunning = false;
					audio.Stop();
					pauseButtonController.collider.enabled = false;
					buttonController.DisableClick();
					gameState = "pause";
				}
			}
			
		} else if (gameState == "pause") {
			// The pause button's own release already opened the help screen. Play resumes once
			// that screen deactivates itself.
			if(!helpScreenController.gameObject.activeSelf) {
				
				buttonController.gameObject.SetActive(true);
				
				timerController.isRunning = true;
				pauseButtonController.collider.enabled = true;
				gameState = "playing";
			}
			
		} else if (gameState == "right") {
			// The machine animation restarts each frame until the jail animations finish.
			if(!machineController.animation.isPlaying)
				machineController.animation.Play();
		
			//attendi che le animazioni del jailController siano finite.
			if(!jailController.isAnimating()) {
				
				//init new quest attendendo la fine dell'animazione delle machine
				gameState = "new_quest";
				// The state is switched first, so following frames wait in new_quest on this
				// coroutine.
				StartCoroutine(jailController.playNewQuestAnimation());
			}
			
		}
		
		else if (gameState == "new_quest") {
			// The jail is cleared only after the new number is shown.
			if(!jailController.isAnimating()) {
				//init new quest
				NewQuest();
				
				//set the jail to zero after animations play.
				jailController.SetToZero(); 
			
				gameState = "playing";
			}
			
		} else if (gameState == "wrong") {
			//attendi che le animazioni del jailController siano finite.
			if(!jailController.isAnimating()) {
				
				//init quest after animations play.
				gameState = "old_quest";
				StartCoroutine(jailController.playOldQuestAnimation());
			}
			
		} else if (gameState == "old_quest") {
			if(!jailController.isAnimating()) {
				
				//set the jail to zero after animations play.
				jailController.SetToZero(); 
			
				gameState = "playing";
			}
			
		} else if (gameState == "win_round") {
			//turns the audio off to play the win sound
			if(audio.isPlaying)
				audio.Stop();
		
			// This block runs once per round end: after ShowScreen(true), isVisible stays true.
			if(!endRoundScreenController.isVisible()) {
				pauseButtonController.collider.enabled = false;
				buttonController.DisableClick();
				timerController.isRunning = false;
				// Seconds bonus = remaining seconds × pointForSeconds. For example, 12 s × 150
				// gives 1800, added together with roundPoints.
				globalPoints += (roundPoints + (timerController.GetCurrentTime() * pointForSeconds));
				endRoundScreenController.ShowScreen(true);	
				endRoundScreenController.SetPoints(roundPoints, timerController.GetCurrentTime() * pointForSeconds, globalPoints);			
				endRoundScreenController.SetButtonText("Continua");
				endRoundScreenController.SetWinMode();
			}
		
			if(endRoundScreenController.ContinueButtonIsPushed()) {
				endRoundScreenController.ShowScreen(false);
				pauseButtonController.collider.enabled = true;
				buttonController.EnableClick();
				
				// Past maxRoundNumber the game ends. Otherwise init starts the next round with
				// globalPoints carried over.
				currentRoundNumber ++;
				//esegui il controllo sul massimo dei round, se hai raggiunto il massimo round vai alla pagina di fine gioco altrimenti
				//reinizializza il gioco
				if (currentRoundNumber > maxRoundNumber)
					gameState = "win_game";
				else
					gameState = "init";
			} else if(endRoundScreenController.ExitButtonIsPushed()) {
				endRoundScreenController.ShowScreen(false);
				Application.LoadLevel(persistentData.PrefixName("menu"));
			}
			
		} else if (gameState == "lose_round") {
			//turns the audio off to play the lose sound
			if(audio.isPlaying)
				audio.Stop();
		
			if(!endRoundScreenController.isVisible()) {
				pauseButtonController.collider.enabled = false;
				timerController.isRunning = false;
				endRoundScreenController.ShowScreen(true);
				endRoundScreenController.SetPoints(roundPoints, timerController.GetCurrentTime() * pointForSeconds, globalPoints);	
				endRoundScreenController.SetButtonText("Riprova");
				endRoundScreenController.SetLoseMode();		
				buttonController.DisableClick();
			}
			
			if(endRoundScreenController.ContinueButtonIsPushed()) {
				endRoundScreenController.ShowScreen(false);
				pauseButtonController.collider.enabled = true;
				// Retry replays the same round. Nothing was added to globalPoints, and init clears
				// roundPoints.
				gameState = "init";
			} else if(endRoundScreenController.ExitButtonIsPushed()) {
				endRoundScreenController.ShowScreen(false);
				Application.LoadLevel(persistentData.PrefixName("menu"));
			}
			
		} else if (gameState == "lose_game") {
			timerController.isRunning = false;
			
			//turns the audio off to play the lose sound
			if(audio.isPlaying)
				audio.Stop();
				
		} else if (gameState == "win_game") {
			timerController.isRunning = false;
			
			//turns the audio off
			if(audio.isPlaying)
				audio.Stop();
				
			// The end scene reads the score from persistentData.
			persistentData.totalScore = globalPoints;
			
			gameObject.SetActive(false);
			Application.LoadLevel(persistentData.PrefixName("end"));
		}		
	}
	
	

	// IS GAME OVER
	
	private string isGameOver () {
		// With gameType "arcade" play goes on while time and answers are left. Then, as for the
		// other types, the checks below end the round.
		if (gameType == "arcade" && !timerController.isOver && !answerCounterController.AllAnswered()) {
			return "playing";
		}
		//altri tipi di partita, e fine del round arcade
		else {
			// Timeout is checked first, so if time runs out in the same frame the last answer
			// lands, the round is lost.
			if(timerController.isOver)
				return "lose_round";
			
			if(answerCounterController.AllAnswered()) {
				return "win_round";
			} 
			
			return "playing";
			
		}
	}
	
	private void InitState () {
	
		timerController.ResetTimer();
		// The cage count is the binary length of maxValue, e.g. 15 is "1111", giving 4.
		jailController.numberOfActiveCages = System.Convert.ToString(maxValue, 2).Length;
	
	}
	
	private void NewQuest () {
		// Picks 0..maxValue inclusive and rerolls so a number never repeats twice in a row.
		// lastQuest starts at 0, so the first quest is never 0. maxValue must be at least 1 or the
		// loop never exits.
		System.Random rand = new System.Random();
		do {
			questNumber = rand.Next(maxValue + 1);	
		} while(lastQuest == questNumber);
		lastQuest = questNumber;		
		machineController.displayNumber = questNumber;
	}
	
}
