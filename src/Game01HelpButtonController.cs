/*
 * Hover-scaling button that opens the help screen itself on click, by starting its ShowScreen
 * coroutine here. It also records the click for isPushed, which reports it once and then clears
 * it.
 */
using UnityEngine;

public class Game01HelpButtonController : MonoBehaviour {
	
	public Game01HelpScreenController helpScreen;
	
	private bool wasPushed;
	public float scaleFactor = 1.5f;
	private float initialScale = 1;
	
	// Use this for initialization
	void Start () {
		wasPushed = false;
		initialScale = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseOver () {
		transform.localScale = Vector3.one * scaleFactor;
	}
	
	void OnMouseExit () {
		transform.localScale = Vector3.one * initialScale;
	}
	
	void OnMouseUpAsButton () {
		transform.localScale = Vector3.one * initialScale;
		StartCoroutine(helpScreen.ShowScreen());
		wasPushed = true; 
	}
	
	void OnMouseDown () {
		wasPushed = false; 
	}
	
	public bool isPushed() {
		if(wasPushed){ 
			wasPushed = false;
			return true;
		} else {
			return false;
		}
	}
}
