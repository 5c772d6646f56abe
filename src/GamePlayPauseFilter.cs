/*
 * A pause overlay with static pause and resume entry points. PauseGame puts the play UI in its
 * pause state, stops player input and camera shake, turns on the music filter and starts the
 * overlay coroutine on the registered instance. The coroutine tints the child sprites and backdrop
 * while play is stopped, then fades them until Time.timeScale rounds to 1 and switches the UI back
 * to playing. Tapping the overlay resumes.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class GamePlayPauseFilter : UIButton {

	/// <summary>
	/// Set in Awake; PauseGame goes through it, so an overlay must have woken before a pause.
	/// </summary>
	private static GamePlayPauseFilter instance;
	private SpriteRenderer filter;

	public SpriteRenderer playButton;

	private SpriteRenderer[] sprites;
	/// <summary>
	/// Kept per child so the tint preserves each sprite's own alpha.
	/// </summary>
	private Color[] spriteDefaultColor;

	public override void Released () {
		ResumeGame();
	}


	void Awake () {
		instance =this;
		filter = GetComponent<SpriteRenderer>();
		sprites = GetComponentsInChildren<SpriteRenderer>();

		spriteDefaultColor = new Color[sprites.Length];
		for(int i = 0; i< sprites.Length;i++)
		{
			spriteDefaultColor[i]= sprites[i].color;
		}

}

	public void Play()
	{
		StartCoroutine(fadeOut());
	}

	IEnumerator fadeOut()
	{

		// Pause phase: each frame moves every child sprite 20% toward the theme colour, and the
		// backdrop copies the camera background at 0.8 alpha.
		while(!PlayerController.Playable)
		{
			Color to = new Color(ColorChanger.instance.colorC.r, ColorChanger.instance.colorC.g, ColorChanger.instance.colorC.b,0.6f);

			for(int i = 0; i< sprites.Length;i++)
			{
				sprites[i].color = Color.Lerp(sprites[i].color, new Color(to.r, to.g, to.b,spriteDefaultColor[i].a),0.2f);
			}

			Color bg = Camera.main.backgroundColor;
			filter.color = new Color(bg.r,bg.g,bg.b,0.8f);
			yield return null;
		}

		// Fade phase ends when time scale rounds to 1 at two decimals, e.g. 0.996 gives round(0.4)
		// = 0 and stops.
		while(Mathf.Round(100 * (1 - Time.timeScale)) != 0)
		{

			for(int i = 0; i< sprites.Length;i++)
			{
				sprites[i].color = new Color(ColorChanger.instance.colorC.r, ColorChanger.instance.colorC.g, ColorChanger.instance.colorC.b,Mathf.Lerp(sprites[i].color.a,0,Time.timeScale));
			}
			Color bg = Camera.main.backgroundColor;
			// Backdrop alpha shrinks as time scale grows, e.g. 0.4 at a time scale of 0.5.
			filter.color = new Color(bg.r,bg.g,bg.b,Mathf.Lerp(0.8f,0,Time.timeScale));
			yield return null;
		}

		UIManager.SwitchUI(UIType.Play, (int)GameState.Playing);

	}

	public static void PauseGame()
	{

		UIManager.SwitchUI(UIType.Play, (int)GameState.Pause);
		PlayerController.Playable = false;
		PlayerBehavior.instance.isFocus = false;
		CameraShake.script.enabled = false;
		Music.player.filter.enabled =true;

		instance.Play();

	}

	/// <summary>
	/// Restores input, focus and shake only; the UI returns to playing when the overlay coroutine
	/// finishes its fade.
	/// </summary>
	public static void ResumeGame()
	{
		PlayerController.Playable = true;
		PlayerBehavior.instance.isFocus = true;
		CameraShake.script.enabled = true;
	}

	public override float StartAnimation (float progress) {

		EaseInfo easeInfo = new EaseInfo(0.3f,Ease.OutSine,1.7f);
		EaseResult result = easeInfo.GenerateValue(progress);

		progress = result.progress;
		// Scale stays between 70% and 100% of the rest size, e.g. an eased value of 0.5 gives 85%.
		transform.localScale =  initScale * 0.7f + initScale * 0.3f *  result.value;
		return progress;
	}


}
