/*
 * Releasing opens the confirmation dialog; the start animation defers to the base button.
 */
using UnityEngine;

public class DeleteDataButton : UIButton {

	public override void Released () {
		base.Released();
		UIManager.SwitchUI(UIType.Dialog);

	}

	public override float StartAnimation (float progress) {
		return base.StartAnimation (progress);
	}
}
