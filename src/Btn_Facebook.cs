/*
 * Facebook button: it grows while pressed and, when clicked, logs the press, plays a sound and
 * opens the app page. If the app does not open, it falls back to the web page. The leftApp flag
 * connects the coroutine to OnApplicationPause.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Btn_Facebook : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private bool leftApp;

	public void OnPointerDown(PointerEventData eventData)
	{
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		}
	}

	public void fb(){
		Dictionary<string,string> flurryParams=new Dictionary<string, string>();
		flurryParams.Add("Button","Facebook");
		Prime31.FlurryAnalytics.logEvent ("Button pressed", flurryParams,false);
		Sounds.Instance.playSound(5);
		leftApp = false;
		StartCoroutine ("OpenFacebookPage");
	}

	/// <summary>
	/// If a pause happened during the one-second wait, the app has opened and the browser is
	/// skipped. The buttons are re-enabled either way.
	/// </summary>
	IEnumerator OpenFacebookPage(){
		Application.OpenURL("fb://profile/000000000000000");
		yield return new WaitForSeconds(1);
		if (leftApp)
		{
			leftApp = false;
		}
		else
		{
			Application.OpenURL("https://www.facebook.com/telbetorgames?fref=ts");
		}
		Refs.Instance.enableButtons (Refs.Instance.UIButtons);
	}

	void OnApplicationPause()
	{
		leftApp = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(1f,1f,1f);
		}
	}
}
