/*
 * The credits page: painted in the colour that the title had, and left for the title once
 * isLeaving is set.
 */
using UnityEngine;

public class CreditsPageController : MonoBehaviour {

	public static CreditsPageController instance;
	public static Color bgColor;

	public bool isLeaving;

	void Awake ()
	{
		instance = this;
		Camera.main.backgroundColor = bgColor;
	}

	void Update ()
	{
		if (isLeaving) {
			isLeaving = false;
			ScenePreloader.LoadScene("Title");
		}
	}
}
