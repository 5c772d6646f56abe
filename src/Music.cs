/*
 * Plays the songs. que is the current song, numbered from 1: trophy que-1 unlocks it and song scene
 * que is its level. Next and previous wrap around; RandomSong picks one of the unlocked songs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Music : MonoBehaviour {

	public static Music player;

	public AudioClip[] songs;
	public int que = 1;
	public bool isLoop;
	public bool isMute;

	public AudioSource audioSoruce;
	public AudioLowPassFilter filter;

	void Awake ()
	{
		player = this;
		audioSoruce = GetComponent<AudioSource>();
		filter = GetComponent<AudioLowPassFilter>();
		DontDestroyOnLoad(gameObject);
	}

	public void SetSong (int id)
	{
		que = id;
		audioSoruce.clip = songs[que - 1];
		audioSoruce.Play();
	}

	public void NextSong ()
	{
		SetSong(que % songs.Length + 1);
	}

	public void PreviousSong ()
	{
		SetSong((que + songs.Length - 2) % songs.Length + 1);
	}

	public void RandomSong ()
	{
		var unlocked = new List<int>();
		for (int i = 0; i < songs.Length; i++) {
			if (TrophyManager.trophies[i] == 1)
				unlocked.Add(i + 1);
		}
		if (unlocked.Count > 0)
			SetSong(unlocked[Random.Range(0, unlocked.Count)]);
	}

	public void SwitchMute ()
	{
		isMute = !isMute;
		audioSoruce.mute = isMute;
	}
}
