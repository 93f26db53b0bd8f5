/*
 * Draws an immediate-mode menu of four difficulty buttons centred on the screen. A click stores
 * the level number 2, 4, 6 or 8 and sets levelSelected for other code to poll. showScreen clears
 * that flag and starts the screen's audio, while hideScreen stops the audio and deactivates the
 * object.
 */
using UnityEngine;

public class WelcomeScreenController : MonoBehaviour {

	public bool levelSelected;
	public int level = 2;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void hideScreen()
	{
		 this.audio.Stop ();
		 this.gameObject.SetActive(false);
	}
	
	public void showScreen()
	{
		this.levelSelected = false;
		this.gameObject.SetActive(true);
		this.audio.Play ();
	}
	
	void OnGUI()
	{
		Vector2 absolutePosition = new Vector2 (Screen.width / 2 - 50, Screen.height / 2 - 10);
		
		if (GUI.Button ( new Rect (absolutePosition.x, absolutePosition.y + 40, 100, 20 ), "Facile"))
			{ level = 2; levelSelected = true; }
		
		if (GUI.Button ( new Rect (absolutePosition.x, absolutePosition.y + 70, 100, 20 ), "Medio"))
			{ level = 4; levelSelected = true; }
		
		if (GUI.Button ( new Rect (absolutePosition.x, absolutePosition.y + 100, 100, 20 ), "Difficile"))
			{ level = 6; levelSelected = true; }
		
		if (GUI.Button ( new Rect (absolutePosition.x, absolutePosition.y + 130, 100, 20 ), "Super Difficile"))
			{ level = 8; levelSelected = true; }
		
	}
}
