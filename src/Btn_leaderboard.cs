/*
 * Handles the leaderboard button. A tap plays sound 5 and logs a Flurry "Button pressed" event. It
 * then shows the Play Games leaderboards if the player is signed in, or starts sign-in otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Btn_leaderboard : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public void leaderboard () {
		Sounds.Instance.playSound(5);

		//flurry event
		Dictionary<string,string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("Button", "Leaderboard");
		Prime31.FlurryAnalytics.logEvent("Button pressed", flurryParams);
		
		//show leaderboard
		if(Prime31.PlayGameServices.isSignedIn())
		{
			Prime31.PlayGameServices.showLeaderboards();	
		}
		else
		{
			Prime31.PlayGameServices.authenticate();
		}
	}

	public void OnPointerDown (PointerEventData eventData) {
		// The press scale is applied only while the Button is interactable, so a disabled button
		// gives no feedback.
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
