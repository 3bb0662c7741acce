// The host: it does the Unity player's part. It registers the layers, the resources and the scenes
// (Scenes.cs, with blank placeholder art), starts at the first scene and plays typed commands, one a
// line, in frames of a fixed length.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public partial class Host
{
	readonly TextWriter output;
	readonly bool touch;

	public Host(TextWriter output, string platform = "desktop", string prefs = "game.prefs", int? seed = null, string log = "player.log")
	{
		this.output = output;
		Engine.Reset();
		Engine.prefsPath = prefs;
		Engine.logPath = log;
		Engine.report = output.WriteLine;
		Application.platform = platform == "desktop" ? RuntimePlatform.LinuxPlayer : Enum.Parse<RuntimePlatform>(platform, true);
		touch = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		RegisterLayers();
		RegisterResources();
		RegisterScenes();
	}

	public void Start() => Engine.LoadFirstScene();

	public static void Main(string[] args)
	{
		string platform = "desktop", prefs = "game.prefs";
		int? seed = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
			switch (args[i])
			{
				case "--platform": platform = args[i + 1]; break;
				case "--prefs": prefs = args[i + 1]; break;
				case "--seed": seed = int.Parse(args[i + 1]); break;
				default: Console.Error.WriteLine("unknown option: " + args[i]); return;
			}
		var host = new Host(Console.Out, platform, prefs, seed);
		host.Start();
		string line;
		while ((line = Console.ReadLine()) != null && host.Run(line)) { }
	}

	/// <summary>Plays one command; false on quit.</summary>
	public bool Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		switch (w[0])
		{
			case "click" when w.Length == 2: Gesture(w[1], 0, 0, 0, 0); break;
			case "slash" when w.Length == 2: Gesture(w[1], -150, 150, 0, 6); break;
			case "drag" when w.Length == 4: Gesture(w[1], 0, Number(w[2]), Number(w[3]), 10); break;
			case "key" when w.Length == 2 && w[1] == "escape":
				Engine.PressKey(KeyCode.Escape);
				Engine.Step();
				break;
			case "suspend":
				Engine.ApplicationPause(true);
				Engine.Step();
				Engine.ApplicationPause(false);
				break;
			case "wait" when w.Length == 2: Wait(Number(w[1])); break;
			case "show": Show(); break;
			case "quit": return false;
			default: output.WriteLine("unknown command: " + line.Trim()); break;
		}
		return true;
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Engine.frameLength); i > 0; i--) Engine.Step();
	}

	/// <summary>The live object of that name; "NAME:2" is the second one of that name.</summary>
	public static GameObject Find(string name)
	{
		int colon = name.LastIndexOf(':'), nth = 1;
		if (colon > 0 && int.TryParse(name.Substring(colon + 1), out nth)) name = name.Substring(0, colon);
		else nth = 1;
		foreach (GameObject go in Engine.Objects)
			if (go.name == name && --nth == 0) return go;
		return null;
	}

	/// <summary>Press over the object (offset by fromX pixels), move to toX, toY in that many frames,
	/// release: with the mouse on desktop, with the first finger on a phone.</summary>
	void Gesture(string name, float fromX, float toX, float toY, int moves)
	{
		GameObject target = Find(name);
		if (target == null)
		{
			output.WriteLine("not found: " + name);
			return;
		}
		UnityEngine.Camera view = Array.Find(UnityEngine.Camera.allCameras, c => (c.cullingMask & 1 << target.layer) != 0);
		Vector3 at = view.WorldToScreenPoint(target.transform.position), start = at + new Vector3(fromX, 0, 0), end = at + new Vector3(toX, toY, 0);
		Vector3 last = start;
		for (int k = 0; k <= moves + 1; k++)
		{
			Vector3 p = k == 0 ? start : Vector3.Lerp(start, end, (float)k / Math.Max(moves, 1));
			if (touch)
				Engine.SetTouches(new Touch { fingerId = 0, position = p, deltaPosition = p - last, phase = k == 0 ? TouchPhase.Began : k > moves ? TouchPhase.Ended : TouchPhase.Moved });
			else
				Engine.SetMouse(p, k <= moves);
			last = p;
			Engine.Step();
		}
	}

	/// <summary>Every live object with its text, texture, renderer, collider and sound.</summary>
	void Show()
	{
		output.WriteLine("in " + Application.loadedLevelName + ":");
		foreach (GameObject go in Engine.Objects)
		{
			var parts = new List<string> { go.name };
			if (go.GetComponent<TextMesh>() is TextMesh text) parts.Add($"text \"{text.text}\"");
			if (go.renderer is Renderer r)
				parts.Add((r.material.mainTexture != null ? "texture " + r.material.mainTexture.name : "renderer") + (r.enabled ? "" : " (hidden)"));
			if (go.collider is Collider c) parts.Add(c.enabled ? "collider" : "collider off");
			if (go.GetComponent<AudioSource>() is AudioSource a)
				parts.Add($"audio {a.clip?.name} volume {a.volume.ToString("0.##", CultureInfo.InvariantCulture)}{(a.isPlaying ? " playing" : "")}");
			output.WriteLine("  " + string.Join(", ", parts));
		}
	}
}
