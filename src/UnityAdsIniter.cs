/*
 * Starts Unity Ads with the serialized Android id and test flag, and only if the platform supports
 * it and Ads is not yet initialised.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsIniter: MonoBehaviour 
{
	[SerializeField] string androidGameId;
	[SerializeField] bool testMode;

	void Start ()
	{
		if (Advertisement.isSupported) {
			if (!Advertisement.isInitialized) {
				Advertisement.Initialize(androidGameId, testMode);
			}
		}
	}
}
