/*
 * Releasing pauses the game; returning 1 marks the start animation as finished at once.
 */
using UnityEngine;

public class GamePlayPauseButton : UIButton {

	public override void Released () {
		GamePlayPauseFilter.PauseGame();
	}

	public override float StartAnimation (float progress) {
		return 1;
	}


}
