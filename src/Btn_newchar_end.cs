/*
 * Unlocks a random character from the end screen. A tap disables the end and menu buttons, stops
 * the end animation, plays the activation animation, deducts Refs.toUnlock gems, and stores the
 * chosen character as owned and selected. The pointer handlers hold the end animation while the
 * button is pressed and resume its idle state on release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Btn_newchar_end : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public void newChar () {
		//flurry event
		Dictionary<string,string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("Button", "Unclock character (end)");
		Prime31.FlurryAnalytics.logEvent("Button pressed", flurryParams);
		
		//disable previous buttons
		Refs.Instance.disableButtons(Refs.Instance.UIEnd);
		Refs.Instance.disableButtons(Refs.Instance.UIButtons);
		
		//disable end animator
		Refs.Instance.UIEnd.GetComponent<Animator>().Play("ui_end_stop", -1, 0f);
		
		//animator
		transform.localScale = new Vector3(0.1970833f, 0.1970833f, 0.1970833f);
		GetComponent<Animator>().Play("new_char_activated", -1, 0f);
		
		//current char update
		PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems")-Refs.toUnlock);
		PlayerPrefs.Save();
		GemsUpdate.Instance.updateGemsWitAnimation();
		
		List<int> liste = new List<int>();
		liste.Clear();
		// Indices 0 and 1 are left out of the pool. With 6 textures, k runs from 2 to 5; if char3
		// and char5 read 0, the list is [3, 5] and one of them is drawn.
		for (int k=2; k<CubeControl.Instance.individualCubeTextures.Count; k++) {
			if (PlayerPrefs.GetInt("char"+k) <= 0) {
				liste.Add(k);
			}
		}
		
		//random char selection
		int random = 1;
		if (liste.Count <= 0) {
			// When every character is already owned, Random.Range(2, Count) picks an owned one,
			// because the integer upper bound is exclusive.
			random = Random.Range(2, CubeControl.Instance.individualCubeTextures.Count);
		}
		else {
			random = liste[Random.Range(0, liste.Count)];
			
		}
		PlayerPrefs.SetInt("selectedChar", random);
		
		PlayerPrefs.SetInt("char"+random, 1);
		PlayerPrefs.Save();
	}

	
	
	public void OnPointerDown (PointerEventData eventData) {
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			Refs.Instance.UIEnd.GetComponent<Animator>().Play("ui_end_stop", -1, 0f);
			// The pressed scale is 0.02 larger than the resting scale of 0.1970833 that the
			// release handler restores.
			transform.localScale = new Vector3(0.2170833f, 0.2170833f, 0.2170833f);
		}
	}
	
	public void OnPointerUp (PointerEventData eventData) {	
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(0.1970833f, 0.1970833f, 0.1970833f);
			Refs.Instance.UIEnd.GetComponent<Animator>().Play("ui_end_idle", -1, 0f);
		}
	}
}
