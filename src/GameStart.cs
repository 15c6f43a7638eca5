using UnityEngine;

public class GameStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("Player Score", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
