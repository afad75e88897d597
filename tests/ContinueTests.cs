/*
 * Exercises the continue screen that follows a failed run: the price of each continue, the text
 * naming the points still needed for the best score, which pay buttons appear, and the countdown
 * that falls through to the results screen. Runs end through Scenes.EndRun and buttons are pressed
 * by path. Hiding and showing the screen again rebuilds it for new settings. The game scene starts
 * with 100 diamonds, as the drops to 90 and 60 show.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ContinueTests
{
	const string V = "Canvas/Continue/VideoSlot/Video", D = "Canvas/Continue/Diamond";

	[Fact]
	public void FailedRunContinuesForDiamondsThenVideo()
	{
		Play.Game();
		var c = GameController.controller;
		CoreData.SetBestScore(80, CoreData.instance.GetCurrentSong().path);
		Scenes.EndRun(30, 0, 0, true);
		Assert.Equal(("-10", "3"), (Play.Text("Continue/Diamond/Price").text, Play.Text("Continue/CountDown").text));
		// The best of 80 minus the score of 30 leaves 50, which the text names.
		Assert.Contains(" 50 ", Play.Text("Continue/Text").text);
		Play.Click(D);
		Assert.Equal((1, 90), (c.replayCount, CoreData.instance.GetDiamonds()));
		Assert.True(UIController.ui.gameui.activeSelf && !UIController.ui.continueui.activeSelf);
		// A score of 90 beats the best of 80, so the text falls back to the plain localized line,
		// and the second continue costs 20.
		Scenes.EndRun(90, 0, 0, true);
		Assert.Equal("-20", Play.Text("Continue/Diamond/Price").text);
		Assert.Equal(LocalizationManager.instance.GetLocalizedValue("CONTINUE_TEXT"), Play.Text("Continue/Text").text);
		Play.Click(V);
		Assert.Equal((2, 90), (c.replayCount, CoreData.instance.GetDiamonds()));
		Assert.True(UIController.ui.gameui.activeSelf && !UIController.ui.continueui.activeSelf);
	}

	[Fact]
	public void PriceByReplayCountLastRepeatsElse50AndEndWaitPay()
	{
		Play.Game();
		var c = GameController.controller;
		var ui = UIController.ui.continueui;
		string Price(int n, string cfg)
		{
			RemoteCfg.values[RemoteCfg.Key.Reborn_Price] = cfg;
			c.replayCount = n;
			ui.SetActive(false);
			ui.SetActive(true);
			return Play.Text("Continue/Diamond/Price").text;
		}
		Assert.Equal("-20", Price(1, "10,20,40"));
		// A replay count of 5 is past the end of the three-entry list, so the last price, 40,
		// repeats; paying it leaves 100 - 40 = 60 and counts a sixth replay.
		Assert.Equal("-40", Price(5, "10,20,40"));
		ui.GetComponent<ContinueUI>().EndWaitPay();
		Assert.Equal((6, 60, false), (c.replayCount, CoreData.instance.GetDiamonds(), ui.activeSelf));
		CoreData.instance.SetDiamonds(40);
		// An empty list gives the price 50, which 40 diamonds cannot pay, so the screen closes and
		// the results open.
		Assert.Equal("-50", Price(0, ""));
		ui.GetComponent<ContinueUI>().EndWaitPay();
		Assert.Equal((40, false, true), (CoreData.instance.GetDiamonds(), ui.activeSelf, UIController.ui.gameover.activeSelf));
	}

	[Fact]
	public void OptionsPickTheButtons()
	{
		Play.Game();
		var ui = UIController.ui.continueui.GetComponent<ContinueUI>();
		var (d, slot) = (ui.continueButtonDiamond.transform, ui.continueVideoButton.transform.parent);
		(d.localPosition, slot.localPosition) = (new Vector3(0, -100, 0), new Vector3(0, 100, 0));
		(bool, bool) Show(string o, int diamonds)
		{
			RemoteCfg.values[RemoteCfg.Key.Reborn_Options] = o;
			CoreData.instance.SetDiamonds(diamonds);
			ui.gameObject.SetActive(false);
			ui.gameObject.SetActive(true);
			return (Play.Shown(V), Play.Shown(D));
		}
		Assert.Equal((true, true), Show("1:1", 0));
		Assert.Equal((true, false), Show("0:1", 100));
		Assert.Equal((false, true), Show("1:0", 100));
		// When only the diamond button shows, it moves to the video slot's place at y 100; it
		// returns to -100 once both buttons show.
		Assert.Equal(100f, d.localPosition.y);
		Assert.Equal((true, false), Show("1:0", 0));
		Assert.Equal((true, true), Show("1:1", 100));
		Assert.Equal(-100f, d.localPosition.y);
		Assert.Equal((true, true), Show("x", 100));
		Assert.Equal((true, false), Show("x", 0));
		Assert.Equal((true, true), Show("1:3", 100));
		Play.Click(D);
		Assert.Equal((true, false), Show("1:3", 100));
	}

	[Fact]
	public void CountdownEndsInResultsWithInterstitialUnlessStopped()
	{
		Play.Game();
		var (ui, res, c) = (UIController.ui.continueui, UIController.ui.gameover, GameController.controller);
		CoreData.instance.SetDiamonds(0);
		Scenes.EndRun(0, 0, 0, true);
		Play.Click(D);
		Assert.True(Shop.instance.IsNeedMore());
		// With no diamonds, the pay click opens the need-more prompt, and 4 seconds then pass
		// without the countdown ending.
		Host.Run(4);
		Assert.True(ui.activeSelf && !res.activeSelf);
		ui.SetActive(false);
		ui.SetActive(true);
		var seen = new List<string>();
		for (int i = 0; i < 150 && ui.activeSelf; i++, Host.Frame())
			if (seen.LastOrDefault() != Play.Text("Continue/CountDown").text)
				seen.Add(Play.Text("Continue/CountDown").text);
		Assert.Equal("3210", string.Concat(seen));
		Assert.Equal((false, true, 1), (ui.activeSelf, res.activeSelf, AdNetwork.interstitials));
		// Declining with allowFS and isNoAds both false, or both true, shows the results without a
		// second interstitial.
		foreach (var (fs, noAds) in new[] { (false, false), (true, true) })
		{
			(c.allowFS, Configuration.instance.isNoAds) = (fs, noAds);
			res.SetActive(false);
			ui.SetActive(true);
			Play.Click("Canvas/Continue/NoThanks");
			Assert.Equal((false, true, 1), (ui.activeSelf, res.activeSelf, AdNetwork.interstitials));
		}
	}
}
