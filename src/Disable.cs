/*
 * Deactivates the game object that this component is on.
 */
using UnityEngine;

public class Disable : MonoBehaviour {

	public void disable(){
		gameObject.SetActive (false);
	}
}
