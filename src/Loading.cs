/*
 * The game's start, on the first scene: wakes the UI and loads the title.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	public static bool firstTime = true;

	void Start ()
	{
		AssetHolder.instance.AwakeContoller();
		ScenePreloader.LoadScene("Title");
	}
}
