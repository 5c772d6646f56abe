/*
 * Confirming wipes all saved preferences, zeroes score and hotspot count, then reloads the title
 * scene.
 */
using UnityEngine;

public class DeleteDataCheckButton : UIButton {

	public override void Released () {
		base.Released();
		TrophyManager.ClearStorage();
		LevelDesign.score = 0;
		LevelDesign.hotspotCount = 0;
		ScenePreloader.LoadScene("Title");
	}

}
