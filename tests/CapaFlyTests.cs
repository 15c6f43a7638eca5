/*
 * Drives the Capa and Fly scenes through host commands and checks what the scripts do with the
 * results: the character moves toward touch or mouse, items fall and speed up, the panel scrolls
 * at speeds set by touch bands, and hits change the face, the score and the stored "Player Score".
 * Each test reads positions and shown sprites through the scene's active objects after a run of
 * 0.05 s frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static MenuTests;

public class CapaFlyTests {

	static Vector3 Position (string name) {
		return GameObject.Find (name).transform.position;
	}

	/// <summary>
	/// Unlike GameObject.Find, which returns only the first active match, this counts every active
	/// copy, as spawned items share the name "Item(Clone)".
	/// </summary>
	static GameObject[] Active (string name) {
		return GameObject.all.Where (g => g.activeSelf && g.name == name).ToArray ();
	}

	[Fact]
	public void CapaCharacterFollowsTouchAndMouseAlongX () {
		// With the camera at x 0 and a 400 wide screen, screen x 350 is world x 150; the test
		// expects the character between 90 and 150 after 1 s, so it moves toward the point rather
		// than jumping, and its y stays at the -100 it was built with.
		Run ("scene Capa", "wait 0.05", "touch 350 150", "wait 1");
		Assert.InRange (Position ("Character").x, 90, 150);
		Assert.Equal (-100, Position ("Character").y);
		Run ("release");
		float x = Position ("Character").x;
		Run ("wait 1");
		Assert.Equal (x, Position ("Character").x);
		// The touch command also sets the mouse position and Fire1, so turning touchSupported off
		// makes the scripts follow the mouse path instead.
		Input.touchSupported = false;
		Run ("touch 50 150", "wait 1");
		Assert.True (Position ("Character").x < x);
		Run ("release");
		x = Position ("Character").x;
		Run ("wait 1");
		// Input is static and shared by all tests, so the flag goes back before the assertion can
		// fail and leave it off.
		Input.touchSupported = true;
		Assert.Equal (x, Position ("Character").x);
	}

	[Fact]
	public void CapaItemsFallFromTheTopAndSpeedUpWithTheScenery () {
		Run ("scene Capa", "wait 5");
		var items = Active ("Item(Clone)");
		Assert.Equal (3, items.Length);
		Assert.All (items, item => Assert.Equal (100, item.transform.position.y));
		Assert.All (items, item => Assert.InRange (item.transform.position.x, -143.3f, 138.73f));
		Assert.All (items, item => Assert.Matches ("Sigla[0-3]", item.GetComponent<UnityEngine.UI.Image> ().sprite.name));
		Assert.Matches ("Sigla[5-8]", Shown ("ItemB(Clone)"));
		Assert.Equal (1, GameObject.Find ("ItemB(Clone)").GetComponent<Rigidbody2D> ().gravityScale);
		Run ("wait 6.5");
		Assert.Equal ("Scenery1", Shown ("Background"));
		// GameObject.all keeps creation order, so Last is the newest spawn; after 11.5 s the
		// scenery has moved on and spawns are expected to fall four times faster.
		Assert.Equal (4, GameObject.all.Last ().GetComponent<Rigidbody2D> ().gravityScale);
	}

	[Fact]
	public void CapaItemsChangeFaceOnTheCharacterAndScoreOnTheGround () {
		Enter ("Capa", 0);
		Run ("wait 12");
		int items = Active ("Item(Clone)").Length;
		// Run returns everything the commands printed, so the played clip's name can be checked.
		Assert.Contains ("play Bad", Run ("hit Item(Clone) Character"));
		Assert.Equal ("CharacterHurt", Shown ("Character"));
		Assert.Equal (items - 1, Active ("Item(Clone)").Length);
		Assert.Contains ("play Good", Run ("hit ItemB(Clone) Character"));
		Assert.Equal ("CharacterHappy", Shown ("Character"));
		Assert.Equal ("2 milions", Shown ("Score"));
		Run ("hit Item(Clone) Ground");
		Assert.Equal ("2.01 milions", Shown ("Score"));
		Assert.Contains ("play Bad", Run ("hit ItemB(Clone) Ground"));
		Assert.Equal ("1.96 milions", Shown ("Score"));
		Assert.Equal ("CharacterHurt", Shown ("Character"));
		Run ("wait 47");
		Assert.Equal ("Fly", Host.scene);
		Assert.Equal (-4, PlayerPrefs.GetInt ("Player Score"));
	}

	[Fact]
	public void TriggersForwardOnlyTheirTagsOrAllWithoutTags () {
		Enter ("Capa", 0);
		Run ("wait 0.05");
		int entered = 0;
		// This trigger has no tags; the test expects it to fire for the Player, while the Item and
		// ItemB triggers on Ground ignore it and the character stays visible.
		var any = GameObject.Find ("Ground").AddComponent<TriggerEvents2D> ();
		any.onEnter = new UnityEvent ();
		any.onEnter.AddListener (() => entered++);
		Run ("hit Character Ground");
		Assert.NotNull (GameObject.Find ("Character"));
		Assert.Equal ("Character", Shown ("Character"));
		Assert.Equal ("2 milions", Shown ("Score"));
		Assert.Equal (1, entered);
		Assert.Equal ("Character", TriggerEvents2D.current.name);
	}

	[Fact]
	public void FlyScrollsAtTheTouchBandsSpeedAndFollowsAlongY () {
		Run ("scene Fly", "wait 1");
		Assert.Equal (-30, Position ("Panel").x, 0.1f);
		// Each pair is a screen x and the panel travel expected over one second: 200 gives 90, 350
		// gives 150 and 50 gives 30.
		foreach (var (screenX, speed) in new[] { (200, 90), (350, 150), (50, 30) }) {
			Run ("touch " + screenX + " 250");
			float x = Position ("Panel").x;
			Run ("wait 1");
			Assert.Equal (x - speed, Position ("Panel").x, 0.1f);
		}
		Assert.InRange (Position ("Character").y, 90, 100);
		Assert.Equal (-150, Position ("Character").x);
	}

	[Fact]
	public void FlyVoteScoresAndWallPausesTheScroll () {
		Enter ("Fly", 0);
		Run ("wait 0.05");
		var vote = GameObject.Find ("Vote");
		Assert.Contains ("play Good", Run ("hit Vote Character"));
		Assert.False (vote.activeSelf);
		Assert.Equal ("2.01 milions", Shown ("Score"));
		Assert.Equal ("CharacterHappy", Shown ("Character"));
		Assert.Contains ("play Bad", Run ("hit Wall Character"));
		Assert.Equal ("CharacterHurt", Shown ("Character"));
		float x = Position ("Panel").x;
		// The wall pause must last at least 0.4 s and end within 0.6 s, after which the face
		// returns and the scroll resumes.
		Run ("wait 0.4");
		Assert.Equal (x, Position ("Panel").x);
		Run ("wait 0.2");
		Assert.Equal ("Character", Shown ("Character"));
		Assert.True (Position ("Panel").x < x);
		Assert.Equal ("2.01 milions", Shown ("Score"));
		Run ("wait 45");
		Assert.Equal ("End", Host.scene);
		Assert.Equal (1, PlayerPrefs.GetInt ("Player Score"));
	}
}
