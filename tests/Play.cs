// Test helper: one game, started as the host starts it, on a fresh engine, fresh statics and its
// own prefs file; commands are the host's own.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
	public readonly StringWriter output = new StringWriter();
	public readonly Host host;
	public readonly string prefs;

	/// <summary>prefs: lines of "key\tvalue" stored before the start, as an earlier run would have.</summary>
	public Play(string platform = "desktop", string prefsFile = null, params string[] prefs)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		this.prefs = prefsFile ?? Path.Combine(dir, "game.prefs");
		if (prefs.Length > 0) File.WriteAllLines(this.prefs, prefs);
		host = new Host(output, platform, this.prefs, 1, Path.Combine(dir, "player.log"));
		foreach (Type type in typeof(GlobalValues).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
			type.TypeInitializer?.Invoke(null, null);
		}
		host.Start();
	}

	public Play Do(params string[] commands)
	{
		foreach (string command in commands) host.Run(command);
		return this;
	}

	public string Output => output.ToString();
	public static GameObject Find(string name) => Host.Find(name);
	public static T Get<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();
}
