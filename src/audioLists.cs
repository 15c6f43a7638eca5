/*
 * Plays a random clip from the good or bad list on one AudioSource, stopping the current clip
 * first so each cue starts over.
 */
using UnityEngine;
using System.Collections.Generic;

public class audioLists : MonoBehaviour {

	public AudioSource source;
	public List<AudioClip> goodList = new List<AudioClip>();
	public List<AudioClip> badList = new List<AudioClip>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playGood () {
		// The int Range excludes its upper bound, so indices run from 0 to Count-1.
		int selected = Random.Range (0, goodList.Count);
		source.Stop ();
		source.clip = goodList[selected];
		source.Play ();
	}

	public void playBad () {
		int selected = Random.Range (0, badList.Count);
		source.Stop ();
		source.clip = badList[selected];
		source.Play ();
	}
}
