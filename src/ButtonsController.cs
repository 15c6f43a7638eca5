/*
 * Runs a tapping round on sixteen buttons. At a shrinking interval it turns a random button
 * holding no timed target into a penalty, timed or double-tap target, and changeButton(i) scores
 * taps against the score read from PlayerPrefs. buttons, timeButtons and puppetAnim are per-button
 * arrays indexed like buttonList and guantsList. A timed target left untapped ends the round,
 * which saves the score and loads changeScene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ButtonsController : MonoBehaviour {

	public List<GameObject> buttonList = new List<GameObject> ();
	public List<Sprite> imageList = new List<Sprite> ();
	public GameObject puppet;
	public List<Sprite> puppetList = new List<Sprite> ();
	private float timer;
	private float timerMax = 1.0f;
	/// <summary>
	/// Button states are 0 empty, 1–3 a penalty target shown with imageList[state], 4 a timed
	/// target worth a point, and 5 a timed target that becomes a 4 when tapped.
	/// </summary>
	private int[] buttons = new int[16];
	private float[] timeButtons = new float[16];
	public Text textScore;
	public List<GameObject> guantsList = new List<GameObject> ();
	private float[] puppetAnim = new float[16];
	public string changeScene;
	private int timerInt;
	int finalScore;
	private float gap;
	private float timeGap;
	public AudioSource audio;
	public GameObject audios;
	private int bombs;
	private float score;

	// Use this for initialization
	void Start () {
		timer = timerMax;
		finalScore = PlayerPrefs.GetInt ("Player Score");
		gap = 0.81f;
		timeGap = gap;
		score = finalScore + 200;
		// The shown value is (finalScore + 200) / 100, so a saved 50 shows 2.5.
		textScore.text = (score/100).ToString () + " milions";
		for (var i = 0; i < 16; i++) {
			puppetAnim [i] = -1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		// Each wrap of this one-second countdown cuts the spawn interval by 0.005 while it is
		// above 0.25; from 0.81 that takes about 112 seconds.
		if (timer < 0) {
			if (gap > 0.25f) {
				gap -= 0.005f;
			}
			timer = timerMax;
		}
		for (var i=0; i<16; i++) {
			if (timeButtons[i] > 0) {
				timeButtons[i] -= Time.deltaTime;
				if (timeButtons[i] < 0) {
					// Forcing timer negative after the wrap above is what fires the end check
					// below; the plain countdown never ends the round.
					timer = -1;
					break;
				}
			}
		}
		timerInt = (int)timer+1;
		for (var i=0; i<16; i++) {
			if (puppetAnim[i] != -1) {
				puppetAnim[i] -= Time.deltaTime;
				// A tap sets 0.5 s: the glove hides after 0.2 s and the puppet sprite resets at 0.
				if (puppetAnim[i] < 0) {
					puppet.GetComponent<Image>().sprite = puppetList[0];
					puppetAnim[i] = -1;
				} else if (puppetAnim[i] < 0.3f) {
					guantsList[i].SetActive(false);
				}
			}
		}
		if (timer < 0) {
			PlayerPrefs.SetInt ("Player Score", finalScore);
			Application.LoadLevel (changeScene);
		} else {
			timeGap -= Time.deltaTime;
			if (timeGap < 0) {
				timeGap = gap;
				int possibles = 0;
				for (var i=0; i<16; i++) {
					if (buttons[i] < 4) {
						possibles ++;
					}
				}
				if (possibles > 0) {
					// Picks the k-th button in state 0–3, with k uniform over 1..possibles, so a
					// showing penalty target can be replaced.
					int aTreure = Random.Range (1, possibles + 1);
					for (var i=0; i<16; i++) {
						if (buttons [i] < 4) {
							aTreure--;
							if (aTreure <= 0) {
								// The int overload excludes 10, so 1–3 (3 in 9) give a penalty
								// target, 4–8 (5 in 9) a timed one and 9 (1 in 9) a double-tap
								// one.
								int which = Random.Range (1, 10);
								if (which < 4) {
									buttons [i] = which;
									buttonList [i].GetComponent<Button> ().image.sprite = imageList [which];
								} else if (which < 9) {
									buttons [i] = 4;
									timeButtons[i] = 2;
									buttonList [i].GetComponent<Button> ().image.sprite = imageList [4];
									bombs ++;
								} else {
									buttons [i] = 5;
									timeButtons[i] = 2;
									buttonList [i].GetComponent<Button> ().image.sprite = imageList [5];
									bombs ++;
								}
								break;
							}
						}
					}
				}
			}
		}
	}

	public void changeButton (int i) {
		if (!audio.isPlaying) {
			audio.Play();
		}
		if (buttons [i] == 5) {
			buttons [i] = 4;
			buttonList [i].GetComponent<Button> ().image.sprite = imageList [4];
			// The target keeps its running countdown plus one extra second.
			timeButtons[i] ++;
			audios.GetComponent<audioLists>().playGood();
		} else if (buttons [i] == 4) {
			finalScore ++;
			puppet.GetComponent<Image>().sprite = puppetList[1];
			bombs --;
			updateScore(i);
		} else if (buttons [i] > 0 && buttons[i] < 4) {
			finalScore --;
			puppet.GetComponent<Image>().sprite = puppetList[2];
			updateScore(i);
			audios.GetComponent<audioLists>().playBad();
		}
	}

	public void updateScore (int i) {
		puppetAnim [i] = 0.5f;
		score = finalScore + 200;
		textScore.text = (score/100).ToString () + " milions";
		buttonList [i].GetComponent<Button> ().image.sprite = imageList [0];
		buttons [i] = 0;
		timeButtons[i] = 0 ;
		guantsList [i].SetActive (true);
		// Once no timed targets remain, the next spawn comes after 0.05 s.
		if (bombs == 0) {
			timeGap = 0.05f;
		}
	}
}
