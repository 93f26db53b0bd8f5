/*
 * Runs the round loop as a string state machine polled in Update. welcome reads the level from
 * persistent data and scales points and falling speed, init prepares a round, and starting waits
 * for the countdown. playing polls the OK and pause buttons and ends the round when the screen
 * fills or all answers are given. Answers pass through right or wrong before input is reset, and
 * rounds end on a win or lose screen. The middle and last rounds first pass through a bonus
 * multiplication stage. Most states act once and move on, while waiting states poll each frame
 * until a screen or button changes.
 */
using UnityEngine;

public class Game03GameController : MonoBehaviour {

	public int pointForRightAnswer = 1000;
	public int pointForBonusTime = 100;
	private int bonusTimePoints;
	public int maxRoundNumber = 7;
	public int startRoundNumber = 1;

	public int bonusPoints = 1000;
	
	public float fallingVelocityFast = 0.5f;
	public float fallingVelocity = 0.1f;

	public float velocityFactorForEasyLevel = 0.5f;
	public float pointFactorForEasyLevel = 1.0f;
	public float velocityFactorForMediumLevel = 1.0f;
	public float pointFactorForMediumLevel = 1.5f;
	public float velocityFactorForHardLevel = 2.0f;
	public float pointFactorForHardLevel = 2.0f;
	public float velocityFactorForImpossibleLevel = 2.0f;
	public float pointFactorForImpossibleLevel = 2.5f;

	public int maxNumberOfDigits = 8;
	
	public string gameState = "welcome";
	private string gameLevel = "none";
	
	public int globalPoints;
	public int roundPoints;
	
	public Game01EndRoundScreenController endRoundScreenController;
	public Game01RoundScreenController roundScreenController;
	public Game01HelpScreenController helpScreenController;
	public Game01HelpButtonController pauseButtonController;
	public Game01AnswerCounterController answerCounterController;
	public Game01PointsController pointsController;
	public Game03MainComputerScreenController mainComputer;
	public Game03MainComputerMult mainComputerMult;
	public GenericButtonComponent okButton;
	private PersistentDataController persistentData;
    public Game03JimmyJumboAreaController jjArea;

	public int maxValue = 255;
	private int currentRoundNumber = 1;

	// Use this for initialization
	void Awake(){

		// The scene must contain an object tagged PersistentData, because welcome reads its level
		// on the first frame.
		GameObject persistentDataGO = GameObject.FindWithTag("PersistentData");
		persistentData = persistentDataGO.GetComponent (typeof (PersistentDataController)) as PersistentDataController;

	}

