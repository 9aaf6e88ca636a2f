/*
 * Offers a rewarded Heyzap ad from the end screen. A tap logs a Flurry event, plays sound 5,
 * disables the end and menu buttons, and stops the end animation. It then hides its own parent
 * object and shows the ad only when one is available.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Btn_reward : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
		
	public void showReward () {
		
		//flurry event
		Dictionary<string,string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("Button", "Reward");
		Prime31.FlurryAnalytics.logEvent("Button pressed", flurryParams);
		
		Sounds.Instance.playSound(5);

		//disable previous buttons
		Refs.Instance.disableButtons(Refs.Instance.UIEnd);
		Refs.Instance.disableButtons(Refs.Instance.UIButtons);
			
		//disable end animator
		Refs.Instance.UIEnd.GetComponent<Animator>().Play("ui_end_stop", -1, 0f);
			
		//animator
		transform.localScale = new Vector3(0.1970833f, 0.1970833f, 0.1970833f);
		transform.parent.gameObject.SetActive(false);

		if (Heyzap.HZIncentivizedAd.IsAvailable()) {
			// AdsManager.skaitliukas is reset to 0 only when an ad is actually shown. If none is
			// available, the parent stays hidden and nothing else happens.
			AdsManager.skaitliukas = 0;
			Heyzap.HZIncentivizedAd.Show();	
		}

	}

	public void OnPointerDown (PointerEventData eventData) {
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			// Pressing holds the end panel animation so it does not drive the button while the
			// enlarged scale is shown; release resumes ui_end_idle.
			Refs.Instance.UIEnd.GetComponent<Animator>().Play("ui_end_stop", -1, 0f);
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
