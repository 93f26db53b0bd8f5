/*
 * Help overlay that pauses play while shown. ShowScreen activates it, starts the pause protocol
 * and reveals its texts one by one; HideScreen ends the pause and deactivates it. While active,
 * Update polls the back button to close and the exit button to load the menu scene.
 */
using UnityEngine;
using System.Collections;
using WelnoVan;
using Holoville.HOTween;

public class Game01HelpScreenController : MonoBehaviour {
	//buttons
	public Game01GenericButtonController exitButton;
	public Game01GenericButtonController backButton;
	
	private PauseController pauseController;
	
	//texts
	public GameObject[] texts;
	
	//background sprite
	public tk2dSprite background;
	private Color finalBG;

	private PersistentDataController persistentData;
	
	void Awake () {
		GameObject persistentDataGO = GameObject.FindWithTag("PersistentData");
		persistentData = persistentDataGO.GetComponent(typeof(PersistentDataController)) as PersistentDataController;

		// HOTween v1.1+ needs to be initialized
        HOTween.Init(true, true, true);
        HOTween.EnableOverwriteManager(true);

	}
	
	// Use this for initialization
	void Start () {
		// Put the help on front
		transform.position = new Vector3(0, 0, -5f);
	
		// Must sit on the same GameObject; ShowScreen and HideScreen use it without a null check.
		pauseController = gameObject.GetComponent<PauseController>();
		if (!pauseController) {
			Debug.LogError("Unable to find the Pause Controller");
		} 
		
		finalBG = background.color;
	}
	
	// Update is called once per frame
	void Update () {
		if(exitButton.isPushed()) {
			// esci dal gioco e torna al menu
			Application.LoadLevel(persistentData.PrefixName("menu"));
		} else if (backButton.isPushed()) {
			HideScreen();
		} 
	}
	
	public IEnumerator ShowScreen() {
		gameObject.SetActive(true);
		pauseController.ActivatePauseProtocol();
		
		foreach (GameObject text in texts) {
			text.SetActive(false);
		}
		
		// Texts appear 1.5 s after opening, then one more every 1.5 s, so three texts are all
		// shown after 4.5 s.
		yield return new WaitForSeconds(1.5f);
		
		foreach (GameObject text in texts) {
			text.SetActive(true);
			yield return new WaitForSeconds(1.5f);
		}
	}
	
	public void HideScreen() {
		// The pause ends before the screen is deactivated.
		pauseController.DeactivatePauseProtocol();
		gameObject.SetActive(false);
	}
}
