/*
 * Shows the two highlights beside the cube: child 0 is the left one and child 1 the right one. Each
 * shows while it is turned on and the static disappear flag is not set.
 */
using UnityEngine;

public class HighLightsControl : MonoBehaviour {
	public static HighLightsControl Instance {get; private set;}
	public static bool disappear;
	private bool left;
	private bool right;

	void Awake () {
		Instance = this;
	}

	public void turnLeftOn(){
		left = true;
	}

	public void turnLeftOff(){
		left = false;
	}

	public void turnRightOn(){
		right = true;
	}

	public void turnRightOff(){
		right = false;
	}

	void Update () {
		transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = left && !disappear;
		transform.GetChild (1).GetComponent<MeshRenderer> ().enabled = right && !disappear;
	}
}
