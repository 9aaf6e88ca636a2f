/*
 * Character-select button: it clears the score, sets playNext to charSelect, locks the menu and
 * end-screen buttons, plays their disappear animations and logs the press.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Btn_charSelect : MonoBehaviour ,IPointerDownHandler, IPointerUpHandler
{
	
	public void OnPointerDown(PointerEventData eventData)
	{
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		}
	}

	public void btn_charSelect(){
		Sounds.Instance.playSound(5);
		Refs.playNext = "charSelect";
		// The score is cleared before leaving, so the next screen starts from 0.
		Refs.score = 0;
		Refs.Instance.disableButtons (Refs.Instance.UIButtons);
		Refs.Instance.disableButtons (Refs.Instance.UIEnd);
		Refs.Instance.UIButtons.GetComponent<Animator> ().Play ("ui_buttons_disappear");
		Refs.Instance.UILogo.GetComponent<Animator> ().Play ("ui_logo_disappear");
		// Play has no effect on a disabled Animator, so it is enabled before the disappear clip is
		// played.
		Refs.Instance.UIEnd.GetComponent<Animator> ().enabled = true;
		Refs.Instance.UIEnd.GetComponent<Animator> ().Play ("ui_end_disappear");
		Dictionary<string,string> flurryParams=new Dictionary<string, string>();
		flurryParams.Add("Button","Characters select");
		Prime31.FlurryAnalytics.logEvent ("Button pressed", flurryParams,false);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (GetComponent<UnityEngine.UI.Button>().interactable) {
			transform.localScale = new Vector3(1f,1f,1f);
		}
	}



}
