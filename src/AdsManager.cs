/*
 * Shows an ad every few games until the EPIC badge is won. AdsCD counts the games left before the
 * next ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public static class AdsManager {

	const int gamesPerAd = 3;

	public static int AdsCD;

	public static bool NoAds {
		get { return PlayerPrefs.GetInt("IsGetBadge", 0) != 0; }
	}

	public static void Init ()
	{
		AdsCD = gamesPerAd;
	}

	public static void CallAds ()
	{
		if (NoAds)
			return;

		AdsCD--;
		if (AdsCD <= 0) {
			if (Advertisement.IsReady())
				Advertisement.Show();
			AdsCD = gamesPerAd;
		}
	}
}
