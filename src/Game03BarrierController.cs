using UnityEngine;

/// <summary>
/// Holds two public flags and has no behaviour of its own.
/// </summary>
public class Game03BarrierController : MonoBehaviour {
	public bool stopMode;
	public bool endMode;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public bool isEnd(){
		return endMode;
	}

	public bool isStop(){
		return stopMode;
	}	
}
