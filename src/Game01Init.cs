/*
 * Loading screen. On the first run it adds the menu scene on top of this one and clears isBooting
 * so that happens only once. It then spins a wheel and shows a percentage while a level loads.
 */
using UnityEngine;

public class Game01Init : MonoBehaviour {
	public tk2dSprite wheel;
	public GUIText percentageLabel;
	
	void Start () {
		PersistentDataController persistentData = GameObject.FindGameObjectWithTag("PersistentData").GetComponent(typeof(PersistentDataController)) as PersistentDataController;
	
		if(persistentData.isBooting) {
			Application.LoadLevelAdditive(persistentData.PrefixName("menu"));
			persistentData.isBooting = false;
		}
	}
	
	void Update () {
		if(Application.isLoadingLevel){
			gameObject.SetActive(true);
			 float progress = Application.GetStreamProgressForLevel(Application.loadedLevel+1);
			// The wheel turns by 1440 × progress degrees each frame, e.g. 720 degrees at 50%.
			float degree = 360 * 4 * progress;
			wheel.transform.RotateAroundLocal(Vector3.forward, degree * Mathf.Deg2Rad);
			percentageLabel.text = (progress * 100).ToString() + "%";
		} else {
			gameObject.SetActive(false);
		}
	}
}
