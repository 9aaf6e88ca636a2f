/*
 * Shows and toggles the mute setting stored in PlayerPrefs under "mute". Start caches the Image
 * and picks its sprite. toggleMute flips the stored value, logs a Flurry event for the branch
 * taken, saves, and refreshes the sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class Btn_mute : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public Sprite muteOn;
	public Sprite muteOff;

	private Image mute;

	void Start () {
		mute = GetComponent<Image>();
		updateMute();
	}

	private void updateMute () {
		// A missing key reads as 0, so a fresh install shows muteOff; any value of 1 or more shows
		// muteOn.
		if (PlayerPrefs.GetInt("mute") <= 0) {
			mute.sprite = muteOff;
		}
		else {
			mute.sprite = muteOn;
		}
	}

	public void toggleMute () {
		Sounds.Instance.playSound(5);
		
		//flurry event
		Dictionary<string,string> flurryParams = new Dictionary<string, string>();
		if (PlayerPrefs.GetInt("mute") <= 0) {
			PlayerPrefs.SetInt("mute", 1);
			flurryParams.Add("Button", "Mute OFF");
		}
		else {
			PlayerPrefs.SetInt("mute", 0);
			flurryParams.Add("Button", "Mute ON");
		}
		Prime31.FlurryAnalytics.logEvent("Button pressed", flurryParams);
		// Save writes the flipped value to disk right away instead of waiting for the app to quit
		// normally.
		PlayerPrefs.Save();
		
		updateMute();
	}

	public void OnPointerDown (PointerEventData eventData) {
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		}
	}
	
	public void OnPointerUp (PointerEventData eventData) {	
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
}
