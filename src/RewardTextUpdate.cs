/*
 * Shows Refs.reward in this Text each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class RewardTextUpdate : MonoBehaviour {

	Text gems;

	void Awake(){
		gems = GetComponent<Text> ();
	}

	void OnEnable () {
		gems.text = "" + Refs.reward;
	}
}
