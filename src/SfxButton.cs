/*
 * Releasing toggles sound effect mute; each frame the sprite follows the effects mute flag, so it
 * also reflects changes made elsewhere.
 */
using UnityEngine;

public class SfxButton : UIButton {

	public Sprite muted;
	public Sprite notMuted;
	
	private SpriteRenderer spriteRenderer;


	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	public override void Released () {
		base.Released();
		Sfx.player.SwitchMuteSFX();
	}

	
	void Update () {
		if(Sfx.player.isMute)
		{
			spriteRenderer.sprite = muted;
		}
		else
		{
			spriteRenderer.sprite = notMuted;
		}
	}
}
