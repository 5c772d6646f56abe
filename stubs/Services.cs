/*
 * Stand-ins for the outside services (not rebuilt): Unity Ads, Unity Analytics, the Android native
 * dialogs and the Google Play plug-in. They print what a player would see. A dialog stays open until
 * the host answers it (the host's side: AndroidDialog.open and Answer).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements {

public static class Advertisement {
	public static bool isSupported => true;
	public static bool isInitialized { get; private set; }

	public static void Initialize (string gameId, bool testMode)
	{
		isInitialized = true;
		Console.WriteLine($"ads initialized for game {gameId}" + (testMode ? " in test mode" : ""));
	}

	public static bool IsReady () => isInitialized;

	public static void Show () => Console.WriteLine("ad shown");
}
}

namespace UnityEngine.Analytics {

public static class Analytics {
	public static void CustomEvent (string customEventName, IDictionary<string, object> eventData) =>
		Console.WriteLine($"analytics {customEventName} " + string.Join(" ", eventData.Select(p => $"{p.Key}={p.Value}")));
}
}

public enum AndroidDialogResult { YES, NO, RATED, REMIND, DECLINED }

public class AndroidDialog {
	public static AndroidDialog open;
	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidDialog Create (string title, string message, string yes, string no) => Open(new AndroidDialog(), $"{title} {message} [{yes}] [{no}]");

	protected static T Open<T> (T dialog, string text) where T : AndroidDialog
	{
		Console.WriteLine("dialog: " + text);
		open = dialog;
		return dialog;
	}

	public void Answer (AndroidDialogResult result)
	{
		open = null;
		ActionComplete?.Invoke(result);
	}
}

public class AndroidRateUsPopUp : AndroidDialog {
	public static AndroidRateUsPopUp Create (string title, string message, string url) => Open(new AndroidRateUsPopUp(), $"{title} {message} [RATED] [REMIND] [DECLINED]");
}

public class GooglePlayResult {
	public string Message;
}

public class GP_LeaderboardResult : GooglePlayResult {}

public static class GooglePlayManager {
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
}
