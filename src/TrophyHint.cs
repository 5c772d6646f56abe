/*
 * Shows a pop-up for a new record, the EPIC badge or an unlocked theme. Awake keeps the single
 * instance and hides it, and the static Play fills the two text lines and then starts two
 * coroutines side by side; a pop-up asked for while one is showing waits its turn. ShowAnimation
 * opens, holds and collapses the panel and then hides it and shows the next one waiting, while
 * ColorAnimation flashes the background and fades in the second line. Each timed loop adds
 * deltaTime divided by timeScale, so durations stay in real seconds at any game speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrophyHint : MonoBehaviour {

	public static TrophyHint instance;
	SpriteRenderer spriteRenderer;

	public TextMesh textMeshLineOne;
	public TextMesh textMeshLineTwo;
	Vector3 originalScale;
	public AudioClip sfx;

	public bool isPlaying;
	static Queue<string> waiting = new Queue<string>();

	void Awake () {
		instance = this;

		originalScale = transform.localScale;
		spriteRenderer = GetComponent<SpriteRenderer>();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// songName also picks the case: "HighScore" and "EPIC" choose fixed texts, and any other value
	/// is shown as the unlocked theme's name. Awake must already have set instance.
	/// </summary>
	public static void Play (string songName)
	{
		if (instance.isPlaying) {
			waiting.Enqueue(songName);
			return;
		}
		instance.gameObject.SetActive(true);

		if (songName == "HighScore") {
			instance.textMeshLineOne.text = " ";
			instance.textMeshLineTwo.text = AssetHolder.GetTextValue("New Record");
		} else if (songName == "EPIC"){
			instance.textMeshLineOne.text = "300 points!";
			instance.textMeshLineTwo.text = "EPIC Badge";
		} else {
			instance.textMeshLineOne.text = AssetHolder.GetTextValue("Theme Unlocked");
			instance.textMeshLineTwo.text = songName;
		}

		instance.StartCoroutine(instance.ShowAnimation());
		instance.StartCoroutine(instance.ColorAnimation());
	}

	/// <summary>
	/// A 0.05-wide bar grows to full height in 0.2 s, widens to full width in 0.4 s, holds for 1.4
	/// s, flattens in 0.3 s and narrows to nothing in 0.2 s, about 2.5 s in all.
	/// </summary>
	public IEnumerator ShowAnimation ()
	{
		Sfx.player.PlaySFX(instance.sfx);
		textMeshLineTwo.color = Color.white;
		transform.localScale = Vector3.zero;
		isPlaying = true;

		float progress = 0;
		float duration = 0.2f;
		float v = (1f / duration);

		while (progress < 1) {
			// With duration 0.2, v is 5, so at 60 fps and timeScale 1 each frame adds about 0.083
			// and the loop ends after 12 frames.
			progress += Time.deltaTime * v / Time.timeScale;
			float easeProgress = DG.Tweening.DOVirtual.EasedValue(0f, 1f, progress, DG.Tweening.Ease.OutCirc);

			transform.localScale = new Vector3(0.05f, easeProgress * originalScale.y, 1);
			yield return null;
		}

		progress = 0;
		duration = 0.4f;
		v = (1f / duration);

		while (progress < 1) {
			progress += Time.deltaTime * v / Time.timeScale;
			float easeProgress = DG.Tweening.DOVirtual.EasedValue(0f, 1f, progress, DG.Tweening.Ease.InOutCubic);
			transform.localScale = new Vector3(Mathf.Lerp(0.05f, originalScale.x, easeProgress), originalScale.y, 1);
			yield return null;
		}

		yield return new WaitForSeconds(1.4f);

		progress = 0;
		duration = 0.3f;
		v = (1f / duration);

		while (progress < 1) {
			progress += Time.deltaTime * v / Time.timeScale;
			float easeProgress = DG.Tweening.DOVirtual.EasedValue(0f, 1f, progress, DG.Tweening.Ease.InOutCubic);
		
			transform.localScale = new Vector3(originalScale.x, Mathf.Lerp(originalScale.y, -0.05f, easeProgress), 1);
			yield return null;
		}

		progress = 0;
		duration = 0.2f;
		v = (1f / duration);

		while (progress < 1) {
			progress += Time.deltaTime * v / Time.timeScale;
			float easeProgress = DG.Tweening.DOVirtual.EasedValue(1f, 0f, progress, DG.Tweening.Ease.InOutCubic);
			
			transform.localScale = new Vector3(originalScale.x * easeProgress, -0.05f, 1);
			yield return null;
		}

		gameObject.SetActive(false);
		isPlaying = false;
		if (waiting.Count > 0)
			Play(waiting.Dequeue());
	}

	IEnumerator ColorAnimation ()
	{
		// This 0.2 s wait lines the flash up with the end of the first ShowAnimation stage.
		yield return new WaitForSeconds(0.2f);

		float progress = 0;
		float duration = 0.55f;
		float v = (1f / duration);

		while (progress < 1) {
			progress += Time.deltaTime * v / Time.timeScale;
			float easeProgress = DG.Tweening.DOVirtual.EasedValue(0f, 1f, progress, DG.Tweening.Ease.InOutSine);

			spriteRenderer.color = Color.Lerp(Color.white, new Color(0, 0, 0, 0.5f), easeProgress);
			textMeshLineTwo.color = Color.Lerp(Color.clear, Color.white, easeProgress);
			yield return null;
		}

		yield return new WaitForSeconds(1f);

		progress = 0;
		duration = 0.75f;
		v = (1f / duration);

		while (progress < 1) {
			progress += Time.deltaTime * v / Time.timeScale;
			float easeProgress = DG.Tweening.DOVirtual.EasedValue(0f, 1f, progress, DG.Tweening.Ease.InOutCubic);
			
			spriteRenderer.color = Color.Lerp(new Color(0, 0, 0, 0.5f) , Color.white, easeProgress);
			yield return null;
		}
	}
}
