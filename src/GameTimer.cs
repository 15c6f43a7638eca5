/*
 * Counts down a 59-second round showing the seconds left and the saved score unchanged, then
 * writes the score back and loads changeScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour {
	
	private float timerMax = 59;
	private float timer;
	public Text text;
	private int timerInt;
	public Text textScore;
	public string changeScene;
	int finalScore;
	
	// Use this for initialization
	void Start () {
		timer = timerMax;
		finalScore = PlayerPrefs.GetInt ("Player Score");
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		// Truncation plus one shows 59 on the first frame and 1 through the last second.
		timerInt = (int)timer+1;
		text.text = timerInt.ToString();
		textScore.text = finalScore.ToString ();
		if (timer < 0) {
			PlayerPrefs.SetInt("Player Score", finalScore);
			Application.LoadLevel (changeScene);
		}
	}
}
