/*
 * Rate button: it scales to 1.2 while pressed and, when clicked, plays a sound, logs the press and
 * opens the store listing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Btn_RateButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	
	public void OnPointerDown(PointerEventData eventData)
	{
		// The scale changes only while the button is interactable, so a disabled button gives no
		// press feedback.
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		}
	}

	public void rate()
	{
		Sounds.Instance.playSound(5);
		Dictionary<string,string> flurryParams=new Dictionary<string, string>();
		flurryParams.Add("Button","Rate");
		Prime31.FlurryAnalytics.logEvent ("Button pressed", flurryParams,false);
		Refs.Instance.disableButtons (Refs.Instance.UIButtons);
		Application.OpenURL("market://details?id=com.telbetor.adventurecube");
		Refs.Instance.enableButtons (Refs.Instance.UIButtons);
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(1f,1f,1f);
		}
	}
}
