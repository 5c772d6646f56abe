/*
 * A static store for play statistics and trophy flags, both saved to PlayerPrefs under their enum
 * names. Initialize must run first to size and load the arrays. Each SetDataValue or AddDataValue
 * call writes a statistic and rechecks every trophy. A trophy whose condition holds is set to 1
 * and saved, then announced through TrophyHint and, except for the first trophy, queued in
 * trophiesReadyToUnlock. The last trophy needs the other eight and also grants the badge flag.
 */
using UnityEngine;
using DG;
using System.Collections.Generic;

public class TrophyManager : MonoBehaviour {

	/// <summary>
	/// Indexed by DataType; DataCount only sizes the array and is not a statistic.
	/// </summary>
	public static int[] dataCollector;
	public enum DataType {
		TotalScores,
		TotalHotSpots,
		HotSpotsInOneGame,
		ScoreInOneGame,
		TotalPlayTimes,
		ExactHundred,
		WithOutBoost,
		AllAchieveMent,
		DataCount
	}

	public enum CompareMethod {
		Less,
		LessEqual,
		Equal,
		GreaterEqual,
		Greater,
	}

	/// <summary>
	/// One entry per TrophyGift: 1 is unlocked, 0 locked.
	/// </summary>
	public static int[] trophies;

	public enum TrophyGift
	{
		Lights,
		LevelOne,
		WhoYouAre,
		Apocalypse,
		HonestyNTime,
		DoesntMatter,
		StarDrive,
		LGND,
		LevelFour,
		TrophyCount
	}

	/// <summary>
	/// Filled by CheckTrophy; nothing in this class removes entries.
	/// </summary>
	public static List<int> trophiesReadyToUnlock = new List<int>();

	/// <summary>
	/// Sets every flag to 1, gives each statistic a value that meets its condition, and runs the
	/// checks at score 100 and then 200 before reloading the title. All flags are 1 by the time the
	/// checks run, so they return early.
	/// </summary>
	public static void UnlockAll()
	{
		for(int i =0; i<trophies.Length;i++)
		{
			trophies[i]=1;

		}

		SetDataValue(DataType.TotalScores,10000);
		SetDataValue(DataType.TotalPlayTimes,100);
		SetDataValue(DataType.TotalHotSpots,50);
		SetDataValue(DataType.ExactHundred,100);
		SetDataValue(DataType.HotSpotsInOneGame,5);
		SetDataValue(DataType.WithOutBoost,50);

		LevelDesign.score	= 100;
		CheckTrophyAll();

		LevelDesign.score	= 200;
		SetDataValue(DataType.ScoreInOneGame,200);
		CheckTrophyAll();

		ScenePreloader.LoadScene("Title");
	}

	/// <summary>
	/// Same as UnlockAll except the total play count is 99, one below the 100 that WhoYouAre
	/// compares against.
	/// </summary>
	public static void UnlockNearAll()
	{
		for(int i =0; i<trophies.Length;i++)
		{
			trophies[i]=1;

		}

		SetDataValue(DataType.TotalScores,10000);
		SetDataValue(DataType.TotalPlayTimes,99);
		SetDataValue(DataType.TotalHotSpots,50);
		SetDataValue(DataType.ExactHundred,100);
		SetDataValue(DataType.HotSpotsInOneGame,5);
		SetDataValue(DataType.WithOutBoost,50);

		LevelDesign.score	= 100;
		CheckTrophyAll();

		LevelDesign.score	= 200;
		SetDataValue(DataType.ScoreInOneGame,200);
		CheckTrophyAll();

		ScenePreloader.LoadScene("Title");
	}

	/// <summary>
	/// Missing keys load as 0, so a fresh install starts with all trophies locked and all counts at
	/// zero.
	/// </summary>
	public static void Initialize()
	{
		dataCollector = new int[(int)DataType.DataCount];
		trophies = new int[(int)TrophyGift.TrophyCount];

		for(int i =0; i< trophies.Length; i++)
		{
			TrophyGift id = (TrophyGift)i;
			string key = id.ToString();
			trophies[i] = PlayerPrefs.GetInt(key,0);
		}

		for(int i =0; i< dataCollector.Length; i++)
		{
			DataType type = (DataType)i;
			string key = type.ToString();
			dataCollector[i] = PlayerPrefs.GetInt(key,0);
		}
	}

	/// <summary>
	/// Overwrites one statistic, saves it and rechecks all trophies.
	/// </summary>
	public static void SetDataValue(DataType dataType, int value)
	{
		int i = (int)dataType;
		dataCollector[i] = value;
		PlayerPrefs.SetInt(dataType.ToString(),dataCollector[i]);
		CheckTrophyAll();
	}

	/// <summary>
	/// Adds to the stored value, e.g. TotalScores 120 plus 30 saves 150, then rechecks.
	/// </summary>
	public static void AddDataValue(DataType dataType, int value)
	{
		int i = (int)dataType;
		dataCollector[(int)dataType]+=value;
		PlayerPrefs.SetInt(dataType.ToString(),dataCollector[i]);
		CheckTrophyAll();
	}

	/// <summary>
	/// Passing true unlocks matching trophies silently, without a hint or a queue entry.
	/// </summary>
	public static void CheckTrophyAll(bool isIgnoreRecord = false)
	{
		for(int i = 0; i< (int)TrophyGift.TrophyCount;i++)
		{
			CheckTrophy(i, isIgnoreRecord);
		}
	}

