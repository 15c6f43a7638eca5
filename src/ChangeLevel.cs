using UnityEngine;

public class ChangeLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void changeScene (string scene) {
		Application.LoadLevel (scene);
	}
}
