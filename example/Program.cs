// The example: starts the game at scene 0 (or the scene named with --scene; a phase is reached through
// the menu, as the game reaches it), plays the input file
// and prints once a second what a player would see, and each load, address opened and quit as it
// happens. The second is the player's (real time): game time stands still while the game is frozen
// (a phase's start, a tutorial, the pause menu, the phase-end screen), and the screen still shows.
//
//   dotnet run --project example -- [--input FILE] [--scene N] [--seconds S]
//        [--android 1|0] [--storage DIR|none] [--store DIR]
//
// Input file: one command a line, "TIME COMMAND ARGS", TIME in real seconds since the last "scene"
// line (or the start). Commands: tap X Y | tap NAME, hold NAME|X Y SECONDS, swipe X1 Y1 X2 Y2,
// axis NAME VALUE, button NAME down|up, key NAME down|up (a name may hold spaces: axis Mouse Y 1),
// mouse X Y (the button stays as it is), click X Y. A line that can't be read is reported and skipped.
// "scene N" and "wait NAME" (no time) wait until scene N has loaded or NAME is on screen. NAME is a GUI texture (its centre, once drawn) or a world
// object (where the camera shows it); a point off the screen finds nothing, as a finger can touch only the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		var options = new Dictionary<string, string>();
		for (int i = 0; i + 1 < args.Length; i += 2) options[args[i].TrimStart('-')] = args[i + 1];
		string Get(string key, string fallback) { string v; return options.TryGetValue(key, out v) ? v : fallback; }

		// The expansion-file plugin's settings: an Android device, its storage and the store.
		Environment.SetEnvironmentVariable("GPD_ANDROID", Get("android", "1"));
		string storage = Get("storage", Path.Combine(Path.GetTempPath(), "obb-storage-" + Environment.ProcessId));
		Environment.SetEnvironmentVariable("GPD_STORAGE", storage == "none" ? null : storage);
		Environment.SetEnvironmentVariable("GPD_STORE", Get("store", Path.Combine(AppContext.BaseDirectory, "store")));

		var script = options.ContainsKey("input") ? File.ReadAllLines(Get("input", "")).ToList() : new List<string>();
		int scene = int.Parse(Get("scene", "0"));
		float seconds = float.Parse(Get("seconds", "120"), CultureInfo.InvariantCulture);

		Host.Reset();
		Host.Output = Console.WriteLine;
		Scenes.Register();
		Scenes.Start(scene);
		var player = new Player();
		float baseTime = Time.realtimeSinceStartup, nextReport = 0f;
		int line = 0;
		while (Time.realtimeSinceStartup < seconds && !Host.Quitted)
		{
			for (; line < script.Count; line++)
			{
				string[] w = script[line].Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) continue;
				if (w[0] == "scene" || w[0] == "wait")
				{
					if (w[0] == "scene" ? Application.loadedLevel != int.Parse(w[1]) : !Player.Shown(string.Join(" ", w.Skip(1)))) break;
					baseTime = Time.realtimeSinceStartup;
					continue;
				}
				float at;
				if (w.Length < 2 || !float.TryParse(w[0], NumberStyles.Float, CultureInfo.InvariantCulture, out at))
				{
					Console.WriteLine("input: bad line: " + script[line]);
					continue;
				}
				if (baseTime + at > Time.realtimeSinceStartup) break;
				Console.WriteLine("input: " + string.Join(" ", w.Skip(1)));
				try { Do(player, w.Skip(1).ToArray()); }
				catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("input: " + e.Message); }
			}
			if (line >= script.Count && script.Count > 0 && Time.realtimeSinceStartup > baseTime + LastTime(script) + 5f) break;
			player.Frame();
			if (Time.realtimeSinceStartup >= nextReport)
			{
				Console.WriteLine(Player.Screen());
				nextReport = (float)Math.Floor(Time.realtimeSinceStartup) + 1f;
			}
		}
		Console.WriteLine(Player.Screen());
		return Host.Errors.Count == 0 ? 0 : 1;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static float LastTime(List<string> script)
	{
		string last = script.Select(l => l.Split('#')[0].Trim()).LastOrDefault(l => l.Length > 0 && !l.StartsWith("scene") && !l.StartsWith("wait"));
		float at;
		return last != null && float.TryParse(last.Split(' ')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out at) ? at : 0f;
	}

	// A point given as "X Y" or as a name; returns how many words it took.
	static int Point(string[] w, int at, out Vector2 p)
	{
		float x;
		if (at + 1 < w.Length && float.TryParse(w[at], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
		{
			p = new Vector2(x, F(w[at + 1]));
			return 2;
		}
		int end = w.Length;
		if (w[0] == "hold") end--;
		p = Player.ScreenPointOf(string.Join(" ", w.Skip(at).Take(end - at)));
		return end - at;
	}

	// The name between the command and its last word, which may hold spaces ("Mouse Y").
	static string Name(string[] w) { return string.Join(" ", w.Skip(1).Take(w.Length - 2)); }

	static void Do(Player player, string[] w)
	{
		Vector2 p;
		switch (w[0])
		{
			case "tap": Point(w, 1, out p); player.Tap(p); break;
			case "hold": Point(w, 1, out p); player.Hold(p, F(w[w.Length - 1])); break;
			case "swipe": player.Swipe(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4]))); break;
			case "axis": Host.SetAxis(Name(w), F(w[w.Length - 1])); break;
			case "button": Host.SetButton(Name(w), w[w.Length - 1] == "down"); break;
			case "key": Host.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), Name(w)), w[w.Length - 1] == "down"); break;
			case "mouse": Host.SetMouse(new Vector2(F(w[1]), F(w[2]))); break;
			case "click": Host.SetMouse(new Vector2(F(w[1]), F(w[2])), true); player.Frame(); Host.SetMouse(new Vector2(F(w[1]), F(w[2])), false); break;
			default: throw new ArgumentException("unknown input: " + string.Join(" ", w));
		}
	}
}
