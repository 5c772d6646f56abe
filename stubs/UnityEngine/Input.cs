/*
 * Stand-in for the Unity engine's Input, Time and Screen (not the engine). One pointer drives both
 * touch 0 and mouse button 0; on the frame it lifts, touch 0 is Ended and GetMouseButtonUp(0) is
 * true. SetPointer, PressKey and Screen.SetResolution are the host's side.
 */
namespace UnityEngine {

public enum TouchPhase { Began, Moved, Stationary, Ended }

public enum KeyCode { None, Space, Z, Escape }

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	static bool down, wasDown;
	static Vector3 pointer;
	static KeyCode key;

	/// <summary>The host's side: puts the pointer down at a screen point, or lifts it.</summary>
	public static void SetPointer (bool isDown, Vector2 screenPoint)
	{
		down = isDown;
		pointer = screenPoint;
	}

	/// <summary>The host's side: the key is down during the next frame.</summary>
	public static void PressKey (KeyCode k) => key = k;

	internal static void EndFrame ()
	{
		wasDown = down;
		key = KeyCode.None;
	}

	public static int touchCount => down || wasDown ? 1 : 0;
	public static Vector3 mousePosition => pointer;

	public static Touch GetTouch (int index) => new Touch {
		position = pointer,
		phase = !down ? TouchPhase.Ended : wasDown ? TouchPhase.Stationary : TouchPhase.Began,
	};

	public static bool GetMouseButton (int button) => down;
	public static bool GetMouseButtonUp (int button) => wasDown && !down;
	public static bool GetKeyDown (KeyCode k) => key == k;
}

public static class Time {
	public static float timeScale = 1;
	public static float fixedDeltaTime = 0.02f;
	public static float deltaTime { get; private set; }
	public static float time { get; private set; }
	public static int frameCount { get; private set; }

	internal static void Advance ()
	{
		frameCount++;
		deltaTime = timeScale / 60f;
		time += deltaTime;
	}
}

public static class Screen {
	public static int width { get; private set; } = 1080;
	public static int height { get; private set; } = 1920;

	public static void SetResolution (int width, int height, bool fullscreen)
	{
		Screen.width = width;
		Screen.height = height;
	}
}
}
