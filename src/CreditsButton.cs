/*
 * Releasing goes to the credits only at a score of 200 or more; below that it unlocks every trophy
 * instead.
 */
using UnityEngine;

public class CreditsButton : UIButton {

	public override void Released () {
		if( LevelDesign.score >= 200){
			base.Released();
			TitleCam.instance.isGotoCredits=true;
			TitleCam.instance.isStart=true;
		}

		if(LevelDesign.score < 200)
		{
			TrophyManager.UnlockAll();
		}
	}
}
