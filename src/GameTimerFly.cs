/*
 * Runs a 45-second flying round in which panel scrolls left at a speed set by the held touch or
 * mouse's horizontal position, while the supercat moves vertically toward it. addScore changes
 * finalScore and shows a reaction sprite for 0.5 s. A bad hit also freezes the scroll until that
 * sprite reverts. The score is saved and changeScene loaded when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameTimerFly : MonoBehaviour {

	private float timerMax = 45;
	private float timer;
	public Text text;
	private int timerInt;
	public Text textScore;
	public string changeScene;
	int finalScore;
	public GameObject panel;
	private bool moving;
	private Vector3 pos;
	private Vector3 posM;
	public GameObject supercat;
	public List<Sprite> imageList = new List<Sprite>();
	private float movement = 0.5f;
	private float puppetAnim = -1;
	public GameObject audios;
	private bool blnBad;
	private float score;

	// Use this for initialization
	void Start () {
		timer = timerMax;
		finalScore = PlayerPrefs.GetInt ("Player Score");
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		timerInt = (int)timer+1;
		text.text = timerInt.ToString();
		score = finalScore + 200;
		textScore.text = (score/100).ToString () + " milions";
		Vector3 posTrans = panel.transform.localPosition;
		// Scroll speed is 60 × movement units per second: 30, 90 or 150.
		posTrans.x = posTrans.x - 60 * movement * Time.deltaTime;
		if (!blnBad) {
			panel.transform.localPosition = posTrans;
		}
		if (timer < 0) {
			PlayerPrefs.SetInt("Player Score", finalScore);
			Application.LoadLevel (changeScene);
		} else {
			if (puppetAnim != -1) {
				puppetAnim -= Time.deltaTime;
				if (puppetAnim < 0) {
					supercat.GetComponent<Image>().sprite = imageList[0];
					puppetAnim = -1;
					blnBad = false;
				}
			}
			if (Input.touchSupported) {
				if (Input.touchCount == 1) {
					if (Input.GetTouch(0).phase == TouchPhase.Began ||
					    Input.GetTouch(0).phase == TouchPhase.Moved) {
						posM = Input.GetTouch (0).position;
						moving = true;
					} else {
						moving = false;
					}
				}
			} else { // test in editor
				if (Input.GetButton("Fire1")) {
					posM = Input.mousePosition;
					moving = true;
				} else {
					moving = false;
				}
			}
			if (moving) {
				pos = posM;
				pos.z = Mathf.Abs (Camera.main.transform.position.z);
				pos = Camera.main.ScreenToWorldPoint (pos);
				pos.z = 0;
				// The zones by world x are: left of -71 slow (0.5), from -71 up to 71 middle
				// (1.5), and 71 or more fast (2.5).
				if (pos.x < -71) {
					movement = 0.5f;
				} else if (pos.x >= -71 && pos.x < 71) {
					movement = 1.5f;
				} else {
					movement = 2.5f;	
				}
				pos.x = supercat.transform.position.x;
				float diffY = pos.y-supercat.transform.position.y;
				float y = Mathf.Clamp(diffY, -1, 1);
				// Beyond one unit the cat moves |diffY| units per second toward the target; closer
				// in, its speed falls to diffY squared.
				float dist = Mathf.Min(Mathf.Abs(diffY), Screen.height*6);
				supercat.transform.position = supercat.transform.position + Vector3.up * y * dist * Time.deltaTime;
			}
		}
	}

	public void addScore (int score) {
		finalScore += score;
		// Zero or negative counts as bad: sprite 2 shows, the bad sound plays, and blnBad pauses
		// scrolling until the 0.5 s reset.
		if (score <= 0) {
			supercat.GetComponent<Image>().sprite = imageList[2];
			audios.GetComponent<audioLists>().playBad();
			blnBad = true;
		} else {
			supercat.GetComponent<Image>().sprite = imageList[1];
			audios.GetComponent<audioLists>().playGood();
		}
		puppetAnim = 0.5f;
	}
}
