/*
 * Plays sound effects and voices on their own sources, each unless it is muted.
 */
using UnityEngine;

public class Sfx : MonoBehaviour {

	public static Sfx player;

	public AudioSource sfxSource;
	public AudioSource voiceSource;
	public bool isMute;
	public bool isMuteVoice;

	void Awake ()
	{
		player = this;
		DontDestroyOnLoad(gameObject);
	}

	public void PlaySFX (AudioClip clip)
	{
		PlaySFX(clip, 1);
	}

	public void PlaySFX (AudioClip clip, float volume)
	{
		if (!isMute)
			sfxSource.PlayOneShot(clip, volume);
	}

	public void PlayVoice (AudioClip clip)
	{
		if (!isMuteVoice)
			voiceSource.PlayOneShot(clip);
	}

	public void SwitchMuteSFX ()
	{
		isMute = !isMute;
	}

	public void SwitchMuteVoice ()
	{
		isMuteVoice = !isMuteVoice;
	}
}
