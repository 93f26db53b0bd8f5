/*
 * Drives a countdown bar on the attached GUI texture. While isRunning is set, Update shrinks
 * scaleFactor from 1 toward 0 over timeLenght seconds, narrows the bar in proportion and tints it
 * as it passes the warning and critical bands. ResetTimer refills the bar but leaves it stopped,
 * so callers set isRunning afterwards.
 */
using UnityEngine;

public class Game01TimerController : MonoBehaviour {
	
	Time startTime;
	public bool isRunning;
	
	private float scaleFactor = 1; /*0 < scaleFactor <= 1*/
	private float barLenght = 100;
	
	public int timeLenght = 20; /*in second*/
	public float warningAreaFactor = 0.6f;
	public float criticalAreaFactor = 0.3f;
	
	// True once the bar has run out; ResetTimer refills it.
	public bool isOver { get { return scaleFactor <= 0; } }
	
	// Use this for initialization
	void Start () {
            	
	}
	
	public void ResetTimer(){
		scaleFactor = 1;
		Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		this.guiTexture.color = color;
		isRunning = false;
		Rect pixelInset = this.guiTexture.pixelInset;
		pixelInset.width = this.barLenght;
		this.guiTexture.pixelInset = pixelInset;
		
	}
	
	/// <summary>
	/// Whole seconds left, rounded up.
	/// </summary>
	public int GetCurrentTime(){
		// Rounds up, so with timeLenght 20 and scaleFactor 0.51 this gives 11, not 10.
		return Mathf.Max(0, Mathf.CeilToInt(scaleFactor * timeLenght));
	}

	// Update is called once per frame
	void Update () {
		
		if ( scaleFactor <= 0){
			this.isRunning = false;
		}
		
		if ( isRunning ){
			
			// With timeLenght 20, ten seconds of frames take scaleFactor from 1 to 0.5, so the bar
			// is 50 wide.
			scaleFactor -= Time.deltaTime / timeLenght;
			Color color = this.guiTexture.color;
			
			// At the defaults, red goes from about 0.57 at 0.6 to about 0.82 at 0.45. A value
			// exactly on either bound changes neither channel.
			if ( scaleFactor < warningAreaFactor && scaleFactor > criticalAreaFactor){
				
				color.r = -((0.5f / ( - warningAreaFactor + criticalAreaFactor)) * (1-scaleFactor) + warningAreaFactor - criticalAreaFactor) - criticalAreaFactor + 0.5f;
				
			} else if ( scaleFactor < criticalAreaFactor) {
			
				color.g = scaleFactor*(warningAreaFactor/criticalAreaFactor);
				
			}
			
			this.guiTexture.color = color;
			
			Rect pixelInset = this.guiTexture.pixelInset;
			
			pixelInset.width = this.barLenght * this.scaleFactor;
			
			this.guiTexture.pixelInset = pixelInset;
		
		}
	
	}
}
