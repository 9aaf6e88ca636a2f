/*
 * Starts a round from the main menu. It resets the score, sets Refs.playNext to "play", and
 * disables the menu and end buttons while their disappear animations play. It also refreshes the
 * cube's look and advances the gift counter before logging a Flurry event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Btn_play : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public void btn_play () {
		Refs.firstTime = false;
		Sounds.Instance.playSound(5);
		Refs.playNext = "play";

		Refs.score = 0;
		Refs.Instance.disableButtons(Refs.Instance.UIButtons);
		
		//ui_end disable
		Refs.Instance.disableButtons(Refs.Instance.UIEnd);
			
		//animators
		Refs.Instance.UIButtons.GetComponent<Animator>().Play("ui_buttons_disappear");
		Refs.Instance.UILogo.GetComponent<Animator>().Play("ui_logo_disappear");
		// The end panel's Animator is enabled before Play, because a disabled Animator does not
		// advance the requested state.
		Refs.Instance.UIEnd.GetComponent<Animator>().enabled = true;
		Refs.Instance.UIEnd.GetComponent<Animator>().Play("ui_end_disappear");

		//cube appearance
		CubeControl.Instance.updateAppearance();
		
		//flurry event
		Dictionary<string,string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("Button", "Play (main menu)");
		ShareTexture.gems = false;

		// While "sG" is 0 or unset, each round started here adds one to "gStep" and lets
		// Refs.checkGift react to the new count.
		if (PlayerPrefs.GetInt("sG") <= 0) {
			PlayerPrefs.SetInt("gStep", PlayerPrefs.GetInt("gStep")+1);
			PlayerPrefs.Save();
			Refs.Instance.checkGift();
		}
	
		Prime31.FlurryAnalytics.logEvent("Button pressed", flurryParams);
	}

	public void OnPointerDown (PointerEventData eventData) {
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		}
	}
	
	public void OnPointerUp (PointerEventData eventData) {	
		if (GetComponent<UnityEngine.UI.Button>().interactable) {	
			transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		}
	}
}
