/*
 * Forwards the call to Refs.Instance.next so that play continues.
 */
using UnityEngine;

public class NextPlay : MonoBehaviour {

	public void nextPlay(){
		Refs.Instance.next ();
	}
}
