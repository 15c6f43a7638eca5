// The host: does Unity's part for the scripts in src/. It builds each scene in code, runs the
// frames and turns the commands read from standard input into taps, touches and collisions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Host {

	/// <summary>
	/// Set by Load before the scene's builder runs; tests read it to see which scene is current.
	/// </summary>
	public static string scene;
	/// <summary>
	/// Scripts that have had Start; HashSet.Add returns true only the first time, so Start runs
	/// once per script, and Load clears the set so a new scene's scripts start again.
	/// </summary>
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
	/// <summary>
	/// Known checks these keys, so a name missing here can be loaded neither by the scene command
	/// nor by a script's Application.LoadLevel.
	/// </summary>
	static Dictionary<string, Action> scenes = new Dictionary<string, Action> {
		["Menu"] = Menu,
		["Intro"] = Intro,
		["End"] = End,
		["Buttons"] = Buttons,
		["Timer"] = Timer,
		["Capa"] = Capa,
		["Fly"] = Fly,
	};

	/// <summary>
	/// Menu is built without a frame, so its scripts first start on the first command that runs
	/// one; input ends when ReadLine returns null.
	/// </summary>
	public static void Main () {
		Load ("Menu");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Do (line);
		}
	}

	// Runs one command; every command but look ends with one frame. A wrong command, an unknown
	// object or an unknown scene is reported in one line and changes nothing.
	public static void Do (string line) {
		// RemoveEmptyEntries drops the empty words from repeated spaces; a blank line has no
		// words, matches no case and is reported as an unknown command.
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// The when guards check the word count and number parsing, so a right command with wrong
		// arguments also falls to default.
		switch (w.Length > 0 ? w[0] : "") {
		case "look" when w.Length == 1:
			Look ();
			return;
		case "scene" when w.Length == 2:
			if (!Known (w[1])) {
				return;
			}
			// LoadLevel only records the request: the old scene's scripts run one more frame, and
			// the new scene is built at that frame's end.
			Application.LoadLevel (w[1]);
			break;
		case "wait" when w.Length == 2 && float.TryParse (w[1], out float seconds):
			// Frames are 0.05 s, so the count is rounded: wait 1 gives 20 frames, wait 0.9 gives
			// 18, and wait 0.01 or a negative time gives none.
			for (int i = (int) Math.Round (seconds / 0.05f); i > 0; i--) {
				Frame ();
			}
			return;
		case "tap" when w.Length == 2:
			// Find sees only active objects, so a hidden button is reported as missing.
			var button = GameObject.Find (w[1])?.GetComponent<Button> ();
			if (button == null) {
				Console.WriteLine ("no button " + w[1]);
				return;
			}
			// A tap on a button that isn't interactable does nothing but still runs the frame.
			if (button.interactable) {
				button.onClick.Invoke ();
			}
			break;
		case "touch" when w.Length == 3 && float.TryParse (w[1], out float x) && float.TryParse (w[2], out float y):
			// A touch with no finger down begins; a second touch while held moves, and Frame turns
			// Began into Moved after one frame.
			Input.touch.phase = Input.touchCount == 0 ? TouchPhase.Began : TouchPhase.Moved;
			Input.touch.position = new Vector2 (x, y);
			Input.touchCount = 1;
			// Mouse and Fire1 mirror the finger, so scripts reading either input get the same
			// point.
			Input.mousePosition = new Vector3 (x, y, 0);
			Input.fire1 = true;
			break;
		case "release" when w.Length == 1:
			// touchCount stays 1 for this frame so scripts see the Ended touch; Frame then sets it
			// to 0.
			Input.touch.phase = TouchPhase.Ended;
			Input.fire1 = false;
			break;
		case "hit" when w.Length == 3:
			var first = GameObject.Find (w[1])?.GetComponent<Collider2D> ();
			var other = GameObject.Find (w[2])?.GetComponent<Collider2D> ();
			if (first == null || other == null) {
				// If both are missing, the first name is the one reported.
				Console.WriteLine ("no collider " + (first == null ? w[1] : w[2]));
				return;
			}
			// Both sides are told, the first object first, each given the other's collider.
			Send (first.gameObject, "OnTriggerEnter2D", other);
			Send (other.gameObject, "OnTriggerEnter2D", first);
			break;
		default:
			Console.WriteLine ("unknown command " + line);
			return;
		}
		Frame ();
	}

	// Start once before the first Update of each active object's scripts, then Update, then the
	// level asked for.
	static void Frame () {
		Time.deltaTime = 0.05f;
		// A copy of the list, as scripts may create objects during Update, which would break
		// iterating the list itself; objects created this frame get their first Start and Update
		// next frame.
		foreach (var g in GameObject.all.ToArray ()) {
			// Checked when reached, so an object hidden earlier in this frame is skipped.
			if (g.activeSelf) {
				foreach (var script in g.GetComponents<MonoBehaviour> ()) {
					if (started.Add (script)) {
						Call (script, "Start");
					}
					Call (script, "Update");
				}
			}
		}
		// Began and Ended each last one frame; after Ended, touchCount 0 marks no finger, which
		// the touch command reads.
		if (Input.touch.phase == TouchPhase.Began) {
			Input.touch.phase = TouchPhase.Moved;
		} else if (Input.touch.phase == TouchPhase.Ended) {
			Input.touchCount = 0;
		}
		var level = Application.levelToLoad;
		// Cleared before loading so each request is used once; if several scripts ask in one
		// frame, the last request wins, and an unknown name is reported while the current scene
		// stays.
		Application.levelToLoad = null;
		if (level != null && Known (level)) {
			Load (level);
		}
	}

	static bool Known (string level) {
		if (!scenes.ContainsKey (level)) {
			Console.WriteLine ("unknown scene " + level);
		}
		return scenes.ContainsKey (level);
	}

	static void Load (string name) {
		// The old objects go first, so Find can't reach them and the new scene's scripts get Start
		// again.
		GameObject.all.Clear ();
		started.Clear ();
		scene = name;
		scenes[name] ();
		Console.WriteLine ("scene " + name);
	}

	static void Look () {
		Console.WriteLine ("in " + scene);
		foreach (var g in GameObject.all) {
			var text = g.GetComponent<Text> ();
			var image = g.GetComponent<Image> ();
			if (g.activeSelf && (text != null || image != null)) {
				// Text wins when an object has both; an image shows its sprite's name, and the
				// position is the world one.
				Console.WriteLine (g.name + " " + g.transform.position + " " + (text != null ? text.text : image.sprite?.name));
			}
		}
	}

	// Calls a script's message by name, as the engine does, where the script has it.
	static void Call (MonoBehaviour script, string message, params object[] args) {
		// A script without the message is skipped; the method must take exactly the given
		// arguments, none for Start and Update, one Collider2D for OnTriggerEnter2D.
		script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (script, args);
	}

	static void Send (GameObject g, string message, params object[] args) {
		// Each script on the object gets the message, in the order they were added.
		foreach (var script in g.GetComponents<MonoBehaviour> ()) {
			Call (script, message, args);
		}
	}

	static T Add<T> (string name) where T : Component, new () {
		return new GameObject (name).AddComponent<T> ();
	}

	static Image AddImage (string name, Sprite sprite = null) {
		var image = Add<Image> (name);
		// The default sprite takes the object's name, so Look and the tests see that name.
		image.sprite = sprite ?? new Sprite { name = name };
		return image;
	}

	static Button AddButton (string name, UnityAction click) {
		// The Button shares an object with an Image, which its image property finds.
		var button = AddImage (name).gameObject.AddComponent<Button> ();
		button.onClick.AddListener (click);
		return button;
	}

	static Text AddText (string name, string text) {
		var label = Add<Text> (name);
		label.text = text;
		return label;
	}

	static AudioSource AddAudio (string name) {
		var source = Add<AudioSource> (name);
		// The clip takes the object's name, so Play prints "play" and that name.
		source.clip = new AudioClip { name = name };
		return source;
	}

	static List<Sprite> Sprites (params string[] names) {
		return names.Select (name => new Sprite { name = name }).ToList ();
	}

	static List<Sprite> Numbered (string name, int count) {
		// Numbered ("Scenery", 6) gives Scenery0 to Scenery5.
		return Sprites (Enumerable.Range (0, count).Select (i => name + i).ToArray ());
	}

	// The plain face, the happy one and the hurt one.
	static List<Sprite> Faces (string name) {
		return Sprites (name, name + "Happy", name + "Hurt");
	}

	static GameObject AddSounds () {
		var sounds = Add<audioLists> ("Sounds");
		sounds.source = sounds.gameObject.AddComponent<AudioSource> ();
		// Gives Good0, Good1, Bad0 and Bad1; tests match only the "play Good" or "play Bad"
		// prefix.
		for (int i = 0; i < 2; i++) {
			sounds.goodList.Add (new AudioClip { name = "Good" + i });
			sounds.badList.Add (new AudioClip { name = "Bad" + i });
		}
		return sounds.gameObject;
	}

	// An object that touches others: an Image, a Collider2D and a tag.
	static GameObject AddBody (string name, string tag, Sprite sprite = null) {
		var body = AddImage (name, sprite).gameObject;
		body.tag = tag;
		body.AddComponent<Collider2D> ();
		return body;
	}

	static GameObject AddItem (string tag) {
		var item = AddBody (tag, tag);
		item.AddComponent<Rigidbody2D> ();
		// A hidden model: Find and Frame skip it, and tests look for its copies, which Instantiate
		// names with "(Clone)".
		item.SetActive (false);
		return item;
	}

	// A TriggerEvents2D for one tag: onEnter calls action, then hides the object that touched.
	static void OnEnter (GameObject g, string tag, UnityAction action) {
		var trigger = g.AddComponent<TriggerEvents2D> ();
		trigger.tags.Add (tag);
		trigger.onEnter = new UnityEvent ();
		trigger.onEnter.AddListener (action);
		// This listener is added after action, so the action runs first.
		trigger.onEnter.AddListener (() => TriggerEvents2D.current.SetActive (false));
	}

	static Camera AddCamera () {
		var camera = Add<Camera> ("Camera");
		// The screen centre maps to this camera's x and y: screen (350, 150) becomes world (150,
		// 0).
		camera.transform.position = new Vector3 (0, 0, -10);
		return camera;
	}

	static void Menu () {
		Add<GameStart> ("Game");
		var audio = Add<setAudio> ("Audio");
		audio.audioOff = AddImage ("AudioOff").gameObject;
		// Starts hidden; the mute state decides whether it shows.
		audio.audioOff.SetActive (false);
		AddButton ("Sound", audio.changeState);
		var level = Add<ChangeLevel> ("Level");
		// Play only asks for Intro; it loads at the end of that frame.
		AddButton ("Play", () => level.changeScene ("Intro"));
	}

	static void Intro () {
		var strip = Add<changeVignettes> ("Strip");
		strip.scene = "Buttons";
		for (int i = 0; i < 3; i++) {
			var panel = AddButton ("Panel" + i, strip.nextVignette);
			// Panels start locked and only the first shows; tests expect each to accept a tap
			// after a second.
			panel.interactable = false;
			panel.gameObject.SetActive (i == 0);
			strip.vignetteList.Add (panel.gameObject);
			strip.audioList.Add (AddAudio ("Narration" + i).gameObject);
		}
	}

	static void End () {
		var ending = Add<endVignettes> ("Ending");
		var first = AddButton ("Panel0", ending.nextVignette);
		first.interactable = false;
		ending.vignetteList.Add (first.gameObject);
		ending.vignetteList.Add (AddImage ("Panel1").gameObject);
		// The second panel is a plain image and starts hidden.
		ending.vignetteList[1].SetActive (false);
		ending.audioList.Add (AddAudio ("Narration0").gameObject);
		ending.audioList.Add (AddAudio ("Narration1").gameObject);
		ending.altSprite = new Sprite { name = "Panel0Alt" };
		ending.endMusic = AddAudio ("EndMusic");
		ending.resultats = AddText ("Result", "$$$$ milions");
		AddButton ("Facebook", Add<Fbshare> ("Share").FacebookShare);
		AddButton ("Twitter", Add<openTwitter> ("Tweet").ShareToTwitter);
		var level = Add<ChangeLevel> ("Level");
		AddButton ("Menu", () => level.changeScene ("Menu"));
	}

	static void Buttons () {
		var grid = Add<ButtonsController> ("Grid");
		grid.changeScene = "Capa";
		grid.imageList = Sprites ("Empty", "Face1", "Face2", "Face3", "Target", "Double");
		for (int i = 0; i < 16; i++) {
			// A copy per pass: the lambdas would otherwise share i and all see 16 when clicked.
			int slot = i;
			var button = AddButton ("Button" + i, () => grid.changeButton (slot));
			// Every slot starts on imageList[0], "Empty".
			button.image.sprite = grid.imageList[0];
			grid.buttonList.Add (button.gameObject);
			grid.guantsList.Add (AddImage ("Glove" + i).gameObject);
			grid.guantsList[i].SetActive (false);
		}
		grid.puppetList = Faces ("Puppet");
		grid.puppet = AddImage ("Puppet", grid.puppetList[0]).gameObject;
		grid.textScore = AddText ("Score", "");
		grid.audio = AddAudio ("Tap");
		grid.audios = AddSounds ();
	}

	static void Timer () {
		var round = Add<GameTimer> ("Round");
		round.changeScene = "End";
		round.text = AddText ("Timer", "");
		round.textScore = AddText ("Score", "");
	}

	static void Capa () {
		var round = Add<GameTimerCapa> ("Round");
		round.changeScene = "Fly";
		round.text = AddText ("Timer", "");
		round.textScore = AddText ("Score", "");
		// The same three faces in the same order as in Fly: plain, happy, hurt.
		round.imageList = Faces ("Character");
		round.supercat = AddBody ("Character", "Player", round.imageList[0]);
		round.supercat.transform.position = new Vector3 (0, -100, 0);
		round.sceneryList = Numbered ("Scenery", 6);
		round.sceneBG = AddImage ("Background", round.sceneryList[0]).gameObject;
		round.sigles = AddItem ("Item");
		round.siglesB = AddItem ("ItemB");
		round.siglesList = Numbered ("Sigla", 9);
		round.audios = AddSounds ();
		// Ground has only a collider, so Look never lists it.
		var ground = Add<Collider2D> ("Ground").gameObject;
		// An Item scores 1 and an ItemB -2 on the character; the same values go to the ground
		// handler, and the touching item is hidden afterwards.
		OnEnter (round.supercat, "Item", () => round.addScore (1));
		OnEnter (round.supercat, "ItemB", () => round.addScore (-2));
		OnEnter (ground, "Item", () => round.addScoreGround (1));
		OnEnter (ground, "ItemB", () => round.addScoreGround (-2));
		AddCamera ();
	}

	static void Fly () {
		var round = Add<GameTimerFly> ("Round");
		round.changeScene = "End";
		round.text = AddText ("Timer", "");
		round.textScore = AddText ("Score", "");
		round.panel = AddImage ("Panel").gameObject;
		float x = 0;
		foreach (var tag in new[] { "Vote", "Wall", "Vote", "Wall" }) {
			var obstacle = AddBody (tag, tag).transform;
			obstacle.SetParent (round.panel.transform);
			// x += 100 places the obstacles at 100, 200, 300 and 400 inside the panel, votes above
			// at y 50 and walls below at -50, so they move with the panel.
			obstacle.localPosition = new Vector3 (x += 100, tag == "Vote" ? 50 : -50, 0);
		}
		round.imageList = Faces ("Character");
		round.supercat = AddBody ("Character", "Player", round.imageList[0]);
		// The character starts at x -150, left of the first obstacle at 100.
		round.supercat.transform.position = new Vector3 (-150, 0, 0);
		OnEnter (round.supercat, "Vote", () => round.addScore (1));
		// A wall adds 0; the tests expect it to hurt the face and pause the scroll.
		OnEnter (round.supercat, "Wall", () => round.addScore (0));
		round.audios = AddSounds ();
		AddCamera ().gameObject.AddComponent<RayCaster> ();
	}
}
