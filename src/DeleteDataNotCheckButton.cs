/*
 * Declining the delete dialog returns to the title menu and leaves saved data untouched.
 */
using UnityEngine;

public class DeleteDataNotCheckButton : UIButton {

	public override void Released () {
		base.Released();
		UIManager.SwitchUI(UIType.TitleUI);

	}
}
