/*
 * Runs a song scene: shows the Play screen, starts the tutorial hint, and at the end records the
 * game and returns to the title.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	public static GameController script;
	public static bool isInterrupted;

	public TutorialText tutorialText;

	void Awake ()
	{
		script = this;
	}

	void Start ()
	{
		UIManager.SwitchUI(UIType.Play, (int)GameState.Playing);
		Music.player.filter.enabled = false;
		tutorialText.Init();
	}

	public void OnGameOver ()
	{
		TrophyManager.AddDataValue(TrophyManager.DataType.TotalPlayTimes, 1);
		TrophyManager.SetDataValue(TrophyManager.DataType.ScoreInOneGame, LevelDesign.score);

		if (LevelDesign.score > PlayerPrefs.GetInt("Score", 0)) {
			PlayerPrefs.SetInt("Score", LevelDesign.score);
			TitleScore.isTopScored = true;
		}

		ScenePreloader.LoadScene("Title");
	}
}
