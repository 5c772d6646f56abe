/*
 * Releasing toggles music mute; each frame the sprite is chosen from the player's mute flag, so it
 * also follows changes made elsewhere.
 */
using UnityEngine;

public class MusicButton : UIButton {
	public Sprite muted;
	public Sprite notMuted;
	
	private SpriteRenderer spriteRenderer;


	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	public override void Released () {
		base.Released();
		Music.player.SwitchMute();
	}

	void Update () {
		if(Music.player.isMute)
		{
			spriteRenderer.sprite = muted;
		}
		else
		{
			spriteRenderer.sprite = notMuted;
		}
	}
}
