/*
 * A tap prompt that follows the player at height 2.5 and guides jumps until the score reaches 10.
 * Update reads the player, so Init must run before it. The Tut loop alternates two phases: Idle
 * shows the prompt after a second on the ground, and Air shows it while the player is high above
 * the second platform.
 */
using UnityEngine;
using System.Collections;

public class TutorialText : MonoBehaviour {

	private PlayerBehavior player;
	private bool tutOn = false;
	private SpriteRenderer tap;

	float progress;

	void Awake()
	{
		tap = GetComponent<SpriteRenderer>();
	}

	public void Init()
	{
		player = PlayerBehavior.instance;

		StartCoroutine(Tut());
	}

	void Update () {
		transform.position = new Vector3(player.transform.position.x,2.5f,player.transform.position.z);

		if(tap.enabled)
		{
			// progress cycles from 0 to 1 five times a second; sin(progress * 0.5) runs from 0 to
			// about 0.48, so the scale pulses from 0.4 to about 0.5.
			progress += Time.deltaTime*5;
			progress %= 1;

			tap.transform.localScale = new Vector3(0.4f,0.4f,0.4f) + Vector3.one * 0.2f * Mathf.Sin(progress * 0.5f);
			Color c = ColorChanger.instance.colorA;
			c = c + new Color(Random.Range(-0.3f,0.3f),Random.Range(-0.3f,0.3f),Random.Range(-0.3f,0.3f),0);
			// The colour jitters randomly around the theme colour, with its own alpha in the
			// second half of each cycle and 0.3 in the first.
			if(progress > 0.5f)
				tap.color = c;
			else
				tap.color = new Color(c.r,c.g,c.b,0.3f);
		}
	}

	IEnumerator Tut(){

		while( LevelDesign.score < 10 ) {

			// Air runs only if Idle turned the prompt on, that is, if the player stayed grounded
			// for over a second before jumping.
			yield return StartCoroutine(Idle());

			if (tutOn)
			{
				yield return StartCoroutine(Air());
			}

			yield return null;
		}

		yield break;
	}

	IEnumerator Idle()
	{
		// One-second grace period: the prompt stays hidden unless the player stays grounded past
		// it.
		float idle = 1;

		while(!player.isInAir) {
			idle -= Time.deltaTime;
			if(idle < 0)
			{
				tap.enabled = true;
				tutOn=true;
			}
			else
			{
				tap.enabled = false;
			}
			yield return null;
		}
		tap.enabled = false;
	}

	IEnumerator Air()
	{

		while(player.isInAir) {

			Plat plat = AssetHolder.instance.plats[1];
			bool isColl = false;

			// The player counts as over plats[1] when within half its world width of its centre on
			// x.
			if(Mathf.Abs(plat.transform.position.x - player.transform.position.x) < plat.transform.lossyScale.x * 0.5f)
			{
				isColl = true;
			}

			// Shown only above height 5 while the player is over that platform.
			if(player.transform.position.y > 5 && isColl)
			{
				tap.enabled = true;
			}
			else
			{
				tap.enabled = false;
			}
			yield return null;
		}

		// Clears the flag so the next round again needs a second of idling.
		tutOn=false;
		tap.enabled =false;
	}
}
