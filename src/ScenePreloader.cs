/*
 * Starts loading a scene and keeps the operation, so a caller can hold or allow its activation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class ScenePreloader {

	public static AsyncOperation async;

	public static void LoadScene (string sceneName)
	{
		async = SceneManager.LoadSceneAsync(sceneName);
	}

	public static void LoadScene (int buildIndex)
	{
		async = SceneManager.LoadSceneAsync(buildIndex);
	}
}
