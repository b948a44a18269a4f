/*
 * Drives the game from text lines: Main feeds each line to Do until input ends or a script sets
 * Host.quit. Command then either sets Host's input and device state or steps frames through Run
 * and Hold. Run loads scene 0 only when the scene is empty, so settings given before the first
 * frame are in place when the menu wakes. Show prints what the last frame's OnGUI drew, the
 * visible texts and a few object positions.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the engine player's part. Reads one command a line from standard input (see
/// README), runs frames of 1/30 s on the engine stand-in, and prints what the screen shows.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.prefsPath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>Runs one command line; the first frame loads scene 0 unless a scene is there.</summary>
	public static void Do(string line)
	{
		var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		// Passes the trimmed text after the first word, so "button Start game" keeps its inner
		// space.
		try { Command(w, line.Trim().Substring(w[0].Length).Trim()); }
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			// A missing word, a bad number, or an unknown key or command lands here. Any other
			// exception ends the program.
			Console.WriteLine("? " + line.Trim() + " (see README for the commands)");
		}
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Command(string[] w, string rest)
	{
		switch (w[0])
		{
			case "screen": Host.screenWidth = int.Parse(w[1]); Host.screenHeight = int.Parse(w[2]); break;
			case "language": Host.language = Enum.TryParse(w[1], true, out SystemLanguage l) ? l : SystemLanguage.Unknown; break;
			case "frames": Run(int.Parse(w[1])); break;
			// Seconds become whole frames at Host.frameTime: with 1/30 s, "wait 2" runs 60 frames
			// and "wait 0.1" runs 3.
			case "wait": Run((int)System.Math.Round(F(w[1]) / Host.frameTime)); break;
			case "click": Hold(F(w[1]), F(w[2]), F(w[1]), F(w[2]), 1); break;
			case "hold": Hold(F(w[1]), F(w[2]), F(w[1]), F(w[2]), int.Parse(w[3])); break;
			case "drag": Hold(F(w[1]), F(w[2]), F(w[3]), F(w[4]), int.Parse(w[5])); break;
			// Host.Frame clears keysDown at the end of the frame, so the key counts as just
			// pressed for exactly one frame.
			case "key": Host.keysDown.Add(Host.Key(w[1]).ToString()); Run(1); break;
			case "press":
				var key = Host.Key(w[1]).ToString();
				Host.keysHeld.Add(key);
				Run(int.Parse(w[2]));
				Host.keysHeld.Remove(key);
				break;
			case "tilt": Host.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3])); break;
			case "button":
				// Searches only what the last frame's OnGUI drew, so the button must already be on
				// screen. With two of the same text, the later one wins.
				var button = Host.drawn.LastOrDefault(d => d.kind == "button" && d.text == rest);
				if (button == null) Console.WriteLine("no button \"" + rest + "\" on the screen");
				else
				{
					// GUI rects count y from the top and the mouse counts from the bottom: a
					// 40-high button at y 100 on a 480-high screen is hit at y 360.
					float x = button.rect.x + button.rect.width / 2, y = Screen.height - (button.rect.y + button.rect.height / 2);
					Hold(x, y, x, y, 1);
				}
				break;
			case "show": Show(); break;
			default: throw new FormatException();
		}
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames && !Host.quit; i++)
		{
			if (Host.objects.Count == 0) Host.Load(0);
			Host.Frame();
		}
	}

	/// <summary>The finger down at the first point for n frames, moving to the second, then one frame up.</summary>
	static void Hold(float x1, float y1, float x2, float y2, int frames)
	{
		Host.mouseHeld = true;
		for (int i = 0; i < frames && !Host.quit; i++)
		{
			// With 3 frames t runs 0, 0.5, 1, so a drag starts and ends on its two points. A
			// single frame stays on the first point.
			float t = frames > 1 ? (float)i / (frames - 1) : 0;
			Host.mousePosition = new Vector3(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, 0);
			Run(1);
		}
		Host.mouseHeld = false;
		// A last frame with the mouse up lets scripts see the release.
		Run(1);
	}

	static string Quote(string s) => "\"" + s.Replace("\n", "\\n") + "\"";

	static void Show()
	{
		Console.WriteLine("--- frame " + Host.frames + ", " + (GameObject.Find("Simulator") ? "level scene" : "menu"));
		foreach (var d in Host.drawn)
		{
			string where = d.window >= 0 ? "  " : "";
			if (d.kind == "window") Console.WriteLine("window");
			else if (d.kind == "button") Console.WriteLine(where + "[" + d.text + "] at " + (int)(d.rect.x + d.rect.width / 2) + " " + (int)(Screen.height - d.rect.y - d.rect.height / 2));
			else if (d.kind == "label") Console.WriteLine(where + "label " + Quote(d.text));
			else Console.WriteLine(where + "scrolled " + d.text);
		}
		foreach (var o in Host.objects.Where(o => o.active && o.guiText && o.guiText.material.color.a > 0 && o.guiText.text != ""))
			Console.WriteLine("text " + Quote(o.guiText.text));
		var banner = Host.objects.FirstOrDefault(o => o.name == "FullGameBanner");
		if (banner) Console.WriteLine("full-game banner at " + (int)banner.guiTexture.pixelInset.x + " " + (int)banner.guiTexture.pixelInset.y + ", " + (int)banner.guiTexture.pixelInset.width + " wide");
		foreach (var name in new[] { "Firefly", "Platform", "Main Camera" })
		{
			var o = Host.objects.FirstOrDefault(x => x.name == name);
			if (o) Console.WriteLine(name.ToLower() + " at " + o.transform.position + (o.active ? "" : " (hidden)"));
		}
		Console.WriteLine("level " + GameManager.currentLevel + ", score " + GameManager.currentScore + ", coins " + GameManager.currentCoins);
	}
}
