/*
 * Releasing restores play input, marks the run as interrupted and ends the game. The button scales
 * in as the rest scale times the eased value, and the returned progress tells the caller how far
 * the animation has run.
 */
using UnityEngine;
using DG.Tweening;

public class GamePlayBackButton : UIButton {

	public override void Released () {
		GamePlayPauseFilter.ResumeGame();
		GameController.isInterrupted = true;
		GameController.script.OnGameOver();
	}

	public override float StartAnimation (float progress) {

		EaseInfo easeInfo = new EaseInfo(0.5f,Ease.OutBack,1.7f);
		EaseResult result = easeInfo.GenerateValue(progress);

		progress = result.progress;
		transform.localScale =  initScale * result.value;
		return progress;
	}

}
