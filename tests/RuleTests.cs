/*
 * Checks the rules, branches and error paths that the jobs rely on, inside a started game. Each
 * test calls Run first, so it begins from a fresh process state and a booted host. It then sets
 * engine or game statics directly, calls the code under test, and checks printed output, found
 * objects or saved prefs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The rules, branches and error paths that the jobs rest on, inside a started game.
public class RuleTests {

	[Fact]
	public void SwitchUIShowsOnlyTheCurrentScreenAndLayerOnceInitialised ()
	{
		Run("wait 1");
		// The screen and layer are given together, so only the pause filter is shown; the
		// layer-only overload then keeps the Play screen and shows its pause button.
		UIManager.SwitchUI(UIType.Play, (int)GameState.Pause);
		Assert.NotNull(GameObject.Find("PauseFilter"));
		Assert.Null(GameObject.Find("PauseButton"));
		Assert.Null(GameObject.Find("TitleOption"));
		UIManager.SwitchUI((int)GameState.Playing);
		Assert.Equal(UIType.Play, UIManager.currentState);
		Assert.NotNull(GameObject.Find("PauseButton"));
		// With the assets marked as not initialised, the switch request is ignored and the screen
		// stays Play.
		AssetHolder.isInitialized = false;
		UIManager.SwitchUI(UIType.Title);
		Assert.Equal(UIType.Play, UIManager.currentState);
	}

	[Fact]
	public void TapsReachAButtonOnlyOnItsOwnLayer ()
	{
		Run("wait 1");
		LevelDesign.score = 200;
		Then("tap TitleOption", "wait 1", "tap CreditsButton", "wait 1");
		// On layer 1 the credits back button gets no tap, so no title scene loads; back on layer 0
		// the same tap loads the title.
		UIManager.SwitchUI(1);
		Assert.DoesNotContain("scene Title", Then("tap CreditsBack", "wait 0.5"));
		UIManager.SwitchUI(0);
		Assert.Contains("scene Title loaded", Then("tap CreditsBack", "wait 0.5"));
	}

	[Fact]
	public void ButtonsKeepTheirOffsetFromTheScreenEdgeUnlessTheyIgnoreIt ()
	{
		Run("wait 1");
		// Left and right buttons land at mirrored x values, while the button that ignores the
		// screen gets its own position.
		AssetHolder.screenRatioAdjust = 1.2f;
		GameObject.Find("HighScoreButton").GetComponent<UIButton>().isIgnoreScreen = true;
		UIManager.SwitchUI(UIType.Title);
		Assert.Equal(2.7f, GameObject.Find("TitleOption").transform.localPosition.x, 3);
		Assert.Equal(-2.7f, GameObject.Find("TrophyButton").transform.localPosition.x, 3);
		Assert.Equal(-1.1f, GameObject.Find("HighScoreButton").transform.localPosition.x, 3);
	}

	[Fact]
	public void AdsCountDownShowAnAdAtZeroAndStopWithTheBadge ()
	{
		Run();
		AdsManager.Init();
		// Two calls only count down, to 1; the third reaches zero, prints the ad and resets the
		// countdown to 3.
		Assert.Equal("", Printed(() => { AdsManager.CallAds(); AdsManager.CallAds(); }));
		Assert.Equal(1, AdsManager.AdsCD);
		Assert.Equal("ad shown\n", Printed(AdsManager.CallAds));
		Assert.Equal(3, AdsManager.AdsCD);
		// Once the badge pref is 2, the call leaves the countdown unchanged.
		PlayerPrefs.SetInt("IsGetBadge", 2);
		AdsManager.CallAds();
		Assert.Equal(3, AdsManager.AdsCD);
	}

	[Theory]
	[InlineData(74, false, 0, false)]
	[InlineData(75, false, 0, true)]
	[InlineData(80, true, 0, false)]
	[InlineData(80, false, 3, false)]
	public void TitleAsksForARatingAfterARecordOf75UnlessRatedOrWaiting (int score, bool rated, int coolDown, bool asks)
	{
		Run("wait 1");
		if (rated)
			PlayerPrefs.SetInt("Rated", 1);
		TitleCam.rateCoolDown = coolDown;
		LevelDesign.score = score;
		// The rating dialog only appears once the game ends and the title returns, so the game is
		// played and then given eight seconds.
		var o = Then(With(Game, "wait 8"));
		Assert.Equal(asks, o.Contains("dialog: Like this game?"));
		// When it asks, the cooldown is kept; otherwise it drops by one but not below zero, so 3
		// becomes 2.
		Assert.Equal(asks ? coolDown : Math.Max(coolDown - 1, 0), TitleCam.rateCoolDown);
	}

	[Fact]
	public void SongsWrapAroundAndRandomPicksOnlyUnlockedOnes ()
	{
		Run();
		// Printed captures the console output and fails on any exception text.
		Printed(() => {
			Music.player.SetSong(9);
			// Moving on from 9 wraps to 1, and moving back from 1 wraps to 9.
			Music.player.NextSong();
			Assert.Equal(1, Music.player.que);
			Music.player.PreviousSong();
			Assert.Equal(9, Music.player.que);
			// With trophy 4 set, sixty random picks only ever land on songs 1 and 5.
			TrophyManager.trophies[4] = 1;
			var picked = Enumerable.Range(0, 60).Select(_ => {
				Music.player.RandomSong();
				return Music.player.que;
			}).Distinct().OrderBy(q => q);
			Assert.Equal(new[] { 1, 5 }, picked);
		});
	}

	[Fact]
	public void GameOverCountsTheGameAndKeepsOnlyABetterScore ()
	{
		Run("wait 1", "key Space", "wait 1");
		PlayerPrefs.SetInt("Score", 50);
		LevelDesign.score = 50;
		// A score equal to the saved one is not a record, but it is still stored as the score in
		// one game.
		GameController.script.OnGameOver();
		Assert.False(TitleScore.isTopScored);
		Assert.Equal(50, PlayerPrefs.GetInt("ScoreInOneGame"));
		LevelDesign.score = 51;
		GameController.script.OnGameOver();
		Assert.True(TitleScore.isTopScored);
		Assert.Equal(51, PlayerPrefs.GetInt("Score"));
		// Both game-over calls count as games played.
		Assert.Equal(2, PlayerPrefs.GetInt("TotalPlayTimes"));
	}
}
