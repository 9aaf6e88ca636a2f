/*
 * Shows the stored best score in this Text each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class BestScoreUpdate : MonoBehaviour {

	Text bestScore;

	void Awake(){
		bestScore = GetComponent<Text> ();
	}

	void OnEnable () {
		bestScore.text = "" + PlayerPrefs.GetInt ("best");
	}
}
