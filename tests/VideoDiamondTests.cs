/*
 * Checks the rewarded-video diamond bonus: the home button and the shop's video offer credit the
 * current bonus, after which the bonus grows by a step and the labels count up to the new value.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
public class VideoDiamondTests
{
	static string T(string p) => Play.Text(p + "/Text").text;
	static int Bonus => Configuration.instance.diamondsVideoBonus;
	[Fact]
	public void WatchedVideoCreditsBonusAndCountsLabelUp()
	{
		Play.Home();
		// Starting balance 100 and bonus 10. After the click the balance is 110, and the label
		// counts from 10 through 12 to 15 over about a second.
		Assert.Equal("+10", T("Home/VideoDiamond"));
		Play.Click("Canvas/Home/VideoDiamond");
		Assert.Equal(110, CoreData.instance.GetDiamonds());
		Assert.Equal("+10", T("Home/VideoDiamond"));
		Host.Run(0.5f);
		Assert.Equal("+12", T("Home/VideoDiamond"));
		Host.Run(0.6f);
		Assert.Equal("+15", T("Home/VideoDiamond"));
		Util.ShowNeedMore(500, VIDEOREWARD.UNLOCKBALL);
		Assert.Equal("Watch a video for 15 diamonds", T("Shop(Clone)/Video"));
		var log = new StringWriter();
		var o = Console.Out;
		// Captures console output to check that the analytics event name is logged.
		Console.SetOut(log);
		Play.Click("Canvas/Shop(Clone)/Video");
		Console.SetOut(o);
		Assert.Contains("popup_shop_watch", log.ToString());
		// The shop video credits the 15 shown, giving 125, and the offer rises to 20.
		Assert.Equal(125, CoreData.instance.GetDiamonds());
		Host.Run(1.1f);
		Assert.Equal("Watch a video for 20 diamonds", T("Shop(Clone)/Video"));
		Play.Click("Canvas/Shop(Clone)/Close");
		Play.Click("Canvas/Home/VideoDiamond");
		Assert.Equal(25, Bonus);
	}
	[Fact]
	public void BonusStepsToMaxThenWraps()
	{
		Play.Home();
		var got = "";
		for (int i = 0; i < 6; i++) { VideoDiamondBtn.instance.IncreaseDiamondsVideoBonus(); got += Bonus + " "; }
		// The bonus steps by 5 from 10 up to 30, then wraps back to 10.
		Assert.Equal("15 20 25 30 10 15 ", got);
		Configuration.instance.diamondsVideoBonus = 0;
		RemoteCfg.values[RemoteCfg.Key.Diamond_Video_Step] = "7";
		VideoDiamondBtn.instance.IncreaseDiamondsVideoBonus();
		// From 0 with a remote step of 7, the result is 17, not 7.
		Assert.Equal(17, Bonus);
	}
}
