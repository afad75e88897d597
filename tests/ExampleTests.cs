/*
 * Runs the whole program on scripted console input and checks the printed screens. Each input line
 * is a button path, a run outcome such as fail or finish with three numbers, a drag of a scroll
 * view by a distance, or an empty line.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests
{
	// Runs the start on the input and returns what it printed, split at each screen: [1] is the screen before any input.
	static string[] Start(string input)
	{
		Play.Fresh(false);
		var (i, o, w) = (Console.In, Console.Out, new StringWriter());
		Console.SetIn(new StringReader(input));
		Console.SetOut(w);
		// The console streams are restored in finally, so later tests print normally even if Main
		// throws.
		try { Program.Main(new string[0]); }
		finally { Console.SetIn(i); Console.SetOut(o); }
		return w.ToString().Split("--- screen ---\n");
	}

	[Fact]
	public void RunOutcomeLinesReachContinueAndResultsAndDragScrollsTheList()
	{
		var s = Start("Canvas/DailyGift(Clone)/Claim\nCanvas/Home/BottomMenu/Play\n\nfail 30 5 1\nCanvas/Continue/Diamond\nfinish 120 12 3\nCanvas/Results/Menu\nfail 1 1 1\n\ndrag Canvas/Home/Tabs/Songs/ScrollView 400\n");
		Assert.Contains("Canvas/Continue/Diamond/Price: -10\nCanvas/Continue/CountDown: 3\n", s[5]);
		Assert.Contains("Canvas/TopBar/Diamond/Count: 100\n", s[6]);
		Assert.Contains("[Analytics] song_end song01", s[6]);
		Assert.Contains("Canvas/Results/Best: 120\n", s[7]);
		Assert.Contains("[Canvas/Results/BottomMenu/Replay]\n[Canvas/Results/BottomMenu/Share]\n", s[7]);
		// Once the results screen has gone back home, an outcome line is not accepted and is
		// reported as an unknown button.
		Assert.EndsWith("no such button: fail 1 1 1\n", s[8]);
		Assert.DoesNotContain("[Canvas/Home/Tabs/Songs/Up]", s[10]);
		Assert.Contains("[Canvas/Home/Tabs/Songs/Up]", s[11]);
		Assert.Equal(-450, HomeManager.instance.videoDiamondButton.transform.localPosition.y);
	}
}
