using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Engine state is static: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MenuTests {

	// Runs host commands and returns what they print.
	public static string Run (params string[] commands) {
		var output = new StringWriter ();
		Console.SetOut (output);
		foreach (var command in commands) {
			Host.Do (command);
		}
		return output.ToString ();
	}

	// Loads the scene, then stores the score that its scripts read when they start: the old
	// scene's last frame may store another.
	public static void Enter (string scene, int score) {
		Run ("scene " + scene);
		PlayerPrefs.SetInt ("Player Score", score);
	}

	// The text or the sprite that the active object name shows.
	public static string Shown (string name) {
		var g = GameObject.Find (name);
		return g.GetComponent<Text> ()?.text ?? g.GetComponent<Image> ().sprite.name;
	}

	[Fact]
	public void EnteringMenuResetsScore () {
		Enter ("Menu", 42);
		Run ("wait 0.05");
		Assert.Equal (0, PlayerPrefs.GetInt ("Player Score"));
	}

	[Fact]
	public void SoundMutesAndUnmutes () {
		Enter ("Menu", 0);
		PlayerPrefs.SetInt ("Audio", 0);
		Run ("wait 0.05", "tap Sound");
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (1, PlayerPrefs.GetInt ("Audio"));
		Assert.NotNull (GameObject.Find ("AudioOff"));
		Run ("tap Sound");
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (0, PlayerPrefs.GetInt ("Audio"));
		Assert.Null (GameObject.Find ("AudioOff"));
	}

	[Fact]
	public void MenuStartsMutedWhenSaved () {
		Enter ("Menu", 0);
		PlayerPrefs.SetInt ("Audio", 1);
		AudioListener.volume = 1;
		Run ("wait 0.05");
		Assert.Equal (0, AudioListener.volume);
		Assert.NotNull (GameObject.Find ("AudioOff"));
	}

	[Fact]
	public void PlayAsksForIntro () {
		Run ("scene Menu", "wait 0.05", "tap Play");
		Assert.Equal ("Intro", Host.scene);
	}
}
