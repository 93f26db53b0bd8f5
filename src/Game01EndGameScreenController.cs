using UnityEngine;

/// <summary>
/// Shows the final score from persistentData and stores it as the record when it beats the saved
/// one.
/// </summary>
public class Game01EndGameScreenController : MonoBehaviour {
	//botton
	public Game01GenericButtonController exitButton;
	
	//text
	public tk2dTextMesh pointsText;
	public tk2dTextMesh recordText;
	public tk2dTextMesh newRecordText;
	
	private PersistentDataController persistentData;
	
	//---------------
	
	void Awake() {
		GameObject persistentDataGO = GameObject.FindWithTag("PersistentData");
		persistentData = persistentDataGO.GetComponent(typeof(PersistentDataController)) as PersistentDataController;
	}
	
	// Use this for initialization
	void Start () {
		//visualizza il punteggio
		int point = persistentData.totalScore;
		SetPoints(point);
		
		//visualizza il record
		int record = PlayerPrefs.GetInt(persistentData.PrefixName("ScoreRecord"));
		// GetInt gives 0 for a missing key, so the first positive score becomes the record. A
		// score equal to the record is not a new record.
		if(record < point) {
			//aggiorna il record e visualizza la scritta "new record !"
			newRecordText.gameObject.SetActive(true);
			recordText.gameObject.SetActive(false);
			PlayerPrefs.SetInt(persistentData.PrefixName("ScoreRecord"), point);
		} else {
			//visualizza il record
			newRecordText.gameObject.SetActive(false);
			recordText.gameObject.SetActive(true);
			SetRecord(record);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// isPushed clears the press, so each click is seen once.
		if(ExitButtonIsPushed()) {
			// esci dal gioco e torna al menu
			Application.LoadLevel(persistentData.PrefixName("menu"));
		}
	}
	
	public bool ExitButtonIsPushed() {
		return exitButton.isPushed();		
	}
	
	public void SetPoints(int pts) {
		pointsText.text = formatNumber(pts);
		pointsText.Commit();
	}

	public void SetRecord(int pts) {
		recordText.text = formatNumber(pts);
		recordText.Commit();
	}


	
	/// <summary>
	/// Inserts a dot every three digits from the right, e.g. 1234567 gives "1.234.567".
	/// </summary>
	private string formatNumber (int pts) {
		string tempString = pts.ToString();
		string retString = string.Empty;
	
		int numLen = tempString.Length;
		for (int i = 0; i < numLen; i++) {
			if(((numLen - i) % 3) == 0 && i != 0) {
				retString+=".";
			}
			retString += tempString[i];
		}
	
		return retString;
	}
}
