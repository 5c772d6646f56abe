/*
 * A menu button whose release only does the base button's work and whose sprite eases toward the
 * theme colour each frame. It also holds a handler that logs the message of a leaderboard score
 * submission.
 */
using UnityEngine;

public class HighScoreButton : UIButton {

	private SpriteRenderer spriteRenderer;

	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer>();

	}

	public override void Released () {
		base.Released();
	}

	/// <summary>
	/// Unsubscribes itself first, so each subscription handles a single result.
	/// </summary>
	private void OnScoreSubmited(GP_LeaderboardResult result) {

		
		GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
		
		string leaderBoardId=  "YOUR_LEADERBOARD_ID";
		
		string str = ((GooglePlayResult)result).Message;
		
		
		Debug.Log("Score Submit Result for leaderboard " + leaderBoardId + " :" + str);
	} 

	public void Update()
	{
		ButtonColor();
	}

	private void ButtonColor() {
		Color orgColor = ColorChanger.instance.colorA;
		orgColor = new Color(orgColor.r, orgColor.g, orgColor.b, 0.5f);
		// At 60 fps about 10% of the gap to the half-alpha theme colour closes each frame.
		Color lerpColor = Color.Lerp(spriteRenderer.color, orgColor, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60));		
		spriteRenderer.color = lerpColor;		
	}
}
