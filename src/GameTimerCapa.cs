/*
 * Runs a 59-second catching round in which objects spawn at a random x and fall, while the
 * supercat slides horizontally toward the held touch or mouse. Every 10 seconds the background
 * advances to the next scenery sprite, which shortens the spawn interval and raises the objects'
 * gravity. addScore swaps in a reaction sprite and sound that revert after 0.5 s; addScoreGround
 * changes finalScore, which is saved before changeScene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameTimerCapa : MonoBehaviour {
	
	private float timerMax = 59;
	private float timer;
	public Text text;
	private int timerInt;
	public Text textScore;
	public string changeScene;
	int finalScore;
	public GameObject supercat;
	public List<Sprite> imageList = new List<Sprite>();
	public GameObject sceneBG;
	public List<Sprite> sceneryList = new List<Sprite>();
	public GameObject sigles;
	public GameObject siglesB;
	public List<Sprite> siglesList = new List<Sprite>();
	private bool moving;
	private Vector3 pos;
	private Vector3 posM;
	private float puppetAnim = -1;
	private float gap = 1.5f;
	public GameObject audios;
	private float timeGap;
	private int spawnCount;
	private float score;
	private float changeScenery = 10;
	private int scenery;

	// Use this for initialization
	void Start () {
		timer = timerMax;
		finalScore = PlayerPrefs.GetInt ("Player Score");

	}

	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		changeScenery -= Time.deltaTime;
		timerInt = (int)timer+1;
		text.text = timerInt.ToString();
		score = finalScore + 200;
		textScore.text = (score/100).ToString () + " milions";
		if (timer < 0) {
			PlayerPrefs.SetInt("Player Score", finalScore);
			Application.LoadLevel (changeScene);
		} else {
			if (changeScenery < 0) {
				changeScenery = 10;
				scenery ++;
				sceneBG.GetComponent<Image> ().sprite = sceneryList [scenery];
			}
			if (puppetAnim != -1) {
				puppetAnim -= Time.deltaTime;
				if (puppetAnim < 0) {
					supercat.GetComponent<Image>().sprite = imageList[0];
					puppetAnim = -1;
				}
			}
			// timeGap starts at 0, so the first object spawns on the first frame; after that the
			// interval is 1.5 s minus 0.2 s per scenery step (1.5, 1.3, 1.1, …).
			timeGap -= Time.deltaTime;
			if (timeGap < 0) {
				timeGap = gap - (0.2f * scenery);
				spawnCount++;
				Vector3 pos = new Vector3();
				float randomPos = Random.Range (10, 90);
				// randomPos is an int from 10 to 89, so x runs from about -143.3 to 138.7.
				pos.x = (357 * (randomPos/100)) - 179.0f;
				pos.y = 100;
				pos.z = 0;
				GameObject newSigle;
				int which = Random.Range (0, 4);
				// Every fourth spawn uses the siglesB prefab with sprites 5–8; the rest use sigles
				// with sprites 0–3.
				if (spawnCount % 4 == 0) {
					newSigle = (GameObject) Instantiate (siglesB, pos, siglesB.transform.localRotation);
					newSigle.GetComponent<Image>().sprite = siglesList[which+5];
				} else {
					newSigle = (GameObject) Instantiate (sigles, pos, sigles.transform.localRotation);
					newSigle.GetComponent<Image>().sprite = siglesList[which];
				}
				newSigle.transform.SetParent (sceneBG.transform);
				newSigle.transform.position = pos;
				// Gravity scale grows with scenery: 1, then 4, 7 and so on.
				newSigle.GetComponent<Rigidbody2D> ().gravityScale = scenery * 3 + 1;
				newSigle.SetActive (true);
			}
			if (Input.touchSupported)
			{
				// With zero or several touches, moving keeps its previous value.
				if (Input.touchCount == 1)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began ||
					    Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						posM = Input.GetTouch (0).position;
						moving = true;
					}
					else
					{
						moving = false;
					}
				}
			} else { // test in editor
				if (Input.GetButton("Fire1"))
				{
					posM = Input.mousePosition;
					moving = true;
				}
				else
				{
					moving = false;
				}
			}
			if (moving)
			{
				pos = posM;
				// Depth is set to the camera's distance before ScreenToWorldPoint; of the result,
				// only x is used.
				pos.z = Mathf.Abs(Camera.main.transform.position.z);
				pos = Camera.main.ScreenToWorldPoint(pos);
				pos.z = 0;
				pos.y = supercat.transform.position.y;
				float diffX = pos.x-supercat.transform.position.x;
				float x = Mathf.Clamp(diffX, -1, 1);
				// Beyond one unit away the cat moves |diffX| units per second, closing the gap
				// proportionally; within one unit the speed falls to diffX squared. For example,
				// 60 units away at 60 fps moves it 1 unit this frame.
				float dist = Mathf.Min(Mathf.Abs(diffX), Screen.width*12);
				supercat.transform.position = supercat.transform.position + Vector3.right * x * dist * Time.deltaTime;
			}
		}
	}
	/// <summary>
	/// finalScore is left unchanged: a positive score shows imageList[2] with the bad sound, and
	/// zero or less shows imageList[1] with the good sound.
	/// </summary>
	public void addScore (int score) {
		if (score > 0) {
			supercat.GetComponent<Image>().sprite = imageList[2];
			audios.GetComponent<audioLists>().playBad();
		} else {
			supercat.GetComponent<Image>().sprite = imageList[1];
			audios.GetComponent<audioLists>().playGood();
		}
		puppetAnim = 0.5f;
	}

	public void addScoreGround (int score) {
		finalScore += score;
		// Zero or negative amounts cost 3 more, so -1 gives -4; positive amounts add without a
		// sprite change.
		if (score <= 0) {
			finalScore -= 3;
			supercat.GetComponent<Image>().sprite = imageList[2];
			audios.GetComponent<audioLists>().playBad();
		}
		puppetAnim = 0.5f;
	}
}
