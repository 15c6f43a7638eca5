// Stand-in for the Unity engine: not Unity, only the members that the scripts in src/ call and the
// few that the host (host/) needs to drive them. There is no physics, renderer, speaker or browser:
// the host says when two objects touch, sound and URLs are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using UnityEngine.Events;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		public static implicit operator bool (Object o) {
			return o != null;
		}

		// Copies a GameObject with copies of its components, named as the original plus "(Clone)".
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject) original;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.SetActive (source.activeSelf);
			foreach (var c in source.GetComponents<Component> ()) {
				if (!(c is Transform)) {
					copy.Attach ((Component) c.MemberwiseClone ());
				}
			}
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		// The current scene's objects: every object created joins it, the host clears it on a load.
		public static List<GameObject> all = new List<GameObject> ();
		List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public static GameObject Find (string name) {
			return all.Find (g => g.activeSelf && g.name == name);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		internal T Attach<T> (T component) where T : Component {
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component, new () {
			return Attach (new T ());
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent (Transform parent) {
			var world = position;
			this.parent = parent;
			position = world;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs (f);
		}

		public static float Min (float a, float b) {
			return Math.Min (a, b);
		}

		public static float Clamp (float value, float min, float max) {
			return Math.Clamp (value, min, max);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		// max is excluded.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width = 400;
		public static int height = 300;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// Set by the host: the one finger (touch) and the mouse held on "Fire1" (fire1).
	public static class Input {
		public static bool touchSupported = true;
		public static int touchCount;
		public static Touch touch;
		public static bool fire1;
		public static Vector3 mousePosition;

		public static Touch GetTouch (int index) {
			return touch;
		}

		public static bool GetButton (string buttonName) {
			return buttonName == "Fire1" && fire1;
		}
	}

	// Orthographic, one world unit a pixel, the screen's centre at the camera's x and y.
	public class Camera : Component {
		public static Camera main;

		public Camera () {
			main = this;
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return transform.position + new Vector3 (position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
		}
	}

	// In memory: 0 for a missing key.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return ints.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Application {
		// The level asked for: the host loads it at the end of the frame.
		public static string levelToLoad;

		public static void LoadLevel (string name) {
			levelToLoad = name;
		}

		// There is no browser: the URL is printed.
		public static void OpenURL (string url) {
			Console.WriteLine ("open " + url);
		}
	}

	// There is no speaker: Play prints the clip's name.
	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			Console.WriteLine ("play " + clip.name);
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1;
	}

	public class Collider2D : Component {
		public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D> ();
	}

	public class WWW {
		public static string EscapeURL (string s) {
			return WebUtility.UrlEncode (s);
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Component {
		public Sprite sprite;
	}

	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent ();
		public Image image => GetComponent<Image> ();
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			calls.Add (call);
		}

		public void Invoke () {
			foreach (var call in calls) {
				call ();
			}
		}
	}
}
