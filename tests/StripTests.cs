/*
 * Steps through the Intro and End strips: panels accept a tap only after a second, each tap shows
 * the next panel and stops the last narration, and the last Intro panel leads to Buttons. The
 * stored score picks the End panel, narration and result, and the share and menu buttons print
 * URLs or change the scene.
 */
using UnityEngine;
using Xunit;
using static MenuTests;

public class StripTests {

	static AudioSource Audio (string name) {
		return GameObject.Find (name).GetComponent<AudioSource> ();
	}

	[Fact]
	public void IntroPanelsUnlockAfterASecondThenLeadToButtons () {
		// The tap comes before a second has passed, so the narration plays but Panel0 stays.
		Assert.Contains ("play Narration0", Run ("scene Intro", "tap Panel0"));
		Assert.NotNull (GameObject.Find ("Panel0"));
		Assert.Contains ("play Narration1", Run ("wait 1", "tap Panel0"));
		Assert.Null (GameObject.Find ("Panel0"));
		Assert.NotNull (GameObject.Find ("Panel1"));
		Assert.False (Audio ("Narration0").isPlaying);
		Run ("wait 1", "tap Panel1", "wait 1", "tap Panel2");
		Assert.Equal ("Buttons", Host.scene);
	}

	[Fact]
	public void IntroWithoutSceneStaysOnLastPanel () {
		Run ("scene Intro", "wait 0.05");
		// With an empty scene name the last tap is expected to load nothing.
		GameObject.Find ("Strip").GetComponent<changeVignettes> ().scene = "";
		Run ("wait 1", "tap Panel0", "wait 1", "tap Panel1", "wait 1", "tap Panel2");
		Assert.Equal ("Intro", Host.scene);
		Assert.NotNull (GameObject.Find ("Panel2"));
	}

	[Fact]
	public void LowScoreEndingShowsAltPanelAndFirstNarration () {
		// A stored 50 is expected to show "2.5 milions" and the alternate first panel; 150 gives
		// "3.5 milions" and the plain one.
		Enter ("End", 50);
		Assert.Contains ("play Narration0", Run ("wait 0.05"));
		Assert.Equal ("Panel0Alt", Shown ("Panel0"));
		Assert.Equal ("2.5 milions", Shown ("Result"));
		Assert.Contains ("play EndMusic", Run ("wait 1", "tap Panel0"));
		Assert.Null (GameObject.Find ("Panel0"));
		Assert.NotNull (GameObject.Find ("Panel1"));
		Assert.False (Audio ("Narration0").isPlaying);
	}

	[Fact]
	public void HighScoreEndingPlaysSecondNarration () {
		Enter ("End", 150);
		Assert.Contains ("play Narration1", Run ("wait 0.05"));
		Assert.Equal ("Panel0", Shown ("Panel0"));
		Assert.Equal ("3.5 milions", Shown ("Result"));
		Run ("wait 1", "tap Panel0");
		Assert.False (Audio ("Narration1").isPlaying);
	}

	[Fact]
	public void ShareButtonsOpenUrlsWithTheScore () {
		Enter ("End", 50);
		// OpenURL prints "open" and the URL, so both share links appear in the output.
		var output = Run ("wait 0.05", "tap Facebook", "tap Twitter");
		Assert.Contains ("open https://www.facebook.com/dialog/feed?app_id=", output);
		Assert.Contains ("&caption=He%20aconseguit%202.5%20milions%20de%20vots", output);
		Assert.Contains ("open http://twitter.com/intent/tweet?text=He+aconseguit+2.5+milions", output);
		Assert.Contains ("millorar-ho%3F+https%3A%2F%2F", output);
		Assert.Contains ("+%23independencia&lang=en", output);
	}

	[Fact]
	public void EndMenuButtonGoesBackToMenu () {
		// Menu asks for a level change, which takes effect at the end of that tap's frame.
		Run ("scene End", "wait 0.05", "tap Menu");
		Assert.Equal ("Menu", Host.scene);
	}
}
