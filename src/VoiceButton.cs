/*
 * Releasing toggles voice mute; each frame the sprite follows the voice mute flag, so it also
 * reflects changes made elsewhere.
 */
using UnityEngine;

public class VoiceButton : UIButton {

	public Sprite muted;
	public Sprite notMuted;
	
	private SpriteRenderer spriteRenderer;
	
	
	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	public override void Released () {
		base.Released();
		Sfx.player.SwitchMuteVoice();
	}
	
	
	void Update () {
		if(Sfx.player.isMuteVoice)
		{
			spriteRenderer.sprite = muted;
		}
		else
		{
			spriteRenderer.sprite = notMuted;
		}
	}
}
