// The start: loads "Home", then reads standard input. A line names a button by its path (as printed,
// with #N for the N-th of the same path) and clicks it; an empty line lets a second pass; end of
// input quits. After each line it prints what is on screen: the active texts and buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Setup();
		Host.LoadScene("Home");
		Host.Frame();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "")
				Host.Run(1f);
			else if (Buttons().TryGetValue(line, out Button b) && Host.Click(b))
				Host.Frame();
			else
				Console.WriteLine("no such button: " + line);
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
