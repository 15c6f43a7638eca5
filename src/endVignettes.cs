/*
 * Picks the ending by saved score: under 100 the first vignette gets altSprite and audioList[0]
 * plays, otherwise audioList[1] plays. The first vignette's Button unlocks after one second, and
 * nextVignette then shows the second vignette, stopping the chosen audio and starting endMusic.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class endVignettes : MonoBehaviour {

	public string scene;
	public List<GameObject> vignetteList = new List<GameObject>();
	public List<GameObject> audioList = new List<GameObject>();
	private int i;
	private float timer;
	private float timerMax = 1f;
	public Sprite altSprite;
	private int finalScore;
	public AudioSource endMusic;
	public Text resultats;
	private float score;

	// Use this for initialization
	void Start () {
		timer = timerMax;
		finalScore = PlayerPrefs.GetInt ("Player Score");
		// A score of 100 is a displayed value of 3 under the (score + 200) / 100 rule.
		if (finalScore < 100) {
			vignetteList [i].GetComponent<Image>().sprite = altSprite;
		} else {
		i++;
		}
		audioList[i].GetComponent<AudioSource> ().Play ();
		score = (finalScore+200)/100f;
		// Fills the $$$$ placeholder; for example, a score of 150 gives 3.5.
		resultats.text = resultats.text.Replace ("$$$$", score.ToString ());
	}
	
	// Update is called once per frame
	void Update () {
		if (timer >= 0) {
			timer -= Time.deltaTime;
			if (timer < 0) {
				vignetteList [0].GetComponent<Button> ().interactable = true;
			}
		}
	}
	public void nextVignette () {
			timer = timerMax;
			vignetteList [0].SetActive (false);
			vignetteList [1].SetActive (true);
			audioList [i].GetComponent<AudioSource> ().Stop ();
			endMusic.Play ();
	}
}
