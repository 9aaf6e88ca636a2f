/*
 * Handles ads, analytics and Play services for the game. Heyzap listeners pause the game while an
 * interstitial or rewarded ad is on screen and resume it afterwards. The rewarded listener also
 * pays gems and restores the end-screen and menu buttons. Start registers the listeners before
 * starting the ad SDK and fetching the first rewarded ad. It then shows the banner unless ads are
 * turned off, starts Flurry and billing, and logs the language once. The static skaitliukas and
 * the gem payout are shared with UIEndButtonsIdle, which decides what the end screen offers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using Heyzap;


public class AdsManager : MonoBehaviour {

	/// <summary>
	/// UIEndButtonsIdle.setupEnd reads this counter: while it is zero or more, the end screen
	/// offers the rewarded ad first.
	/// </summary>
	public static int skaitliukas;
	/// <summary>
	/// Sets timeScale to 0 while the interstitial shows, and back to 1 on hide or failure so play
	/// does not stay frozen, unless the pause menu is open.
	/// </summary>
	HZInterstitialAd.AdDisplayListener listener = new HZInterstitialAd.AdDisplayListener ((adState, adTag) => {	
		if (adState.Equals ("show")) {
			Time.timeScale=0;
		}
		if (adState.Equals ("hide")) {
			Time.timeScale=Refs.paused?0:1;
		}
		if (adState.Equals ("click")) {
		}
		if (adState.Equals ("failed")) {
			Time.timeScale=Refs.paused?0:1;
		}
		if (adState.Equals ("available")) {
		}
		if (adState.Equals ("fetch_failed")) {
			print ("Do something when an ad did not fetch");
		}
		if (adState.Equals ("audio_starting")) {
		}
		if (adState.Equals ("audio_finished")) {
		}
	});

	/// <summary>
	/// The hide, failed and incomplete states restore timeScale and re-enable the end-screen and
	/// menu buttons; the failed and incomplete states also show the logo.
	/// </summary>
	HZIncentivizedAd.AdDisplayListener listener1 = new HZIncentivizedAd.AdDisplayListener ((adState, adTag) => {	
		if (adState.Equals("show")){
			Time.timeScale=0;
		}
		if (adState.Equals("hide")){
			Time.timeScale=1;
			Refs.Instance.enableButtons(Refs.Instance.UIEnd);
			Refs.Instance.enableButtons(Refs.Instance.UIButtons);
			if(!HZIncentivizedAd.IsAvailable()){
				HZIncentivizedAd.Fetch();
			}
		}
		if (adState.Equals("click")){ }
		if (adState.Equals("failed")){
			Time.timeScale=1;
			Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().logo.SetActive(true);
			Refs.Instance.enableButtons(Refs.Instance.UIEnd);
			Refs.Instance.enableButtons(Refs.Instance.UIButtons);
		}
		if (adState.Equals("available")){ }
		if (adState.Equals("fetch_failed")){ }
		if (adState.Equals("incentivized_result_complete")){
			if(!HZIncentivizedAd.IsAvailable()){
				HZIncentivizedAd.Fetch();
			}
			// Adds Refs.reward to the saved total and saves at once, then shows the amount paid;
			// for example, 40 saved gems with a reward of 10 become 50.
			PlayerPrefs.SetInt("gems",PlayerPrefs.GetInt("gems")+Refs.reward);
			PlayerPrefs.Save();
			Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().gems.SetActive(true);
			Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().gems.GetComponentInChildren<UnityEngine.UI.Text>().text = string.Empty+Refs.reward;
		}
		if (adState.Equals("incentivized_result_incomplete")){
			if(!HZIncentivizedAd.IsAvailable()){
				HZIncentivizedAd.Fetch();
			}
			Time.timeScale=1;
			Refs.Instance.UIEnd.GetComponent<UIEndButtonsIdle>().logo.SetActive(true);
			Refs.Instance.enableButtons(Refs.Instance.UIEnd);
			Refs.Instance.enableButtons(Refs.Instance.UIButtons);
		}
	});
	
	static HZInterstitialAd.AdDisplayListener bm;
	static HZIncentivizedAd.AdDisplayListener bn;
	
	public static List<GoogleSkuInfo> skus;
	
	HZBannerAd.AdDisplayListener listener2 = new HZBannerAd.AdDisplayListener ((adState, adTag) => {	
		if (adState == "loaded") {}
		if (adState == "error") {}
		if (adState == "click") {}
	});
	
	static HZBannerAd.AdDisplayListener bo;
	
	public static int bannerFirst=0;
	
	void Awake(){
		PlayGameServices.authenticate();
		Application.targetFrameRate=60;
	}
	
	void Start () {
		HZInterstitialAd.SetDisplayListener(listener);
		HZIncentivizedAd.SetDisplayListener(listener1);
		HZBannerAd.SetDisplayListener(listener2);
		HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", 0);
		HZIncentivizedAd.Fetch();
		// A missing "ads" key reads as 0, so the banner shows until that value becomes positive.
		if(PlayerPrefs.GetInt("ads")<=0){
			HZBannerAd.ShowWithOptions(new HZBannerShowOptions{Position = "bottom"});
		}
		// A missing key returns an empty string, so the first UTC launch time is written only
		// once.
		if(PlayerPrefs.GetString("laikas")==string.Empty){
			PlayerPrefs.SetString("laikas",DateTime.UtcNow.ToString());
			PlayerPrefs.Save();
		}
		FlurryAnalytics.setContinueSessionMillis (5000);
		FlurryAnalytics.startSession ("YOUR_FLURRY_API_KEY",false);
		if(true){
			string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
			GoogleIAB.init(key);
		}
		// Any lang code outside 1–6 is logged as EN.
		int lang=Localizations.lang;
		Dictionary<string,string> flurryParams=new Dictionary<string, string>();
		if(lang==1){//prancuzu
			flurryParams.Add("Language","FR");
		}else if(lang==2){//kinu
			flurryParams.Add("Language","ZH");
		}else if(lang==3){//portugaliju(portugal)
			flurryParams.Add("Language","PT(PT)");
		}else if(lang==4){//portugaliu(brazilai)
			flurryParams.Add("Language","PT(BR)");
		}else if(lang==5){//lietuviu
			flurryParams.Add("Language","LT");
		}else if(lang==6){//rusu
			flurryParams.Add("Language","RU");
		}else{//anglu
			flurryParams.Add("Language","EN");
		}
		FlurryAnalytics.logEvent ("Language", flurryParams,false);
		StartCoroutine ("telbetorPromo");
	}

	/// <summary>
	/// Waits 0.1 s, then requests the promo only when ads are not turned off.
	/// </summary>
	IEnumerator telbetorPromo(){
		yield return new WaitForSeconds(0.1f);
		if(PlayerPrefs.GetInt("ads")<=0){
			TelbetorPromo.RequestTelbetorPromo();
		}
	}
}