	void Start () {
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
		if ( gameState == "welcome" ){

			if (audio.isPlaying){
				audio.Stop();
			}

			endRoundScreenController.ShowScreen(false);
			helpScreenController.HideScreen();
			mainComputer.DisableInput();
			okButton.DisableButton();

			currentRoundNumber = startRoundNumber;

			globalPoints = 0;
			gameLevel = persistentData.gameLevel;

			// With level "none", welcome repeats each frame, stopping audio and hiding screens
			// until a level is set.
			if ( gameLevel != "none") {

				if (gameLevel == "easy")
				{
					pointForRightAnswer = Mathf.RoundToInt(pointForRightAnswer * pointFactorForEasyLevel);
					bonusPoints = Mathf.RoundToInt(pointForRightAnswer * maxRoundNumber * 2 * pointFactorForEasyLevel);
					mainComputer.SetFallingVelocity(fallingVelocity*velocityFactorForEasyLevel, fallingVelocityFast);
					mainComputer.noDifference = true;
					mainComputer.AutoInputDigitsOn();
					mainComputerMult.SetNumberOfDigits(2);
				}

				if (gameLevel == "medium")
				{
					// bonusPoints is built from the already scaled answer value. With defaults,
					// medium gives 1500 per answer and a bonus of 1500 × 7 × 2 × 1.5 = 31500.
					pointForRightAnswer = Mathf.RoundToInt(pointForRightAnswer * pointFactorForMediumLevel);
					bonusPoints = Mathf.RoundToInt(pointForRightAnswer * maxRoundNumber * 2 * pointFactorForMediumLevel);
					mainComputer.SetFallingVelocity(fallingVelocity*velocityFactorForMediumLevel, fallingVelocityFast);
					mainComputer.noDifference = false;
					mainComputer.AutoInputDigitsOn();
					mainComputerMult.SetNumberOfDigits(3);
				}

				if (gameLevel == "hard")
				{
					pointForRightAnswer = Mathf.RoundToInt(pointForRightAnswer * pointFactorForHardLevel);
					bonusPoints = Mathf.RoundToInt(pointForRightAnswer * maxRoundNumber * 2 * pointFactorForHardLevel);
					mainComputer.SetFallingVelocity(fallingVelocity*velocityFactorForHardLevel, fallingVelocityFast);
					mainComputer.noDifference = false;
					mainComputer.AutoInputDigitsOff();
					mainComputerMult.SetNumberOfDigits(4);
				}

				if (gameLevel == "impossible")
				{
					// Impossible falls at the same speed factor as hard and differs only in its
					// point factor.
					pointForRightAnswer = Mathf.RoundToInt(pointForRightAnswer * pointFactorForImpossibleLevel);
					bonusPoints = Mathf.RoundToInt(pointForRightAnswer * maxRoundNumber * 2 * pointFactorForImpossibleLevel);
					mainComputer.SetFallingVelocity(fallingVelocity*velocityFactorForImpossibleLevel, fallingVelocityFast);
					mainComputer.noDifference = false;
					mainComputer.AutoInputDigitsOff();
					mainComputerMult.SetNumberOfDigits(4);
				}

				gameState = "init";

			}

		}
		
		else if ( gameState == "init"){
			
			pointsController.currentPoints = globalPoints;
			roundPoints = 0;
			bonusTimePoints = 0;
			answerCounterController.SetToZero();
			pauseButtonController.collider.enabled = true;
			
			// This matches the digit count set in InitState: round 1 gives 2^2 - 1 = 3, and round
			// 7 gives 255.
			maxValue = (int)Mathf.Pow(2, currentRoundNumber+1) -1;

			mainComputer.DisableInput();
			mainComputer.Show();
			mainComputer.Run ();
			mainComputerMult.Hide();
			okButton.DisableButton();

			InitState();

			// The label counts from startRoundNumber, so starting at 1, round 3 reads "Round 3".
			// The final round gets its own label.
			if ( currentRoundNumber != maxRoundNumber )
				roundScreenController.currentRound = "Round " + (currentRoundNumber-startRoundNumber+1).ToString();
			else
				roundScreenController.currentRound = "Ultimo Round";

			if (persistentData.firstHelp) {

				// The flag is cleared before the help opens, so the first help appears only once
				// per persistent data object.
				persistentData.firstHelp = false; gameState = "firsthelp";
				pauseButtonController.collider.enabled = false;
				StartCoroutine(helpScreenController.ShowScreen());

			} else {

				roundScreenController.startCountDown(); gameState = "starting";

			}

		}

		else if ( gameState == "firsthelp" ){

			// The help screen counts as closed once its object is inactive.
			if ( !helpScreenController.gameObject.activeSelf ){
				roundScreenController.startCountDown();
				pauseButtonController.collider.enabled = false;
				mainComputer.DisableInput();
				mainComputer.Stop();
				okButton.DisableButton();
				gameState = "starting";
			}

		}
		
		else if ( gameState == "starting" ){
			if ( !roundScreenController.isCounting){
				pauseButtonController.collider.enabled = true;
				NewQuest();
				mainComputer.Show();
				mainComputer.Run ();
				mainComputerMult.Hide();
				gameState = "playing";
			}
		}
		
		else if ( gameState == "playing" ){

			// Pause and answer handling turn these off, so playing turns them back on every frame.
			if (!mainComputer.IsInputEnabled()) mainComputer.EnableInput();
			if (!mainComputer.IsRunning()) mainComputer.Run ();
			if (!okButton.IsEnabled()) okButton.EnableButton();
			if (!audio.isPlaying) audio.Play();

			// With fewer than two lines on screen, OK ends each frame disabled: the re-enable
			// above runs again next frame and this check turns it off again.
			if (mainComputer.LineCount() < 2)
				okButton.DisableButton();

			// The round can end here, and the buttons are read only if play goes on.
			gameState = isGameOver();

			if ( gameState == "playing" ) {

				if ( okButton.isPushed() ){

					if ( mainComputer.IsRightValue() ) {
						roundPoints += pointForRightAnswer;
						answerCounterController.Increment();
						mainComputer.DisableInput();
						okButton.DisableButton();
                        StartCoroutine(jjArea.rightAnswerAnimations(answerCounterController.GetNumOfAnswers(), answerCounterController.maxNumberOfAnswers));
						mainComputer.Pop();
						gameState = "right";
					} else {
						mainComputer.DisableInput();
						okButton.DisableButton();
                        StartCoroutine(jjArea.wrongAnswerAnimations());
						gameState = "wrong";
					}

				}

				if ( pauseButtonController.isPushed() ){
					audio.Stop ();
					pauseButtonController.collider.enabled = false;
					mainComputer.DisableInput();
					mainComputer.Stop();
					okButton.DisableButton();
					gameState = "pause";
				}

			}
			
		}
		
		else if ( gameState == "pause" ){

			// Pause lasts until the help screen's object goes inactive.
			if ( !helpScreenController.gameObject.activeSelf ){
				pauseButtonController.collider.enabled = true;
				gameState = "playing";
			}
			
		}
		
		else if ( gameState == "right" ){
			// right and wrong each last one frame, and new_quest and old_quest run the same steps.
			gameState = "new_quest";
		}
		
		else if ( gameState == "new_quest" ){
			mainComputer.ResetInput();
			mainComputer.EnableInput();
			gameState = "playing";
		}
		
		else if ( gameState == "wrong" ){
			gameState = "old_quest";
		}
		
		else if ( gameState == "old_quest" ){
			mainComputer.ResetInput();
			mainComputer.EnableInput();
			gameState = "playing";
		}
		
		else if ( gameState == "win_round" ){

			if (audio.isPlaying){
				audio.Stop();
			}

			// The visibility guard makes the points total and the screen setup run once, on the
			// first frame of this state.
			if (!endRoundScreenController.isVisible()){
				pauseButtonController.collider.enabled = false;
				mainComputer.DisableInput();
				okButton.DisableButton();
				// Round and bonus points are banked only on a win.
				globalPoints += roundPoints + bonusTimePoints;
				endRoundScreenController.ShowScreen(true);
				endRoundScreenController.SetPoints(roundPoints, bonusTimePoints, globalPoints);
				endRoundScreenController.SetButtonText("Continua");
				endRoundScreenController.SetWinMode();
			}
			
			if ( endRoundScreenController.ContinueButtonIsPushed() ){
				endRoundScreenController.ShowScreen(false);
				pauseButtonController.collider.enabled = true;
				mainComputer.EnableInput();
				okButton.EnableButton();
				// Clearing the last round leads to win_game instead of another init.
				currentRoundNumber++;
				if ( currentRoundNumber > maxRoundNumber ){
					gameState = "win_game";
				} else {
					gameState = "init";
				}
			} else if ( endRoundScreenController.ExitButtonIsPushed() ){
				endRoundScreenController.ShowScreen(false);
				Application.LoadLevel(persistentData.PrefixName("menu"));
			}
			
		}
		
		else if ( gameState == "lose_round" ){

			if (audio.isPlaying){
				audio.Stop();
			}

			if (!endRoundScreenController.isVisible()){
				pauseButtonController.collider.enabled = false;
				endRoundScreenController.ShowScreen(true);
				endRoundScreenController.SetPoints(roundPoints, bonusTimePoints, globalPoints);
				endRoundScreenController.SetButtonText("Riprova");
				endRoundScreenController.SetLoseMode();
				mainComputer.DisableInput();
				okButton.DisableButton();

			}
			
			if ( endRoundScreenController.ContinueButtonIsPushed() ){
				endRoundScreenController.ShowScreen(false);
				pauseButtonController.collider.enabled = true;
				// A retry replays the same round. init clears roundPoints, and globalPoints keeps
				// only points banked earlier.
				gameState = "init";
			} else if ( endRoundScreenController.ExitButtonIsPushed() ){
				endRoundScreenController.ShowScreen(false);
				Application.LoadLevel(persistentData.PrefixName("menu"));
			}
			
		}
		
		else if ( gameState == "win_game" ){

			if (audio.isPlaying){
				audio.Stop();
			}

			// The total is stored before the end scene loads.
			persistentData.totalScore = globalPoints;
			gameObject.SetActive(false);
			Application.LoadLevel(persistentData.PrefixName("end"));
		}

		else if ( gameState == "bonus" ){
			
			// Bonus setup runs once, then bonus_play polls for the result.
			pauseButtonController.gameObject.SetActive(false);
			mainComputerMult.Show();
			mainComputerMult.NewQuest();
			mainComputer.Hide();
			okButton.EnableButton();
			if (audio.isPlaying) audio.Stop();
			answerCounterController.gameObject.SetActive(false);
			gameState = "bonus_play";
			
		}
		
		else if ( gameState == "bonus_play" ){
			
			// The stage ends on OK or when the timer runs out. A right product counts only if time
			// remains.
			if ( okButton.isPushed() || mainComputerMult.IsTimeEnded()){
				
				if ( mainComputerMult.IsRightValue() && !mainComputerMult.IsTimeEnded()){
					
					mainComputerMult.Hide();
					// For example, easy has a bonus of 14000, so 12 seconds left gives 14000 +
					// 1200 = 15200.
					bonusTimePoints = bonusPoints + pointForBonusTime*mainComputerMult.GetCurrentTime();
					mainComputerMult.ResetAll();
					mainComputer.Show();
					mainComputer.Stop();
					okButton.DisableButton();
					answerCounterController.gameObject.SetActive(true);
					pauseButtonController.gameObject.SetActive(true);
					gameState = "win_round";
					
				} else {
					
					mainComputerMult.Hide();
					// These points are shown on the lose screen, but lose_round does not add them
					// to globalPoints.
					bonusTimePoints = bonusPoints + pointForBonusTime*mainComputerMult.GetCurrentTime();
					mainComputerMult.ResetAll();
					mainComputer.Show();
					mainComputer.Stop();
					mainComputer.DisableInput();
					okButton.DisableButton();
					answerCounterController.gameObject.SetActive(true);
					pauseButtonController.gameObject.SetActive(true);
					gameState = "lose_round";
					
				}
				
			}
			
		}
		
	}
	
	string isGameOver(){
			
		if ( mainComputer.IsFull() ){
			mainComputer.Stop();
			return "lose_round";				
		} else {
			if (answerCounterController.AllAnswered()){
				mainComputer.Stop();
				// Integer division makes maxRoundNumber/2 equal 3 for 7, so rounds 3 and 7 lead to
				// the bonus.
				if ( currentRoundNumber == Mathf.RoundToInt(maxRoundNumber/2) || currentRoundNumber == maxRoundNumber ){
					return "bonus";
				} else {
					return "win_round";
				}
			}
		}
		return "playing";
	}

	void InitState(){
		mainComputer.ResetState();
		// Digits are the round number plus one, matching the maxValue set in init.
		mainComputer.SetNumberOfDigits(currentRoundNumber + 1);
	}

	void NewQuest(){
		mainComputer.ResetState();
		mainComputer.SetNumberOfDigits(currentRoundNumber + 1);
		// This is the same as InitState plus SpawnNew.
		mainComputer.SpawnNew();
	}

}
