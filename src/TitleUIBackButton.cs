/*
 * Releasing returns to the main UI one frame later through a coroutine; the start animation is the
 * base button's.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class TitleUIBackButton : UIButton {

	public override void Released () {
		StartCoroutine(Switcher());
	}

	IEnumerator Switcher()
	{
		yield return null;
		UIManager.SwitchUI(UIType.Main);
	}

	public override float StartAnimation(float progress) {

		return base.StartAnimation(progress);
	}
}
