/*
 * Stand-in for the Unity engine's built-in components and services (not the engine): Camera,
 * Physics2D with box colliders and layer masks, renderers, sprites, materials, text, particles,
 * audio, PlayerPrefs (in memory), Debug and Application. Nothing is drawn; what a player would see
 * or hear (a sound played, a log line, quitting) is printed, one line each.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Camera : Behaviour {
	public float orthographicSize = 5;
	public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);

	public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
		.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

	// Orthographic: the screen spans 2 * orthographicSize in height around the camera.
	public Vector3 ScreenToWorldPoint (Vector3 p)
	{
		float unit = 2 * orthographicSize / Screen.height;
		var at = transform.position;
		return new Vector3(at.x + (p.x - Screen.width / 2f) * unit, at.y + (p.y - Screen.height / 2f) * unit, at.z + p.z);
	}

	public Vector3 WorldToScreenPoint (Vector3 p)
	{
		float unit = 2 * orthographicSize / Screen.height;
		var at = transform.position;
		return new Vector3((p.x - at.x) / unit + Screen.width / 2f, (p.y - at.y) / unit + Screen.height / 2f, p.z - at.z);
	}
}

public struct LayerMask {
	static string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
	public int value;

	public static implicit operator int (LayerMask m) => m.value;
	public static implicit operator LayerMask (int v) => new LayerMask { value = v };
	public static int GetMask (params string[] layerNames) => layerNames.Sum(n => 1 << Array.IndexOf(names, n));
}

public class Collider2D : Behaviour {
	internal virtual bool Contains (Vector2 p) => false;
}

public class BoxCollider2D : Collider2D {
	public Vector2 size = new Vector2(1, 1);
	public Vector2 offset;

	internal override bool Contains (Vector2 p)
	{
		var s = transform.lossyScale;
		var c = transform.position + Vector3.Scale(s, offset);
		return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2;
	}
}

public static class Physics2D {
	/// <summary>
	/// The default mask of -1 takes every layer, unlike Unity, whose default leaves out Ignore
	/// Raycast.
	/// </summary>
	public static Collider2D OverlapPoint (Vector2 point, int layerMask = -1) => Engine.objects
		.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
		.Select(o => o.GetComponent<Collider2D>()).FirstOrDefault(c => c != null && c.enabled && c.Contains(point));
}

public class Renderer : Component {
	public bool enabled = true;
	public Material material = new Material();
}

public class SpriteRenderer : Renderer {
	public Color color = Color.white;
	public Sprite sprite;
}

public class Sprite : Object {}

public class Material : Object {
	Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

	public void SetTextureOffset (string property, Vector2 offset) => offsets[property] = offset;
	public Vector2 GetTextureOffset (string property) => offsets.TryGetValue(property, out var o) ? o : Vector2.zero;
}

public class TextMesh : Component {
	public string text = "";
	public Color color = Color.white;
}

public class ParticleSystem : Component {
	public Color startColor = Color.white;
	public bool isPlaying { get; private set; }

	/// <summary>
	/// This only raises isPlaying and nothing lowers it, unlike Unity, where isPlaying turns false
	/// once the system has finished.
	/// </summary>
	public void Play () => isPlaying = true;
}

public class AudioClip : Object {}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool mute;

	public void Play () => PlayOneShot(clip);

	public void PlayOneShot (AudioClip clip, float volumeScale = 1)
	{
		if (clip != null && !mute)
			Console.WriteLine($"{gameObject.name} plays {clip.name}");
	}
}

public class AudioLowPassFilter : Behaviour {}

public static class PlayerPrefs {
	static Dictionary<string, int> ints = new Dictionary<string, int>();

	public static int GetInt (string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
	public static void SetInt (string key, int value) => ints[key] = value;
	public static bool HasKey (string key) => ints.ContainsKey(key);
	public static void DeleteAll () => ints.Clear();
}

public static class Debug {
	public static void Log (object message) => Console.WriteLine("log: " + message);
}

public static class Application {
	/// <summary>The host's side: set once the game has asked to quit.</summary>
	public static bool isQuitting { get; private set; }

	public static void Quit ()
	{
		Console.WriteLine("quit");
		isQuitting = true;
	}
}
}
