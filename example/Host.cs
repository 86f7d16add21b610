using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>Does the engine's part: starts level 0, rebuilds each level the scripts load, and runs frames from typed commands.</summary>
public static class Host
{
	static GameObject hovered;

	public static void Start(int level) => Engine.Start(level, Levels.Build);

	/// <summary>Runs frames at 60 a second, until the seconds are over or the game quits.</summary>
	public static void Wait(float seconds)
	{
		for(int i = 0; i < Math.Round(seconds * 60) && !Application.quit; i++)
			Engine.Frame(1 / 60f);
	}

	/// <summary>Reads one command a line until the input ends or the game quits.</summary>
	public static void Run(TextReader input, TextWriter output)
	{
		Start(0);
		string line;
		while(!Application.quit && (line = input.ReadLine()) != null)
			if(line.Trim() != "" && !Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), output))
				output.WriteLine("unknown: " + line);
	}

	static bool Do(string[] w, TextWriter output)
	{
		float v;
		switch(w[0])
		{
		case "axis" when w.Length == 3 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out v):
			Input.SetAxis(w[1], v);
			return true;
		case "key" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode key):
			Input.Press(key.ToString());
			return true;
		case "button" when w.Length == 2:
			Input.Press(w[1]);
			return true;
		case "mouse" when w.Length == 2:
			hovered?.SendMessage("OnMouseExit");
			hovered = GameObject.Find(w[1]);
			hovered?.SendMessage("OnMouseEnter");
			return true;
		case "screen" when w.Length == 3 && int.TryParse(w[1], out int width) && int.TryParse(w[2], out int height):
			Screen.SetResolution(width, height, false);
			return true;
		case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out v):
			Wait(v);
			output.WriteLine(State());
			return true;
		}
		return false;
	}

	/// <summary>The level, paused or running, the player's position and health, and how many enemies there are.</summary>
	public static string State()
	{
		GameObject p = GameObject.FindGameObjectWithTag("Player");
		string player = p == null ? "no player" : FormattableString.Invariant($"player at ({p.transform.position.x:0.00}, {p.transform.position.y:0.00}) health {p.GetComponent<PlayerHealth>().curHealth}");
		return $"level {Application.loadedLevel} {(Time.timeScale == 0 ? "paused" : "running")}, {player}, enemies {GameObject.FindGameObjectsWithTag("Enemy").Length}";
	}
}
