/*
 * Checks the Buttons round and the Timer scene: taps on targets, faces and double targets change
 * the score and the puppet's face, and a round ends by saving its score and moving to the next
 * scene. As the first spawn is random, Spawned reloads the round until the sprite wanted shows up,
 * then the test drives that button.
 */
using UnityEngine;
using Xunit;
using static MenuTests;

public class RoundTests {

	// Random decides the first slot and its kind: the round is entered again until its first
	// spawn, 0.81 s in, has the sprite asked for.
	static string Spawned (string sprite, int score) {
		// Gives up after 100 tries and returns null, which makes the caller's tap fail as an
		// unknown command.
		for (int tries = 0; tries < 100; tries++) {
			Enter ("Buttons", score);
			// 0.9 s is 18 frames, past the first spawn.
			Run ("wait 0.9");
			for (int i = 0; i < 16; i++) {
				// StartsWith lets "Face" match Face1, Face2 or Face3.
				if (Shown ("Button" + i).StartsWith (sprite)) {
					return "Button" + i;
				}
			}
		}
		return null;
	}

	[Fact]
	public void TappingATargetScoresAndShowsTheGlove () {
		var target = Spawned ("Target", 0);
		Assert.Equal ("2 milions", Shown ("Score"));
		Run ("tap " + target);
		Assert.Equal ("2.01 milions", Shown ("Score"));
		Assert.Equal ("PuppetHappy", Shown ("Puppet"));
		Assert.Equal ("Empty", Shown (target));
		// Substring (6) drops "Button", so Button12 gives Glove12.
		Assert.NotNull (GameObject.Find ("Glove" + target.Substring (6)));
		Run ("tap " + target);
		Assert.Equal ("2.01 milions", Shown ("Score"));
		Run ("wait 0.25");
		Assert.Null (GameObject.Find ("Glove" + target.Substring (6)));
		Run ("wait 0.2");
		Assert.Equal ("Puppet", Shown ("Puppet"));
	}

	[Fact]
	public void TappingAFaceCostsAPoint () {
		var face = Spawned ("Face", 0);
		Assert.Contains ("play Bad", Run ("tap " + face));
		Assert.Equal ("1.99 milions", Shown ("Score"));
		Assert.Equal ("PuppetHurt", Shown ("Puppet"));
	}

	[Fact]
	public void ADoubleTargetTakesTwoTapsAndGainsASecond () {
		var target = Spawned ("Double", 0);
		Assert.Contains ("play Good", Run ("tap " + target));
		Assert.Equal ("Target", Shown (target));
		Assert.Equal ("2 milions", Shown ("Score"));
		Run ("wait 2");
		Assert.Equal ("Buttons", Host.scene);
		Run ("tap " + target);
		Assert.Equal ("2.01 milions", Shown ("Score"));
	}

	[Fact]
	public void AnUntappedTargetEndsTheRoundAndSavesTheScore () {
		Run ("tap " + Spawned ("Target", 7));
		Run ("wait 20");
		Assert.Equal ("Capa", Host.scene);
		// The stored 7 plus the one tapped target gives 8.
		Assert.Equal (8, PlayerPrefs.GetInt ("Player Score"));
	}

	[Fact]
	public void TimerCountsDownThenSavesTheScoreAndEnds () {
		Enter ("Timer", 5);
		Run ("wait 2.9");
		Assert.Equal ("57", Shown ("Timer"));
		Assert.Equal ("5", Shown ("Score"));
		// The stored score is changed mid-round; the test expects the round to overwrite it with
		// its own score on ending.
		PlayerPrefs.SetInt ("Player Score", 9);
		// 2.9 + 56 is 58.9 s, still inside the round; the next 0.2 s pass the end.
		Run ("wait 56");
		Assert.Equal ("Timer", Host.scene);
		Assert.Equal (9, PlayerPrefs.GetInt ("Player Score"));
		Run ("wait 0.2");
		Assert.Equal ("End", Host.scene);
		Assert.Equal (5, PlayerPrefs.GetInt ("Player Score"));
	}
}
