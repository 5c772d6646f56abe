/*
 * Stand-in for the Unity engine's object model and frame loop (not the engine): Object, GameObject,
 * Component, Transform, Behaviour, MonoBehaviour and coroutines. Awake runs when a component first
 * becomes active; each frame runs Start for behaviours not yet started, then every Update, the
 * coroutines and every LateUpdate. A child's world position follows its parent's position and
 * scale, not its rotation. Engine.Step is the host's side: it runs one frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;

	static bool Alive (Object o) => !(o is null) && !o.destroyed;

	// As in the engine, a destroyed object compares equal to null.
	public static bool operator == (Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
	public static bool operator != (Object a, Object b) => !(a == b);

	/// <summary>
	/// Only a GameObject can be destroyed in this stub: passing a component throws
	/// InvalidCastException, while Unity destroys just that component. OnDestroy is never sent.
	/// </summary>
	public static void Destroy (Object o) => Engine.doomed.Add((GameObject)o);

	public static void DontDestroyOnLoad (Object o) => (o as GameObject ?? ((Component)o).gameObject).kept = true;
}

public class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool kept;
	public Transform transform;
	public int layer;
	public string tag = "Untagged";
	public bool activeSelf { get; private set; } = true;

	public GameObject (string name = "GameObject")
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

	/// <summary>
	/// Only Awake is sent on activation here: no OnEnable or OnDisable message ever reaches a
	/// behaviour, unlike Unity, which sends both.
	/// </summary>
	public void SetActive (bool value)
	{
		if (activeSelf == value)
			return;
		activeSelf = value;
		if (value)
			Engine.Wake(this);
		else
			Engine.StopInactive();
	}

	public T AddComponent<T> () where T : Component
	{
		var c = (T)Activator.CreateInstance(typeof(T), true);
		c.gameObject = this;
		components.Add(c);
		if (c is MonoBehaviour m) {
			Engine.EmptyCollections(m);
			if (activeInHierarchy)
				Engine.Wake(m);
		}
		return c;
	}

	public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

	public static GameObject Find (string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;

	public T GetComponent<T> () => gameObject.GetComponent<T>();

	public T GetComponentInChildren<T> () => GetComponentsInChildren<T>().FirstOrDefault();

	// Inactive objects are skipped, as the engine does by default.
	public T[] GetComponentsInChildren<T> () => transform.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class Transform : Component {
	Transform _parent;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Vector3 localScale = Vector3.one;
	public Quaternion localRotation = Quaternion.identity;

	// Setting the parent keeps the world position.
	public Transform parent {
		get => _parent;
		set {
			var p = position;
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
			position = p;
		}
	}

	public Vector3 lossyScale => _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

	public Vector3 position {
		get => _parent is null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
		set {
			if (_parent is null) {
				localPosition = value;
			} else {
				Vector3 d = value - _parent.position, s = _parent.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
	}

	public void Rotate (Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

	internal IEnumerable<GameObject> Tree () => new[] { gameObject }.Concat(children.ToList().SelectMany(c => c.Tree()));
}

public class Behaviour : Component {
	public bool enabled = true;
	public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;

	/// <summary>
	/// No check for an inactive object is made here, so the routine runs up to its first yield and
	/// is stopped only at the frame's end. Unity refuses to start a coroutine on an inactive object
	/// and logs an error.
	/// </summary>
	public Coroutine StartCoroutine (IEnumerator routine)
	{
		var c = new Coroutine { owner = this, routine = routine };
		Engine.coroutines.Add(c);
		c.Advance();
		return c;
	}

	public void StopCoroutine (Coroutine routine)
	{
		if (routine != null)
			routine.done = true;
	}

	public void StopAllCoroutines ()
	{
		foreach (var c in Engine.coroutines.Where(c => c.owner == this))
			c.done = true;
	}
}

public class YieldInstruction {}

public class WaitForSeconds : YieldInstruction {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal IEnumerator routine;
	internal object wait;
	internal float until;
	internal int frame = -1;
	internal bool done;

	// Runs to the next yield; a finished routine resumes those that wait on it at once.
	internal void Advance ()
	{
		frame = Time.frameCount;
		while (true) {
			bool more;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Console.WriteLine(e);
				more = false;
			}
			if (!more) {
				done = true;
				foreach (var c in Engine.coroutines.Where(c => !c.done && c.wait == this).ToList())
					c.Advance();
				return;
			}
			wait = routine.Current;
			if (wait is Coroutine c2 && c2.done)
				continue;
			if (wait is WaitForSeconds w)
				until = Time.time + w.seconds;
			return;
		}
	}

	internal void Step ()
	{
		// Only WaitForSeconds and Coroutine hold a routine back here. A yielded AsyncOperation or
		// any other object resumes on the next frame, where Unity waits for the operation to
		// finish.
		if (done || frame == Time.frameCount || wait is WaitForSeconds && Time.time < until || wait is Coroutine c && !c.done)
			return;
		Advance();
	}
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute {}

[AttributeUsage(AttributeTargets.Field)]
public class RangeAttribute : Attribute {
	public RangeAttribute (float min, float max) {}
}

public static class Engine {
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Coroutine> coroutines = new List<Coroutine>();
	internal static List<GameObject> doomed = new List<GameObject>();
	static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

	/// <summary>The host's side: runs one frame of 1/60 s.</summary>
	public static void Step ()
	{
		SceneManagement.SceneManager.Activate();
		Time.Advance();
		foreach (var b in Behaviours())
			if (!b.started && b.isActiveAndEnabled) {
				b.started = true;
				Send(b, "Start");
			}
		Each("Update");
		foreach (var c in coroutines.ToList())
			c.Step();
		coroutines.RemoveAll(c => c.done);
		Each("LateUpdate");
		foreach (var g in doomed.ToList())
			Kill(g);
		doomed.Clear();
		StopInactive();
		Input.EndFrame();
	}

	static List<MonoBehaviour> Behaviours () => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

	static void Each (string message)
	{
		foreach (var b in Behaviours())
			if (b.isActiveAndEnabled)
				Send(b, message);
	}

	static void Send (MonoBehaviour b, string message)
	{
		var key = (b.GetType(), message);
		if (!messages.TryGetValue(key, out var m)) {
			for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
			messages[key] = m;
		}
		try {
			m?.Invoke(b, null);
		} catch (TargetInvocationException e) {
			Console.WriteLine(e.InnerException);
		}
	}

	internal static void Wake (MonoBehaviour m)
	{
		if (!m.awoken) {
			m.awoken = true;
			Send(m, "Awake");
		}
	}

	internal static void Wake (GameObject g)
	{
		foreach (var o in g.transform.Tree())
			foreach (var m in o.components.OfType<MonoBehaviour>().ToList())
				if (o.activeInHierarchy)
					Wake(m);
	}

	// Deactivation and destruction stop the coroutines of the behaviours they reach.
	internal static void StopInactive ()
	{
		foreach (var c in coroutines.Where(c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy))
			c.done = true;
	}

	internal static void Kill (GameObject g)
	{
		g.transform.parent?.children.Remove(g.transform);
		foreach (var o in g.transform.Tree()) {
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			objects.Remove(o);
		}
	}

	// The serializer leaves serialized arrays and lists empty, not null.
	internal static void EmptyCollections (MonoBehaviour m)
	{
		for (var t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(m) == null) {
					if (f.FieldType.IsArray)
						f.SetValue(m, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(m, Activator.CreateInstance(f.FieldType));
				}
	}

	internal static void Unload ()
	{
		foreach (var g in objects.Where(o => o.transform.parent is null && !o.kept).ToList())
			Kill(g);
		StopInactive();
	}
}
}
