/*
 * Releasing opens the Android rate-us popup. When it closes, the answer is sent as a RateApp
 * analytics event. Rating or declining stores Rated as 1, while remind-later leaves it unset.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class RateButton : UIButton {

	private SpriteRenderer spriteRenderer;

	public override void Released () {
		base.Released();
		AndroidRateUsPopUp rateUsPopUp = AndroidRateUsPopUp.Create("Like this game?","Rate to support us!","market://details?id=com.example.BeatStomperAndroid");
		rateUsPopUp.ActionComplete += onRatePopUpClose;  
	}

	private void onRatePopUpClose(AndroidDialogResult result) {
		// The rate value sent is yes, wait or no; any other result sends nothing.
		switch (result) {
		case AndroidDialogResult.RATED:
			PlayerPrefs.SetInt("Rated",1);
			{
				string transaction = "RateApp";
				Dictionary<string, object> dict = new Dictionary<string, object>();
				dict.Add("rate", "yes");
				Analytics.CustomEvent(transaction, dict);
			}
			break;
		case AndroidDialogResult.REMIND:
			{
				string transaction = "RateApp";
				Dictionary<string, object> dict = new Dictionary<string, object>();
				dict.Add("rate", "wait");
				Analytics.CustomEvent(transaction, dict);
			}
			break;
		case AndroidDialogResult.DECLINED:
			PlayerPrefs.SetInt("Rated",1);
			{
				string transaction = "RateApp";
				Dictionary<string, object> dict = new Dictionary<string, object>();
				dict.Add("rate", "no");
				Analytics.CustomEvent(transaction, dict);
			}
			break;
		}
	}

}
