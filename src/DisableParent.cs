/*
 * Deactivates the parent object; this throws if there is no parent.
 */
using UnityEngine;

public class DisableParent : MonoBehaviour {

	public void disableParent(){
		transform.parent.gameObject.SetActive (false);
	}
}
