/*
 * On init a transform drops from above and twists into place over 0.6 s, then a stomp effect, a
 * sound and a voice fire while a distortion object grows over 3 s and the transform shakes for its
 * first half second. Releasing returns to the main UI one frame later through a coroutine.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;

public class EpicBackButton : UIButton {

	public Transform miu;
	public Transform distortion;
	public ParticleSystem stompPar;
	public AudioClip awesome;
	public AudioClip boom;

	public override void OnInit () {	

		StartCoroutine(MiuAni());
	}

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

	IEnumerator MiuAni()
	{
		float progress = 0;
		float duration = 0.6f;
		Vector3 startPos = new Vector3(0,5.5f,20);
		Vector3 endPos = new Vector3(0,-0.5f,20);
		Quaternion startRotation = Quaternion.Euler(new Vector3(45,0,-45));
		Quaternion endRotation = Quaternion.Euler(new Vector3(-25,47.5f,-25));
		// Starts at 0.001, the same lower bound the growth lerp uses later, so it stays hidden
		// until the stomp.
		distortion.localScale =Vector3.one * 0.001f;
		while(progress < 1)
		{
			progress += Time.deltaTime/duration;
			float value;
			// InQuart starts slow and arrives fast: halfway through the time the value is only
			// 0.5^4 = 0.0625.
			value = DOVirtual.EasedValue(0, 1, progress, Ease.InQuart);
			miu.localPosition =Vector3.Lerp(startPos, endPos, value);
			miu.localRotation =Quaternion.Slerp(startRotation, endRotation, value);

			yield return null;
		}

		// Progress usually ends slightly above 1, so the final pose is set exactly.
		miu.localPosition = endPos;
		miu.localRotation = endRotation;

		stompPar.Play();
		progress = 0;
		duration = 3;

		float shakeTime = 0.5f;

		Sfx.player.PlaySFX(boom);
		Sfx.player.PlayVoice(awesome);

		while(progress < 1)
		{
			progress += Time.deltaTime/duration;
			float value;

			value = DOVirtual.EasedValue(0, 1, progress, Ease.OutCubic);
			distortion.localScale = Mathf.Lerp(0.001f,15,value) * Vector3.one;
			miu.localPosition =endPos;

			// progress * duration is elapsed seconds; the shake radius fades from 0.2 to 0 over
			// the first 0.5 s, e.g. 0.1 at 0.25 s.
			if(progress * duration < shakeTime)
			{
				miu.localPosition =endPos + UnityEngine.Random.insideUnitSphere * Mathf.Lerp(0.2f,0, Mathf.Abs(progress * duration / shakeTime));
			}
			yield return null;
		}

		// Leaves the transform at its rest position once the growth finishes.
		miu.localPosition =endPos;
	}
}
