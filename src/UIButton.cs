/*
 * Gives every tappable UI element a small animation state machine. Init restarts the coroutines,
 * places the button for the screen ratio and enters START, which scales the button in while
 * ButtonState holds its position each frame as long as isPressible is true. UIManager calls
 * SetPressed and SetReleased, which change state, play a random clip and call the Pressed or
 * Released hooks that subclasses override. EaseInfo steps an eased 0–1 value by one frame.
 */
using UnityEngine;
using System.Collections;

public struct EaseInfo {
	public float duration;
	public DG.Tweening.Ease easeType;
	public float overShoot;

	public EaseInfo (float _duration = 1, DG.Tweening.Ease _easeType = DG.Tweening.Ease.InOutSine, float _overShoot = 1.7f)
	{
		duration = _duration;
		easeType = _easeType;
		overShoot = _overShoot;
	}

	/// <summary>
	/// Returns the advanced progress, so the caller feeds it back in on the next frame. When
	/// isRelatedToTimeScale is false the step is divided by timeScale.
	/// </summary>
	public EaseResult GenerateValue (float progress, bool isRelatedToTimeScale = false)
	{
		float v = 1 / duration;
		if (isRelatedToTimeScale) {
			progress += Time.deltaTime * v;
		} else {
			progress += Time.deltaTime / Time.timeScale * v;
		}
		var easeProgress = DG.Tweening.DOVirtual.EasedValue(0f, 1f, progress, easeType);

		return new EaseResult(progress, easeProgress);
	}
	
}

public struct EaseResult {
	public float progress;
	public float value;

	public EaseResult (float _progress, float _value)
	{
		progress = _progress;
		value = _value;
	}
}

public class UIButton : MonoBehaviour {

	public bool isIgnoreScreen;
	public Vector3 initScale;
	public Vector3 initPosition;
	/// <summary>
	/// This is the screen-adjusted position the button is held at, recomputed from initPosition on
	/// every Init.
	/// </summary>
	[SerializeField] Vector3 _initPosition;

	public AudioClip[] pressedSfx;
	public AudioClip[] releasedSfx;
	public bool isAutoCorrectPosition = true;
	public float delay;
	public Anchor anchor = Anchor.Middle;

	public bool isPressible = true;
	/// <summary>
	/// UILayerTag.Init overwrites this value, and UIManager passes on touches only when it equals
	/// the current layer.
	/// </summary>
	public int layer = 1000;

	Coroutine animationCoroutine;
	AnimationState currentAnimationState = AnimationState.NONE;

	public void Init ()
	{
		StopAllCoroutines();
		StartCoroutine(ButtonState());
		animationCoroutine = null;
		if (isIgnoreScreen) {
			_initPosition = initPosition;
		} else {
			// Keeps the offset from ±2.5 fixed while scaling that edge by screenRatioAdjust. For
			// example, x = 2.0 with an adjust of 1.2 gives 3.0 - 0.5 = 2.5.
			if (initPosition.x > 0) {
				_initPosition = new Vector3(2.5f * AssetHolder.screenRatioAdjust - (2.5f - initPosition.x), initPosition.y, initPosition.z);
			} else {
				_initPosition = new Vector3(-2.5f * AssetHolder.screenRatioAdjust - (-2.5f - initPosition.x), initPosition.y, initPosition.z);
			}
		}
		
		transform.localPosition = _initPosition;

		OnInit();
	}

	public virtual void OnInit () {}

	public void GetInitInfo ()
	{
		initScale = transform.localScale;
		initPosition = transform.localPosition;
	}

	public void SetPressed ()
	{
		OnPressed();
	}

	public void SetReleased ()
	{
		if (TouchController.script != null)
			TouchController.script.isTouchingAnyWhere = true;

		OnReleased();
	}

	IEnumerator ButtonState ()
	{
		SetAnimationState(AnimationState.START);

		yield return StartCoroutine(CheckIsPressible());

		SetAnimationState(AnimationState.END);
	}

	IEnumerator CheckIsPressible ()
	{
		while (isPressible) {

			if (isAutoCorrectPosition) {
				transform.localPosition = _initPosition;
			}
			yield return null;
		}

	}

	void OnPressed ()
	{
		SetAnimationState(AnimationState.PRESSED);

		PlayAudio(pressedSfx);

		Pressed();
	}

	void OnReleased ()
	{
		SetAnimationState(AnimationState.RELEASED);

		PlayAudio(releasedSfx);

		Released();
	}

	IEnumerator Delay (float delay, AnimationState state, bool isRelatedToTimeScale = false)
	{
		float progress = delay;
		// A change of state ends the wait early, so a newer animation cuts it short.
		while (progress > 0 && state == currentAnimationState) {
			if (isRelatedToTimeScale) {
				progress -= Time.deltaTime;
			} else {
				progress -= Time.deltaTime / Time.timeScale;
			}

			yield return null;
		}
	}

	IEnumerator EasingFunction (AnimationState state, float delay)
	{
		// For PRESSED and END the navigator returns 1 at once, so after any delay the scale goes
		// straight back to initScale.
		transform.localScale = Vector3.zero;
		if (delay > 0)
			yield return StartCoroutine(Delay(delay, state));

		var progress = 0f;
		if (EasingNavigator(progress) < 1) {
			do {
				progress = EasingNavigator(progress);
				yield return null;
			} while (progress < 1 && state == currentAnimationState);
		}

		transform.localScale = initScale;
		transform.localPosition = _initPosition;
	}
	
	float EasingNavigator (float progress)
	{
		
		switch (currentAnimationState) {
		case AnimationState.START:
			return StartAnimation(progress);
		case AnimationState.PRESSED:
			return 1;
		case AnimationState.RELEASED:
			return ReleasedAnimation(progress);
		case AnimationState.END:
			return 1;
		case AnimationState.NONE:
			return 0;
		default :
			return 1;
		}
	}

	public virtual float StartAnimation (float progress)
	{
		var easeInfo = new EaseInfo(1, DG.Tweening.Ease.OutElastic, 1.7f);
		var easeResult = easeInfo.GenerateValue(progress, false);
		progress = easeResult.progress;

		transform.localScale = initScale * easeResult.value;

		return progress;
	}

	public virtual float ReleasedAnimation (float progress)
	{
		var easeInfo = new EaseInfo(1, DG.Tweening.Ease.OutElastic, 1.7f);
		var easeResult = easeInfo.GenerateValue(progress, false);
		progress = easeResult.progress;

		transform.localScale = initScale * easeResult.value;

		return progress;
	}

	void SetAnimationState (AnimationState state)
	{
		currentAnimationState = state;
		if (animationCoroutine != null)
			StopCoroutine(animationCoroutine);

		// Only START and END use the configured delay. Stopping the previous coroutine first keeps
		// two easings from fighting over the scale.
		if (state == AnimationState.START || state == AnimationState.END)
			animationCoroutine = StartCoroutine(EasingFunction(state, delay));
		else
			animationCoroutine = StartCoroutine(EasingFunction(state, 0));

		
	}

	public virtual void Pressed ()
	{}

	public virtual void Released ()
	{}

	public virtual void Pressing ()
	{}

	void PlayAudio (AudioClip[] clips)
	{
		// An empty array plays nothing. Otherwise one clip is chosen at random, since Range's
		// upper bound is exclusive.
		if (clips.Length > 0)
			Sfx.player.PlaySFX(clips[UnityEngine.Random.Range(0, clips.Length)]);
	}
}
