/*
 * The game's running colours. Each frame the hue angle eases toward colorAngleTo; colorA is that
 * hue and colorC the hue opposite it.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {

	public static ColorChanger instance;

	public float v = 20;
	public float colorAngleTo;
	public Color colorA;
	public Color colorC;

	float colorAngle;

	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update ()
	{
		colorAngle = Mathf.Lerp(colorAngle, colorAngleTo, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60));
		float hue = colorAngle / 360 % 1;
		colorA = Color.HSVToRGB(hue, 0.6f, 1);
		colorC = Color.HSVToRGB((hue + 0.5f) % 1, 0.6f, 1);
	}
}
