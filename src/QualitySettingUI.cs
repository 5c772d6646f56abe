/*
 * Makes a pair of option buttons that save the graphics-quality choice to PlayerPrefs. Pressing
 * one highlights it, dims the other, and turns off the BloomPro component on the main camera when
 * Medium is chosen.
 */
using UnityEngine;

public class QualitySettingUI : UIButton {

	public enum Quality {
		Medium,
		High,
	}

	public static Quality currentQuality;

	[SerializeField] Quality qualityOption;
	[SerializeField] SpriteRenderer thisSprite;
	[SerializeField] SpriteRenderer otherSprite;

	const string PP_quality = "quality";	

	public override void OnInit () {
		if (qualityOption == GetQuality()) {
			Released ();	
		}
	}

	static void SetQuality (Quality quality)
	{
		PlayerPrefs.SetInt(PP_quality, (int)quality);
		currentQuality = quality;
	}

	static void SetQuality (int quality)
	{
		SetQuality((Quality)quality);
	}

	public static Quality GetQuality ()
	{
		// The choice is stored as the enum's int value, and a missing key reads as 0, which is
		// Medium.
		currentQuality = (Quality)PlayerPrefs.GetInt(PP_quality, 0);
		return currentQuality;
	}

	public override void Released ()
	{
		SetQuality(qualityOption);

		thisSprite.color = new Color(1, 1, 1, 1);
		otherSprite.color = new Color(1, 1, 1, 0.5f);

		if (currentQuality == Quality.Medium) {
			BloomPro b =  Camera.main.GetComponent<BloomPro>();

			if (b != null) b.enabled = false;
		}
	}
}
