/*
 * A button whose start animation counts as finished immediately by returning 1.
 */
using UnityEngine;

public class TitleGrading : UIButton {
	public override float StartAnimation (float progress) {
		return 1;
	}
}
