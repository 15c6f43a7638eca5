/*
 * Steps through vignettes paired by index with audio objects. nextVignette hides the current
 * vignette, shows the next and swaps the audio, then loads scene once past the last. Each shown
 * vignette's Button becomes interactable one second after it appears.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class changeVignettes : MonoBehaviour {

	public string scene;
	public List<GameObject> vignetteList = new List<GameObject>();
	public List<GameObject> audioList = new List<GameObject>();
	private int i;
	private float timer;
	private float timerMax = 1f;
	// Use this for initialization
	void Start () {
		timer = timerMax;
		audioList[i].GetComponent<AudioSource> ().Play ();
	}
	
	// Update is called once per frame
	void Update () {
		if (timer >= 0) {
			timer -= Time.deltaTime;
			if (timer < 0) {
				vignetteList [i].GetComponent<Button> ().interactable = true;
			}
		}
	}
	public void nextVignette () {
		i++;
		if (i < vignetteList.Count) {
			timer = timerMax;
			vignetteList [i - 1].SetActive (false);
			vignetteList [i].SetActive (true);
			audioList [i - 1].GetComponent<AudioSource> ().Stop ();
			audioList [i].GetComponent<AudioSource> ().Play ();
		} else if (scene != string.Empty) {
			Application.LoadLevel (scene);
		}
	}
}
