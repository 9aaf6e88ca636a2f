/*
 * Each time the end screen is enabled, this picks the one offer it shows and runs its idle
 * animation and one-time pulse sound. The rewarded-ad listener and the gift button reach its logo
 * and gems objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class UIEndButtonsIdle : MonoBehaviour {
	public GameObject logo; 
	public GameObject gems; 
	public GameObject reward; 
	public GameObject new_char;
	public GameObject gift;
	public bool firstTime;
	public bool alwaysGift;


	void OnEnable() {
		setupEnd ();

	}

	void setupEnd(){
		firstTime = true;
		logo.SetActive (false);
		gems.SetActive (false);
		reward.SetActive (false);
		new_char.SetActive (false);
		gift.SetActive (false);
		// The order is: a new character if there are enough gems and one is still locked;
		// otherwise the rewarded ad if it is loaded; otherwise a pending gift; otherwise the logo.
		// For example, 30 gems with toUnlock at 25 shows new_char.
		if (PlayerPrefs.GetInt ("gems") >= Refs.toUnlock && allUnlocked () == false) {
			new_char.SetActive (true);

		} else if (AdsManager.skaitliukas >= 0) {
			if (HZIncentivizedAd.IsAvailable ()) {
				reward.SetActive (true);
			} else {
				HZIncentivizedAd.Fetch ();
				if (PlayerPrefs.GetInt ("sG") > 0) {
					gift.SetActive (true);
				} else {
					logo.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("sG") > 0) {
			gift.SetActive (true);
		} else {
			logo.SetActive (true);
		}
	}

	/// <summary>
	/// Starting at index 2, any character whose "char" key is 0 or missing counts as locked.
	/// </summary>
	bool allUnlocked(){
		int i= 0;
		for(int j=2;j<CubeControl.Instance.individualCubeTextures.Count;j++){
			if(PlayerPrefs.GetInt("char"+j)<=0){
				i++;
			}
		}
		if(i>0){
			return false;
		}
		return true;
	}

	/// <summary>
	/// The idle animation is replayed only while neither the logo nor the gems result is showing.
	/// </summary>
	public void playIdle(){
		if (logo.activeSelf == false && gems.activeSelf == false) {
			GetComponent<Animator> ().Play ("ui_end_idle", -1, 0f);
		}
	}

	/// <summary>
	/// Plays the sound only once per enable, because setupEnd sets firstTime again.
	/// </summary>
	public void playPulseSound(int nr){
		if (firstTime== true) {
			Sounds.Instance.playSound(nr);
			firstTime= false; 
		}
	}


}
