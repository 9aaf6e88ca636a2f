/*
 * Pauses the game. A tap shows a Heyzap interstitial and logs a Flurry event. It then pauses every
 * AudioSource on Sounds, freezes scaled time, and swaps the pause button for the pause panel and
 * background.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Btn_pause : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public void pause () {
		
		//ad
		Heyzap.HZInterstitialAd.Show ();
		
		//flurry event
		Dictionary<string,string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("Button", "Pause");
		Prime31.FlurryAnalytics.logEvent("Button pressed", flurryParams);
		
		foreach (AudioSource src in Sounds.Instance.GetComponents<AudioSource>())
			src.Pause ();

		//pause
		Sounds.Instance.GetComponents<AudioSource>()[14].UnPause ();
		Sounds.Instance.playSound(14);
		Refs.paused = true;
		Time.timeScale = 0f;
		Refs.Instance.UIBackground.SetActive(true);
		Refs.Instance.UIPause.SetActive(true);
		Refs.Instance.UIPauseButton.SetActive(false);
	}

	public void OnPointerDown (PointerEventData eventData) {
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		}
	}
	
	public void OnPointerUp (PointerEventData eventData) {	
		if (GetComponent<UnityEngine.UI.Button>().interactable) {	
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
}
