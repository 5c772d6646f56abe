using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the host as a player does, on a fresh game: the engine's and the game's static state is set
// back to what a new process has before each run.
public static class Play {

	static Host host;

	/// <summary>Plays a game of the current song from the title and goes back to the title.</summary>
	public static readonly string[] Game = { "wait 1", "key Space", "wait 1", "tap PauseButton", "wait 0.5", "tap GamePlayBack", "wait 1" };

	static void Reset ()
	{
		foreach (var asm in new[] { typeof(Host), typeof(UIManager), typeof(UnityEngine.Engine) }.Select(t => t.Assembly))
			foreach (var t in asm.GetTypes().Where(t => !t.ContainsGenericParameters)) {
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer != null)
					Rerun(t.TypeInitializer);
			}
	}

	// Reflection runs a type initializer only once, so it is called again through IL.
	static void Rerun (ConstructorInfo initializer)
	{
		var method = new DynamicMethod("rerun", null, null, initializer.Module, true);
		var il = method.GetILGenerator();
		il.Emit(OpCodes.Call, initializer);
		il.Emit(OpCodes.Ret);
		method.Invoke(null, null);
	}

	/// <summary>Starts the host on a new game, types the commands and returns all it printed.</summary>
	public static string Run (params string[] commands)
	{
		Reset();
		host = new Host();
		return Printed(() => host.Start(), commands);
	}

	/// <summary>Types more commands into the running host and returns what they printed.</summary>
	public static string Then (params string[] commands) => Printed(() => {}, commands);

	/// <summary>Runs the action, then the commands, and returns what they printed.</summary>
	public static string Printed (Action start, params string[] commands)
	{
		var output = new StringWriter();
		var stdout = Console.Out;
		Console.SetOut(output);
		try {
			start();
			foreach (var c in commands)
				host.Run(c);
		} finally {
			Console.SetOut(stdout);
		}
		Assert.DoesNotContain("Exception", output.ToString());
		return output.ToString();
	}

	/// <summary>The commands of a, then those of b.</summary>
	public static string[] With (string[] a, params string[] b) => a.Concat(b).ToArray();

	/// <summary>The status lines printed.</summary>
	public static string[] Status (string output) => output.Split('\n').Where(l => l.StartsWith("[")).ToArray();

	public static string Last (string output) => Status(output).Last();

	public static int Count (string output, string text) => output.Split(text).Length - 1;
}
