// The start: loads the scene its first argument names ("Home" when none), then reads standard input.
// A line names a button by its path (as printed, with #N for the N-th of the same path) and clicks it;
// in "GamePlay", "fail|finish SCORE DIAMONDS STARS" ends the run as the play would; "drag PATH DY"
// moves a scroll view's content up by DY; an empty line lets a second pass; end of input quits.
// After each line it prints what is on screen: the active texts and buttons.
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Setup();
		Host.LoadScene(args.Length > 0 ? args[0] : "Home");
		Host.Frame();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (line == "")
				Host.Run(1f);
			else if (Buttons().TryGetValue(line, out Button b) && Host.Click(b))
				Host.Frame();
			else if (w.Length == 4 && (w[0] == "fail" || w[0] == "finish") && GameController.controller != null
				&& int.TryParse(w[1], out int score) && int.TryParse(w[2], out int diamond) && int.TryParse(w[3], out int stars))
			{
				Scenes.EndRun(score, diamond, stars, w[0] == "fail");
				Host.Frame();
			}
			else if (w.Length == 3 && w[0] == "drag" && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy)
				&& Host.All<ScrollRect>().FirstOrDefault(s => s.gameObject.activeInHierarchy && Host.PathOf(s.transform) == w[1]) is ScrollRect scroll)
			{
				scroll.content.anchoredPosition += Vector2.up * dy;
				Host.Frame();
			}
			else
				Console.WriteLine((w[0] == "drag" ? "no such scroll view: " : "no such button: ") + line);
			Print();
		}
		Host.Quit();
	}

	/// <summary>The active buttons by their printed path.</summary>
	public static Dictionary<string, Button> Buttons()
	{
		var list = new Dictionary<string, Button>();
		foreach (var b in Host.All<Button>().Where(b => b.gameObject.activeInHierarchy && b.interactable))
		{
			string path = Host.PathOf(b.transform), key = path;
			for (int n = 2; list.ContainsKey(key); n++)
				key = path + "#" + n;
			list[key] = b;
		}
		return list;
	}

	static void Print()
	{
		Console.WriteLine("--- screen ---");
		foreach (var t in Host.All<Text>().Where(t => t.gameObject.activeInHierarchy && t.text != ""))
			Console.WriteLine(Host.PathOf(t.transform) + ": " + t.text.Replace("\n", " | "));
		foreach (var key in Buttons().Keys)
			Console.WriteLine("[" + key + "]");
	}
}
