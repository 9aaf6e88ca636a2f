/*
 * Gift button: a click locks the buttons and starts the gift animation, then showGems pays out the
 * stored gift, clears the gift flags and hides the gift. Pressing and releasing change the scale
 * and pause or resume the end-screen idle animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Btn_gift : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public GameObject gems;
	public GameObject gift;

	// Use this for initialization
	void Start () {

	}

	public void getGift(){
		Refs.Instance.disableButtons (Refs.Instance.UIEnd);
		Refs.Instance.disableButtons (Refs.Instance.UIButtons);
		Refs.Instance.UIEnd.GetComponent<Animator> ().Play ("ui_end_stop", -1, 0f);
		// 0.1970833 is the resting scale, which is restored on release; a press grows it to
		// 0.2170833.
		transform.localScale = new Vector3 (0.1970833f, 0.1970833f, 0.1970833f);
		GetComponent<Animator> ().Play ("gift_activated",-1,0f);
		Dictionary<string,string> flurryParams=new Dictionary<string, string>();
		flurryParams.Add("Button","Gift");
		Prime31.FlurryAnalytics.logEvent ("Button pressed", flurryParams,false);
	}

	/// <summary>
	/// Gifts above 20 shrink by 10 for next time: 35 pays 35 and stores 25, while 20 or less stays
	/// the same. Setting sG to 0 stops setupEnd from offering the gift until sG becomes positive
	/// again.
	/// </summary>
	public void showGems(){
		int gemsToShow = PlayerPrefs.GetInt ("gift");
		gems.SetActive (true);
		gems.transform.GetComponentInChildren<Text>().text = string.Empty+gemsToShow;
		PlayerPrefs.SetInt ("gems",PlayerPrefs.GetInt("gems")+gemsToShow);
		PlayerPrefs.SetInt ("sG", 0);
		PlayerPrefs.SetInt ("gStep", 0);
		if (gemsToShow > 20) {
			PlayerPrefs.SetInt ("gift",gemsToShow - 10);
		}
		PlayerPrefs.Save ();
		gift.SetActive (false);
		Refs.Instance.enableButtons (Refs.Instance.UIButtons);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			Refs.Instance.UIEnd.GetComponent<Animator> ().Play ("ui_end_stop", -1, 0f);
			transform.localScale = new Vector3(0.2170833f,0.2170833f,0.2170833f);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(0.1970833f,0.1970833f,0.1970833f);
			Refs.Instance.UIEnd.GetComponent<Animator> ().Play ("ui_end_idle", -1, 0f);
		}
	}
}
