/*
 * Shows the share reward as "+" plus Refs.shareReward each time the text is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareRewardTextUpdate : MonoBehaviour {
	private Text gems;

	void Awake () {
		gems = GetComponent<Text> ();
	}

	void OnEnable () {
		gems.text = "+" + Refs.shareReward;
	}
}
