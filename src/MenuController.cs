using UnityEngine;

/// <summary>
/// Shows the welcome screen and loads the game at the level picked there.
/// </summary>
public class MenuController : MonoBehaviour {

	public WelcomeScreenController welcomeScreen;

	private PersistentDataController persistentData;

	void Awake () {
		GameObject persistentDataGO = GameObject.FindWithTag("PersistentData");
		persistentData = persistentDataGO.GetComponent(typeof(PersistentDataController)) as PersistentDataController;
	}

	void Start () {
		welcomeScreen.showScreen();
	}

	void Update () {
		if (welcomeScreen.levelSelected) {
			// Levels 2, 4, 6 and 8 are easy, medium, hard and impossible.
			if (welcomeScreen.level == 2)
				persistentData.gameLevel = "easy";
			else if (welcomeScreen.level == 4)
				persistentData.gameLevel = "medium";
			else if (welcomeScreen.level == 6)
				persistentData.gameLevel = "hard";
			else if (welcomeScreen.level == 8)
				persistentData.gameLevel = "impossible";
			welcomeScreen.hideScreen();
			Application.LoadLevel(persistentData.PrefixName("game"));
		}
	}
}
