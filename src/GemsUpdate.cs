/*
 * Shows the saved "gems" total in the gems counter when it is enabled and whenever the total
 * changes; the animated form also plays the counter's gems animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemsUpdate : MonoBehaviour {
	public static GemsUpdate Instance {get; private set;}

	void Awake () {
		Instance = this;
	}

	void OnEnable () {
		updateGems ();
	}

	public void updateGems(){
		GetComponentInChildren<Text> ().text = "" + PlayerPrefs.GetInt ("gems");
	}

	public void updateGemsWitAnimation(){
		updateGems ();
		GetComponent<Animator> ().Play ("ui_gems_add", -1, 0f);
	}
}
