using UnityEngine;

public class setAudio : MonoBehaviour {

	private int audioPlay;
	public GameObject audioOff;

	// Use this for initialization
	void Start () {
		// A value above 0 means muted. A missing key reads as 0, so sound starts on.
		audioPlay = PlayerPrefs.GetInt ("Audio");
		if (audioPlay > 0) {
			audioOff.SetActive (true);
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Dos botons, el cavi el seu estat, desa la variable i l'estableix al volum.
	public void changeState () {
		if (audioPlay > 0) {
			audioPlay = 0;
			audioOff.SetActive (false);
			AudioListener.volume = 1;
		} else {
			audioPlay = 1;
			audioOff.SetActive (true);
			AudioListener.volume = 0;
		}
		// Saved after every toggle so the mute state carries across scenes and launches.
		PlayerPrefs.SetInt ("Audio", audioPlay);

	}
}
