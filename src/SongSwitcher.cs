/*
 * Shows the current song on the title: its name, and a lock while it is not yet unlocked or its
 * unlock is still to be shown. PlayUnlockVFX shows the unlock.
 */
using UnityEngine;
using System.Collections;

public class SongSwitcher : MonoBehaviour {

	public static SongSwitcher instance;

	public AudioClip unlockSfx;
	public TextMesh songName;
	public SpriteRenderer lockIcon;
	public ParticleSystem unlockPar;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		SwitchSong();
	}

	public void SwitchSong ()
	{
		int id = Music.player.que - 1;
		songName.text = Music.player.songs[id].name;
		lockIcon.enabled = TrophyManager.trophies[id] != 1 || TrophyManager.trophiesReadyToUnlock.Contains(id);
	}

	public IEnumerator PlayUnlockVFX ()
	{
		Sfx.player.PlaySFX(unlockSfx);
		unlockPar.Play();
		yield return new WaitForSeconds(0.5f);
		lockIcon.enabled = false;
	}
}
