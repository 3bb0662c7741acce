// Test helper: one game, started as the host starts it, on a fresh engine, fresh statics and its
// own prefs file; commands are the host's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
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
		if (fresh == null)
		{
			fresh = new List<(FieldInfo, object)>();
			foreach (Type type in typeof(GlobalValues).Assembly.GetTypes())
			{
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly) fresh.Add((field, field.GetValue(null)));
			}
		}
		foreach (var (field, value) in fresh) field.SetValue(null, value);
		host.Start();
	}

	/// <summary>The game's statics as the process first had them.</summary>
	static List<(FieldInfo, object)> fresh;

	public Play Do(params string[] commands)
	{
		foreach (string command in commands) host.Run(command);
		return this;
	}

	public string Output => output.ToString();
	public static GameObject Find(string name) => Host.Find(name);
	public static T Get<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();
}

public static class PlayExtensions
{
	/// <summary>Prefs of a player who has played before: no wipe on load, intro seen.</summary>
	public static readonly string[] Returning = { "firstPlayEver20121019\t1", "firstTimeIntro\t0", "languageSelected\t1", "language\ten-us" };

	public static string[] With(this string[] prefs, params string[] more)
	{
		var all = new System.Collections.Generic.List<string>(prefs);
		all.AddRange(more);
		return all.ToArray();
	}

	/// <summary>A returning player with the level and its world unlocked, started and clicked through to that level.</summary>
	public static Play AtLevel(int world, int level, params string[] prefs) =>
		new Play("desktop", null, Returning.With($"world{world - 1}\t1", $"world{world - 1}level{level - 1}\t1").With(prefs)).ToLevel(world, level);

	/// <summary>From the desktop intro to a level, through the menus, as a player clicks.</summary>
	public static Play ToLevel(this Play play, int world, int level) => play.Do("click Skip-Button", "wait 1", "click Play-Button", "wait 1",
		$"click worldPrefab(Clone):{world}", "wait 1", $"click Level(Clone):{level}", "wait 0.5");

	/// <summary>Clicks this very object (the host names it NAME:k among those of its name).</summary>
	public static Play Click(this Play play, GameObject target, string command = "click")
	{
		int k = 0;
		foreach (GameObject go in Engine.Objects)
			if (go.name == target.name)
			{
				k++;
				if (go == target) break;
			}
		return play.Do($"{command} {target.name}:{k}");
	}
}
