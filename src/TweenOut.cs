/*
 * Stretches its object from tall and thin into a wide flat line, then destroys it. Width eases
 * from 0.1 to 5 over 0.75 s and height from 5 to 0.015 over 0.6 s, both driven by unscaled frame
 * time. The object is destroyed when the height finishes, before the width reaches its end.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class TweenOut : MonoBehaviour {

	private float xScale;
	private float yScale;
	private float absTimeDelta;

	void Awake () {

		// Until the first LateUpdate, the coroutines step by the fixed time step.
		absTimeDelta = Time.fixedDeltaTime;
		StartCoroutine( EaseX () );
		StartCoroutine( EaseY () );
	}

	void LateUpdate()
	{
		// Dividing by timeScale gives real elapsed time, e.g. a deltaTime of 0.008 at time scale
		// 0.5 gives 0.016; the step never falls below 0.01 s.
		absTimeDelta = Mathf.Max (Time.deltaTime / Time.timeScale, 0.01f);
		transform.localScale = new Vector3(xScale,yScale,1);
	}

	IEnumerator EaseX () {

		float param = 0;
		float from = 0.1f;
		float to = 5;
		float duration = 0.75f;

		while( param < duration ) {

			param += absTimeDelta;
			// The clamp makes the last step land on duration exactly, so the eased value reaches
			// its end.
			param = Mathf.Min( param, duration );

			xScale = DOVirtual.EasedValue(from, to, param / duration , Ease.OutCubic); 
			yield return null;
		}

		yield break;
	}

	IEnumerator EaseY () {

		float param = 0;
		float from = 5;
		float to = 0.015f;
		float duration = 0.6f;

		while( param < duration ) {

			param += absTimeDelta;
			param = Mathf.Min( param, duration );

			yScale = DOVirtual.EasedValue(from, to, param / duration , Ease.OutQuint); 
			yield return null;
		}
		Destroy(gameObject);
		yield break;
	}
}
