/*
 * Releasing runs the trophy manager's bulk unlock with a play count of 99, then reloads the title.
 */
using UnityEngine;

public class CheatButton : UIButton {

	public override void Released () {
		TrophyManager.UnlockNearAll();
	}
}
