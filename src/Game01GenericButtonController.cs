/*
 * Clickable sprite button that grows while hovered and records a completed click. isPushed reports
 * that click once and clears it, so only the first caller to poll sees it.
 */
using UnityEngine;

public class Game01GenericButtonController : MonoBehaviour {
	
	private bool wasPushed;
	public float scaleFactor = 1.5f;
	/// <summary>
	/// Read from the x scale in Start and restored as a uniform scale on exit and on click.
	/// </summary>
	private float initialScale = 1;
	
	public string returnedMessage = "none";
	
	// Use this for initialization
	void Start () {
		wasPushed = false;
		initialScale = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	public bool isPushed() {
		if(wasPushed){ 
			wasPushed = false;
			return true;
		} else {
			return false;
		}
	}
	
	void OnMouseOver () {
		transform.localScale = Vector3.one * scaleFactor;
	}
	
	void OnMouseExit () {
		transform.localScale = Vector3.one * initialScale;
	}
	
	void OnMouseDown () {
		wasPushed = false; 
		transform.localScale = Vector3.one * initialScale;
	}
	
	void OnMouseUpAsButton () {
		wasPushed = true; 
		transform.localScale = Vector3.one * initialScale;
	}
}
