/*
 * Stand-in for the Unity engine's scene loading (not the engine). A load that is allowed to
 * activate does so at the start of the next frame: every object that DontDestroyOnLoad did not keep
 * is destroyed, then sceneLoaded fires and the host builds the scene. scenesInBuild is the host's
 * side: the scene names in build order.
 */
using System;

namespace UnityEngine {

public class AsyncOperation : YieldInstruction {
	public bool allowSceneActivation = true;
	internal SceneManagement.Scene scene;
}
}

namespace UnityEngine.SceneManagement {

public enum LoadSceneMode { Single }

public struct Scene {
	public string name;
	public int buildIndex;
}

public static class SceneManager {
	public static string[] scenesInBuild = { };
	public static event Action<Scene, LoadSceneMode> sceneLoaded;
	static Scene active;
	static AsyncOperation pending;

	public static Scene GetActiveScene () => active;

	public static AsyncOperation LoadSceneAsync (string name) => pending = new AsyncOperation {
		scene = new Scene { name = name, buildIndex = Array.IndexOf(scenesInBuild, name) },
	};

	public static AsyncOperation LoadSceneAsync (int buildIndex) => LoadSceneAsync(scenesInBuild[buildIndex]);

	internal static void Activate ()
	{
		if (pending == null || !pending.allowSceneActivation)
			return;
		active = pending.scene;
		pending = null;
		Engine.Unload();
		Console.WriteLine($"scene {active.name} loaded");
		sceneLoaded?.Invoke(active, LoadSceneMode.Single);
	}
}
}
