/*
 * Holds what lives across scenes: the UI camera, the distortion wave and the platforms of the
 * current song. Awake measures the screen against the 9:16 layout that the UI was made for, and
 * AwakeContoller wakes the UI once. GetTextValue gives the display text of a key.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetHolder : MonoBehaviour {

	public static AssetHolder instance;
	public static float screenRatioAdjust = 1;
	public static bool isInitialized;

	public UIManager uiCamera;
	public DistortionWave distortionWave;
	public Plat[] plats;

	static Dictionary<string, string> texts = new Dictionary<string, string> {
		{ "New Record", "NEW RECORD" },
		{ "Theme Unlocked", "THEME UNLOCKED" },
	};

	void Awake ()
	{
		instance = this;
		screenRatioAdjust = (float)Screen.width / Screen.height / (9f / 16f);
		DontDestroyOnLoad(gameObject);
	}

	public void AwakeContoller ()
	{
		if (!isInitialized) {
			uiCamera.Init();
			isInitialized = true;
		}
	}

	public static string GetTextValue (string key)
	{
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
