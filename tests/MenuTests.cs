using System;
using System.IO;
using UnityEngine;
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

	[Fact]
	public void EnteringMenuResetsScore () {
		PlayerPrefs.SetInt ("Player Score", 42);
		Run ("scene Menu", "wait 0.05");
		Assert.Equal (0, PlayerPrefs.GetInt ("Player Score"));
	}

	[Fact]
	public void SoundMutesAndUnmutes () {
		PlayerPrefs.SetInt ("Audio", 0);
		Run ("scene Menu", "wait 0.05", "tap Sound");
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
		PlayerPrefs.SetInt ("Audio", 1);
		AudioListener.volume = 1;
		Run ("scene Menu", "wait 0.05");
		Assert.Equal (0, AudioListener.volume);
		Assert.NotNull (GameObject.Find ("AudioOff"));
	}

	[Fact]
	public void PlayAsksForIntro () {
		Run ("scene Menu", "wait 0.05", "tap Play");
		Assert.Equal ("Intro", Host.scene);
	}
}
