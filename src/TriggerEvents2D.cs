/*
 * Forwards 2D trigger enter, stay and exit callbacks to inspector-set UnityEvents, filtered by an
 * optional tag list. Just before each invoke it stores the other object in the static current, so
 * listeners can read it.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class TriggerEvents2D : MonoBehaviour
{
	public static GameObject current;
	public UnityEvent onEnter;
	public UnityEvent onStay;
	public UnityEvent onExit;
	public List<string> tags = new List<string>();

	void SetCurrent (Collider2D other)
	{
		// The rigidbody's object is preferred when there is one, otherwise the collider's own
		// object is used.
		if (other.attachedRigidbody) {
			current = other.attachedRigidbody.gameObject;
		} else {
			current = other.gameObject;
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		// An empty tag list lets every collider through.
		if (tags.Count > 0) {
			if (tags.Contains (other.tag)) {
				SetCurrent (other);
				onEnter.Invoke ();
			}
		} else {
			SetCurrent (other);
			onEnter.Invoke ();
		}
		
	}
	void OnTriggerStay2D (Collider2D other)
	{
		if (tags.Count > 0) {
			if (tags.Contains (other.tag)) {
				SetCurrent (other);
				onStay.Invoke ();
			}
		} else {
			SetCurrent (other);
			onStay.Invoke ();
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (tags.Count > 0) {
			if (tags.Contains (other.tag)) {
				SetCurrent (other);
				onExit.Invoke ();
			}
		} else {
			SetCurrent (other);
			onExit.Invoke ();
		}
	}
}
