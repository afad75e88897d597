/*
 * Checks the Home scene: the current song's name and disk, tab switching and popups from the
 * bottom menu, the achievement badge count, and which day the daily gift offers. Day stores the
 * gift's date, its day and the intro flag in PlayerPrefs before loading Home. It returns -9 when
 * no DailyGift exists, so that case stays apart from any day index.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
public class HomeTests
{
	static HomeManager H => HomeManager.instance;
	static void C(string b) => Play.Click("Canvas/Home/BottomMenu/" + b);
	static bool Gift => Host.All<DailyGift>().Any();
	[Fact]
	public void HomeStartsThenTabsPopupsAndPlay()
	{
		Play.Home();
		var song = CoreData.instance.GetCurrentSong();
		Assert.Equal(song.name, Play.Text("Home/SongName").text);
		Assert.Same(H.listDisks[CoreData.GetSelectedTheme(song.path)], H.diskMain.sprite);
		Assert.True(Gift && Play.Shown("Canvas/Home/VideoDiamond") && !Play.Shown("Canvas/Home/BottomMenu/Admin"));
		Host.Frame();
		Assert.True(SuperpoweredSDK.instance.IsPlaying());
		C("Balls");
		Assert.True(H.contentTabs[1].activeSelf && !H.contentTabs[0].activeSelf);
		Assert.Same(H.bgs[1], H.bg2.sprite);
		Assert.False(H.bg1.gameObject.activeSelf);
		// Switching tabs fades the new background in: its alpha is part of the way up one frame
		// after the click and full after 0.3 s.
		Assert.InRange(H.bg2.canvasRenderer.GetAlpha(), 0.01f, 0.9f);
		Host.Run(0.3f);
		Assert.Equal(1f, H.bg2.canvasRenderer.GetAlpha());
		C("Balls");
		Assert.True(H.bg2.gameObject.activeSelf && H.contentTabs[1].activeSelf);
		C("Tips");
		C("Tips");
		// A second tap on Tips still leaves a single Tips popup rather than adding another.
		Assert.Single(Host.All<Tips>());
		Assert.True(Tips.instance.styles[1].activeSelf && !Tips.instance.styles[0].activeSelf);
		Configuration.admin = true;
		C("Home");
		Assert.Empty(Host.All<Tips>());
		Assert.True(H.contentTabs[0].activeSelf && H.bg1.gameObject.activeSelf);
		C("Admin");
		C("Admin");
		Assert.Single(Host.All<DevInfo>());
		CoreData.SetBestScore(42, "Total");
		C("LeaderBoard");
		Assert.Equal("Total 42", BoardManager.instance.boardText.text + " " + BoardManager.instance.scoreText.text);
		C("Play");
		Assert.True(GameController.controller != null);
		Assert.False(SuperpoweredSDK.instance.IsPlaying());
	}
	[Fact]
	public void BadgeCountsSharesSignInAndUnlocked()
	{
		Play.Home();
		Assert.Equal("3", H.achievementBadgeText.text);
		PlayerPrefs.SetInt("share_twitter_taken", 1);
		CoreData.instance.achievementList[0].status = AchievementStatus.UNLOCK;
		CoreData.instance.achievementList[1].status = AchievementStatus.UNLOCK;
		H.UpdateBadgeCount();
		Assert.Equal("4", H.achievementBadgeText.text);
		PlayerPrefs.SetInt("share_facebook_taken", 1);
		CoreUser.instance.user = new CoreUser.User();
		foreach (var a in CoreData.instance.achievementList) a.status = AchievementStatus.LOCK;
		H.UpdateBadgeCount();
		Assert.False(H.achievementBadge.activeSelf);
	}
	static int Day(string date, int day, int intro = 0)
	{
		Play.Fresh();
		PlayerPrefs.SetString("gift_date", date);
		PlayerPrefs.SetInt("gift_day", day);
		PlayerPrefs.SetInt("intro_on", intro);
		Host.LoadScene("Home");
		Host.Frame();
		return Gift ? DailyGift.GetActiveDay() : -9;
	}
	[Fact]
	public void DailyGiftDayFollowsTheDates()
	{
		string D(int d) => DateTime.Today.AddDays(d).ToString("yyyy-MM-dd");
		// The gift was claimed yesterday on day 2, so today offers day 3 with a reward of +40.
		Assert.Equal(3, Day(D(-1), 2));
		Assert.Equal("+40", Play.Text("DailyGift(Clone)/Reward").text);
		// Day 6 yesterday wraps round to day 0, and a gap of two days also restarts at 0.
		Assert.Equal(0, Day(D(-1), 6));
		Assert.Equal(0, Day(D(-2), 4));
		// A claim dated today opens no gift and leaves the active day at -1, and intro_on set to 1
		// also keeps the gift from opening.
		Assert.Equal(-9, Day(D(0), 2));
		Assert.Equal(-1, DailyGift.GetActiveDay());
		Assert.Equal(-9, Day(D(-1), 2, 1));
	}
}