	private static void CheckTrophy(int id, bool isIgnoreRecord = false)
	{
		// Trophies already unlocked are skipped, so each one unlocks and is announced at most once
		// per saved state.
		if (trophies[id] == 1) {

			return;
		}

		TrophyGift song =  (TrophyGift)id;
		// After the early return the flag is never 1 here, so this is always true.
		bool isConditionFill = isIgnoreRecord ? true : trophies[id] != 1;

		string title = string.Empty;

		if( isConditionFill) {

			switch(song)
			{
			case TrophyGift.Lights:
				// A count of 0 or more passes, so this trophy unlocks on the first check when
				// counts are not negative.
				isConditionFill = CompareCondition(TrophyGift.Lights,DataType.TotalPlayTimes,0, CompareMethod.GreaterEqual);
				title = "Light";
				break;
			case TrophyGift.LevelOne:
				isConditionFill = CompareCondition(TrophyGift.LevelOne,DataType.ScoreInOneGame,50, CompareMethod.GreaterEqual);
				title = "Level One";
				break;
			case TrophyGift.WhoYouAre:
				isConditionFill = CompareCondition(TrophyGift.WhoYouAre,DataType.TotalPlayTimes,100, CompareMethod.GreaterEqual);
				title = "Who Your Are";
				break;
			case TrophyGift.Apocalypse:
				isConditionFill = CompareCondition(TrophyGift.Apocalypse,DataType.HotSpotsInOneGame,5, CompareMethod.GreaterEqual);
				title = "Apocalypse";
				break;
			case TrophyGift.HonestyNTime:
				isConditionFill = CompareCondition(TrophyGift.HonestyNTime,DataType.ScoreInOneGame,150, CompareMethod.GreaterEqual);
				title = "Honesty & Time";
				break;
			case TrophyGift.DoesntMatter:
				// ExactHundred must equal 100 exactly; 99 or 101 both fail.
				isConditionFill = CompareCondition(TrophyGift.DoesntMatter,DataType.ExactHundred,100, CompareMethod.Equal);
				title = "Doesn't Matter";
				break;
			case TrophyGift.StarDrive:
				isConditionFill = CompareCondition(TrophyGift.StarDrive,DataType.WithOutBoost,50, CompareMethod.GreaterEqual);
				title = "StarDrive";
				break;
			case TrophyGift.LGND:
				isConditionFill = CompareCondition(TrophyGift.LGND,DataType.ScoreInOneGame,200, CompareMethod.GreaterEqual);
				title = "LΞGΞND";
				break;
			case TrophyGift.LevelFour:

				// Counts only slots 0 to 7, which leaves out LevelFour itself, and all eight must
				// be set; seven gives 7 and fails.
				int trophyCounter = 0;
				for (int i =0; i<trophies.Length-1; i++)
				{
					if (trophies[i] == 1)
					{
						trophyCounter++;
					}

				}

				isConditionFill = trophyCounter >= 8;

				if (isConditionFill)
				{
					NoMoreAds();
					PlayerPrefs.SetInt(TrophyGift.LevelFour.ToString(),1);
					// Index 8 is LevelFour's place in TrophyGift.
					trophies[8] = 1;

				}
				else if (trophies[8] == 1)
				{
					isConditionFill = false;
				}

				title = "Level Four";
				break;
			default:
				break;
			}

			if( isConditionFill)
			{
				if(!isIgnoreRecord)
					{
					TrophyHint.Play(title);
					// Trophy 0 (Lights) shows a hint but is not queued.
					if(id != 0)
						trophiesReadyToUnlock.Add(id);

				}
			}
		}
	}

	/// <summary>
	/// Compares the statistic against compareValue; on success it sets and saves the trophy flag
	/// itself before returning true.
	/// </summary>
	public static bool CompareCondition(TrophyGift song,DataType type, int compareValue, CompareMethod compareMethod)
	{
		int i = (int)song;
		if (Compare (dataCollector [(int)type], compareValue, compareMethod)) {
			trophies [i] = 1;
			PlayerPrefs.SetInt (song.ToString (), trophies [i]);

			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns whether a relates to b by the method, e.g. Compare(5, 5, LessEqual) is true and
	/// Compare(5, 5, Less) is false; an unknown method gives false.
	/// </summary>
	public static bool Compare(int a,int b, CompareMethod compareMethod) {
		switch (compareMethod) {
		case CompareMethod.Less:
			if (a < b)
				return true;
			break;

		case CompareMethod.LessEqual:
			if (a <= b)
				return true;
			break;

		case CompareMethod.Equal:
			if (a == b)
				return true;
			break;

		case CompareMethod.GreaterEqual:
			if (a >= b)
				return true;
			break;

		case CompareMethod.Greater:
			if (a > b)
				return true;
			break;

		default:
			return false;

		}

		return false;
	}


	/// <summary>
	/// Deletes every PlayerPrefs key, including ones kept by other classes such as Rated and
	/// IsGetBadge, then reloads zeros.
	/// </summary>
	public static void ClearStorage()
	{
		PlayerPrefs.DeleteAll ();

		Initialize ();
	}

	/// <summary>
	/// Shows the badge hint and sets IsGetBadge only the first time; later calls do nothing.
	/// </summary>
	public static void NoMoreAds()
	{
		if(PlayerPrefs.GetInt("IsGetBadge",0) == 0)
		{
			TrophyHint.Play("EPIC");
			Debug.Log("NoMoreADDD");
			PlayerPrefs.SetInt("IsGetBadge",1);
		}
	}


}
