using UnityEngine;

/// <summary>
/// Data kept across level loads, on the object tagged "PersistentData".
/// </summary>
public class PersistentDataController : MonoBehaviour {

	public string gameLevel = "none";
	public bool firstHelp = true;
	public int totalScore;
	public bool isBooting = true;
	public string prefix;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public string PrefixName(string name) {
		return prefix + name;
	}
}
