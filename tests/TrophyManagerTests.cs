/*
 * Checks the trophy rules: loading from PlayerPrefs, comparison, unlocking at thresholds, the
 * all-trophies badge and clearing. Each test begins in a freshly started game, so the pop-up that
 * unlocks call is present.
 */
using UnityEngine;
using Xunit;
using static TrophyManager;

// The trophy rules, run inside a started game, where the pop-up they call is present.
public class TrophyManagerTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets a fresh game, and the queue is
	/// emptied so it only holds that test's unlocks.
	/// </summary>
	public TrophyManagerTests ()
	{
		Play.Run();
		trophiesReadyToUnlock.Clear();
	}

	[Fact]
	public void InitializeReadsTrophiesAndDataFromPlayerPrefs ()
	{
		// Trophies are read under their trophy names and counters under their data-type names.
		PlayerPrefs.SetInt("LGND", 1);
		PlayerPrefs.SetInt("TotalHotSpots", 7);
		Initialize();
		Assert.Equal(1, trophies[(int)TrophyGift.LGND]);
		Assert.Equal(0, trophies[(int)TrophyGift.LevelOne]);
		Assert.Equal(7, dataCollector[(int)DataType.TotalHotSpots]);
	}

	[Theory]
	[InlineData(CompareMethod.Less, 1, true)]
	[InlineData(CompareMethod.Less, 2, false)]
	[InlineData(CompareMethod.LessEqual, 2, true)]
	[InlineData(CompareMethod.LessEqual, 3, false)]
	[InlineData(CompareMethod.Equal, 2, true)]
	[InlineData(CompareMethod.Equal, 3, false)]
	[InlineData(CompareMethod.GreaterEqual, 2, true)]
	[InlineData(CompareMethod.GreaterEqual, 1, false)]
	[InlineData(CompareMethod.Greater, 3, true)]
	[InlineData(CompareMethod.Greater, 2, false)]
	public void CompareAppliesEachMethodAgainstTheTarget (CompareMethod method, int value, bool expected)
	{
		// The target is always 2: Less passes for 1, LessEqual and GreaterEqual for 2, Greater for
		// 3.
		Assert.Equal(expected, Compare(value, 2, method));
	}

	[Fact]
	public void SetDataValueUnlocksAtTheThresholdSavesAndQueuesTheSong ()
	{
		SetDataValue(DataType.ScoreInOneGame, 49);
		Assert.Equal(0, trophies[(int)TrophyGift.LevelOne]);
		// 49 is below the threshold; 50 unlocks Level One, saves both the trophy and the value,
		// and queues it for the hint.
		SetDataValue(DataType.ScoreInOneGame, 50);
		Assert.Equal(1, trophies[(int)TrophyGift.LevelOne]);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOne"));
		Assert.Equal(50, PlayerPrefs.GetInt("ScoreInOneGame"));
		Assert.Equal(new[] { (int)TrophyGift.LevelOne }, trophiesReadyToUnlock);
		Play.Then("wait 3");  // it waits for the start's Light pop-up to end
		Assert.Equal("Level One", TrophyHint.instance.textMeshLineTwo.text);
	}

	[Fact]
	public void EqualTrophyUnlocksOnlyOnTheExactValue ()
	{
		// Only an exact 100 counts, so 101 unlocks nothing.
		SetDataValue(DataType.ExactHundred, 101);
		Assert.Equal(0, trophies[(int)TrophyGift.DoesntMatter]);
		SetDataValue(DataType.ExactHundred, 100);
		Assert.Equal(1, trophies[(int)TrophyGift.DoesntMatter]);
	}

	[Fact]
	public void AddDataValueAccumulatesTowardTheTrophy ()
	{
		// 98 plus 1 is 99, still short; one more reaches 100 and unlocks the trophy.
		SetDataValue(DataType.TotalPlayTimes, 98);
		AddDataValue(DataType.TotalPlayTimes, 1);
		Assert.Equal(0, trophies[(int)TrophyGift.WhoYouAre]);
		AddDataValue(DataType.TotalPlayTimes, 1);
		Assert.Equal(100, PlayerPrefs.GetInt("TotalPlayTimes"));
		Assert.Equal(1, trophies[(int)TrophyGift.WhoYouAre]);
	}

	[Fact]
	public void EightTrophiesGiveLevelFourAndTheEpicBadgeOnce ()
	{
		// Seven trophies are not enough for Level Four or the badge.
		for (int i = 0; i < 7; i++)
			trophies[i] = 1;
		CheckTrophyAll();
		Assert.Equal(0, trophies[(int)TrophyGift.LevelFour]);
		Assert.False(AdsManager.NoAds);

		// A score of 200 brings the count to eight, so Level Four is set, saved, queued, and the
		// badge pref becomes 1.
		SetDataValue(DataType.ScoreInOneGame, 200);
		Assert.Equal(1, trophies[(int)TrophyGift.LevelFour]);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelFour"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsGetBadge"));
		Assert.Contains((int)TrophyGift.LevelFour, trophiesReadyToUnlock);
		// A badge pref of 2 is left as it is.
		PlayerPrefs.SetInt("IsGetBadge", 2);
		NoMoreAds();
		Assert.Equal(2, PlayerPrefs.GetInt("IsGetBadge"));
	}

	[Fact]
	public void ClearStorageForgetsTrophiesDataAndPrefs ()
	{
		SetDataValue(DataType.ScoreInOneGame, 200);
		PlayerPrefs.SetInt("Score", 200);
		// Clearing also deletes prefs that no trophy owns, such as the best score.
		ClearStorage();
		Assert.All(trophies, t => Assert.Equal(0, t));
		Assert.All(dataCollector, d => Assert.Equal(0, d));
		Assert.False(PlayerPrefs.HasKey("Score"));
	}
}
