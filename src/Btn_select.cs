/*
 * Handles the confirm button on the character select screen, using the index in
 * Scrolling.selected. An owned character, or index 0, starts a round. Index 1, when not owned, is
 * unlocked by opening a Facebook page. Any other index is bought for Refs.toUnlock gems and
 * assigned at random among the locked characters. The play path hands the screen to
 * ScrollerTransitions with scrollOut set, and both unlock paths set unlockChar. OpenFacebookPage
 * and OnApplicationPause share leftApp to decide whether the app link took over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Btn_select : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	
	/// <summary>
	/// Cleared before the Facebook coroutine starts and set when the app pauses; the coroutine
	/// reads it one second later.
	/// </summary>
	private bool leftApp;

	public void btn_select () {

		// Index 0 passes without an owned flag, so it is playable on a fresh install where "char0"
		// reads 0.
		if (PlayerPrefs.GetInt("char"+Scrolling.selected) >= 1 || Scrolling.selected == 0) {

			Sounds.Instance.playSound(5);

			Refs.firstTime = false;
			Scrolling.Instance.enabled = false;
			
			PlayerPrefs.SetInt("selectedChar", Scrolling.selected);
			PlayerPrefs.Save();
			
			Refs.playNext = "playSelect";
			
			Refs.score = 0;
			Refs.Instance.disableButtons(Refs.Instance.UICharSelect);
			Refs.Instance.UICharSelect.GetComponent<Animator>().Play("ui_charselect_disappear");

			//cube appearance
			CubeControl.Instance.updateAppearance();
			CubeControl.Instance.gameObject.SetActive(true);
			CubeControl.Instance.transform.GetChild(1).GetChild(0).GetComponent<Animator>().Play("cube_jump", -1, 0f);
			
			//start moving animation
			Scrolling.Instance.transform.GetChild(PlayerPrefs.GetInt("selectedChar")).gameObject.SetActive(false);
			ScrollerTransitions.Instance.enabled = true;
			ScrollerTransitions.Instance.scrollOut = true;

			//flurry event
			Dictionary<string,string> flurryParams = new Dictionary<string, string>();
			flurryParams.Add("Button", "Play (characters window)");
			ShareTexture.gems = false;

			if (PlayerPrefs.GetInt("sG") <= 0) {
				PlayerPrefs.SetInt("gStep", PlayerPrefs.GetInt("gStep")+1);
				PlayerPrefs.Save();
				Refs.Instance.checkGift();
			}
		
			Prime31.FlurryAnalytics.logEvent("Button pressed", flurryParams);

		}
		//FACEBOOK CHAR CLICKED
		else if (Scrolling.selected == 1) {

			leftApp = false;
			StartCoroutine("OpenFacebookPage");
			// The character is granted as soon as the link is opened; nothing waits for the page
			// visit to finish.
			Refs.Instance.charSelect.transform.GetChild (0).GetChild(1).GetChild (1).gameObject.SetActive (false);
			PlayerPrefs.SetInt("selectedChar", 1);
			PlayerPrefs.SetInt("char1", 1);
			PlayerPrefs.Save ();

			//start moving animation
			Scrolling.Instance.enabled = false;
			ScrollerTransitions.Instance.enabled = true;
			ScrollerTransitions.Instance.unlockChar = true;

			Refs.Instance.disableButtons(Refs.Instance.UICharSelect);
			Refs.Instance.UICharSelect.GetComponent<Animator>().ResetTrigger("app");
			Refs.Instance.UICharSelect.GetComponent<Animator>().SetTrigger("dis");

			//flurry event
			Dictionary<string,string> flurryParams = new Dictionary<string, string>();
			flurryParams.Add("Button", "Unlock Facebook character");
			Prime31.FlurryAnalytics.logEvent("Button pressed", flurryParams);
		}
		else {
			
			//resources
			if (PlayerPrefs.GetInt("gems") >= Refs.toUnlock) {
				PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems")-Refs.toUnlock);
				
				List<int> liste = new List<int>();
				liste.Clear();
				// Indices 0 and 1 are never bought here. The pick draws from locked indices 2
				// upward, or from any index between 2 and Count-1 when none are locked.
				for (int k=2; k<CubeControl.Instance.individualCubeTextures.Count; k++) {
					if (PlayerPrefs.GetInt("char"+k) <= 0) {
						liste.Add(k);
					}
				}
				
				//random char selection
				int random = 1;
				if (liste.Count <= 0) {
					random = Random.Range(2, CubeControl.Instance.individualCubeTextures.Count);
				}
				else {
					random = liste[Random.Range(0, liste.Count)];
					
				}
				PlayerPrefs.SetInt("selectedChar", random);
				
				PlayerPrefs.SetInt("char"+random, 1);
				PlayerPrefs.Save();

				PlayerPrefs.Save();
				GemsUpdate.Instance.updateGemsWitAnimation();

				//start moving animation
				Scrolling.Instance.enabled = false;
				ScrollerTransitions.Instance.enabled = true;
				ScrollerTransitions.Instance.unlockChar = true;

				Refs.Instance.disableButtons(Refs.Instance.UICharSelect);
				Refs.Instance.UICharSelect.GetComponent<Animator>().ResetTrigger("app");
				Refs.Instance.UICharSelect.GetComponent<Animator>().SetTrigger("dis");

				//flurry event
				Dictionary<string,string> flurryParams = new Dictionary<string, string>();
				flurryParams.Add("Button", "Unlock character (characters window)");
				Prime31.FlurryAnalytics.logEvent("Button pressed", flurryParams);
			}
			else {
				Sounds.Instance.playSound(10);
				Refs.Instance.UIGems.GetComponent<Animator>().Play("ui_gems_notenough", -1, 0f);
			}
		}
		
	}

	IEnumerator OpenFacebookPage(){
		Application.OpenURL("fb://profile/100000000000001");
		// If a pause was seen during the one-second wait, the Facebook app took over and the flag
		// is cleared. Otherwise, the web page is opened instead.
		yield return new WaitForSeconds(1);
		if (leftApp) {
			leftApp = false;
		}
		else Application.OpenURL("https://www.facebook.com/examplestudiogames?fref=ts");
	}

	void OnApplicationPause(){
		leftApp = true;
	}

	public void OnPointerDown (PointerEventData eventData) {
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		}
	}
	
	public void OnPointerUp (PointerEventData eventData) {	
		if (GetComponent<UnityEngine.UI.Button>().interactable) {	
			transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		}
	}
}
