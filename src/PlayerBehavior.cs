/*
 * The player of the title and song scenes. InitPerformer picks up the Performer beside it.
 */
using UnityEngine;

public class PlayerBehavior : MonoBehaviour {

	public static PlayerBehavior instance;
	public static Performer performer;

	public bool isFocus = true;
	public bool isInAir;

	void Awake ()
	{
		instance = this;
	}

	public void InitPerformer ()
	{
		performer = GetComponent<Performer>();
	}
}
