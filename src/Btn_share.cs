/*
 * Shares the score through an Android send intent and may pay a gem reward afterwards. reset
 * disables the end and menu buttons, calls makeBigScreen outside the first-time flow, and starts
 * shareImage. shareImage waits half a second, builds localized text and an intent with an optional
 * image, opens the system chooser, then starts nextPhase. nextPhase waits another half second,
 * grants Refs.shareReward gems when ShareTexture.gems is set, and re-enables the buttons reset
 * disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class Btn_share : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public void reset () {
		Sounds.Instance.playSound(5);

		//disable previous buttons
		Refs.Instance.disableButtons(Refs.Instance.UIEnd);
		Refs.Instance.disableButtons(Refs.Instance.UIButtons);

		if (!Refs.firstTime) {
			CubeControl.Instance.makeBigScreen();
		}

		StartCoroutine("shareImage");
	}

	IEnumerator shareImage() {

		// The delay separates makeBigScreen from building the intent that points at
		// AdventureCube.png.
		yield return new WaitForSeconds(0.5f);

			//flurry event
			Dictionary<string,string> dict = new Dictionary<string, string>();
			dict.Add("Button", "Share");
			Prime31.FlurryAnalytics.logEvent("Button pressed", dict);

			string filename = "AdventureCube.png";
			string escName = "";
			if (Refs.firstTime) {
				// Translation 5 uses the stored best score and translation 6 the current score.
				// "XXX" is replaced by the number, so a score of 42 gives the text with 42, then
				// Refs.url and a trailing space.
				escName = Localizations.manager.GetComponent<Localizations>().translations[Localizations.lang][5].Replace("XXX",""+PlayerPrefs.GetInt("best"))+" "+Refs.url+" ";
			}
			else {
				escName = Localizations.manager.GetComponent<Localizations>().translations[Localizations.lang][6].Replace("XXX",""+Refs.score)+" "+Refs.url+" ";
			}

		string pathToImage = Path.Combine(Application.persistentDataPath, filename);

		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		
		AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + pathToImage);
		
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), escName);
		// In the first-time flow only text is sent; otherwise the image is attached as
		// EXTRA_STREAM.
		if (!Refs.firstTime) {
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
		}	
		
		intentObject.Call<AndroidJavaObject> ("setType", "*/*");
		
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		// createChooser wraps the intent so the user picks the target app, with "SHARE!" as the
		// chooser title.
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "SHARE!");
		currentActivity.Call ("startActivity", jChooser);

		StartCoroutine(nextPhase());


	}

	IEnumerator nextPhase() {
		
		yield return new WaitForSeconds(0.5f);
		
		// ShareTexture.gems is read here and cleared at the end, so the reward applies at most
		// once per share.
		if (ShareTexture.gems) {
			
			//disable end animator
			Refs.Instance.UIEnd.GetComponent<Animator>().Play("ui_end_stop", -1, 0f);
			
			//resources
			PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems")+Refs.shareReward);
			PlayerPrefs.Save();

			// The first active end button, in the order logo, gift, reward, new_char, gems, is
			// hidden and recorded in Refs.which. new_char is recorded only when its icon sprite is
			// named "new_char".
			if (Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().logo.activeSelf) {
				Refs.which = "logo";
				Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().logo.SetActive(false);
			}
			else if (Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().gift.activeSelf) {
				Refs.which = "gift";
				Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().gift.SetActive(false);
			}
			else if (Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().reward.activeSelf) {
				Refs.which = "reward";
				Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().reward.SetActive(false);
			}
			else if (Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().new_char.activeSelf) {
				if (Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().new_char.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite.name == "new_char") {
					Refs.which = "newchar";
				}
				Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().new_char.SetActive(false);
			}
			else if (Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().gems.activeSelf) {
				Refs.which = "gems";
			}

			Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().gems.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = ""+Refs.shareReward;
			// Turning the gems object off and on restarts it, so it appears again showing the new
			// reward amount.
			Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().gems.SetActive(false);
			Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().gems.SetActive(true);
			Refs.Instance.UIButtons.transform.GetChild(10).GetChild(1).gameObject.SetActive(false);
			
			
		}

		Refs.Instance.enableButtons(Refs.Instance.UIEnd);
		Refs.Instance.enableButtons(Refs.Instance.UIButtons);
		ShareTexture.gems = false;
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
