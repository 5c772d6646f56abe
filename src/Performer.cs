/*
 * The voice clips of the performer on the player object.
 */
using UnityEngine;

public class Performer : MonoBehaviour {

	public AudioClip gameTitleVoice;
	public AudioClip[] gameStartVoice;
	public AudioClip[] highScoreVoice;
}
