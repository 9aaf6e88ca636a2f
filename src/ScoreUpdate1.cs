/*
 * Shows the current Refs.score in this Text each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreUpdate1 : MonoBehaviour {

	Text scoreText;
	void Awake(){
		scoreText = GetComponent<Text> ();
	}

	void OnEnable () {
		scoreText.text = "" + Refs.score;
	}
}
