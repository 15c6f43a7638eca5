using UnityEngine;

/// <summary>
/// A touch sets moving on Began and clears it on Ended or Canceled. The mouse path updates only
/// pos.
/// </summary>
public class RayCaster : MonoBehaviour {

	private bool moving;
	private Vector3 pos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchSupported) {
			if (Input.touchCount == 1) {
				if (Input.GetTouch(0).phase == TouchPhase.Began) {
					pos = Input.GetTouch (0).position;
					moving = true;
				} else if (Input.GetTouch(0).phase == TouchPhase.Canceled || Input.GetTouch(0).phase == TouchPhase.Ended) {
					moving = false;
				}
			}
		} else { // test in editor
			if (Input.GetButton ("Fire1")) {
				pos = Input.mousePosition;
			}
		}
	}
}
