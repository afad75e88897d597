/*
 * Checks the results screen shown by Scenes.EndRun: score, best and star saving, diamond crediting
 * with a timed count-up, the X2 and lucky-spin offers, the next ball and song offers, sharing and
 * replay. Each test starts a game with Play.Game and advances time with Host.Run so the animations
 * and delayed buttons can finish. Show sets the diamond balance and the Random seed before a run
 * ends, so the offer branch and prices can be asserted.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests
{
	/// <summary>
	/// Path of the current song, used as the key for the per-song best score and best stars.
	/// </summary>
	static string Cur => CoreData.instance.GetCurrentSong().path;

	// Shows the results with Random seeded so the song offer (true) or the ball offer is tried first.
	static void Show(int have, int score, int diamond, int stars, bool song)
	{
		// Advances one frame before the balance is set and the previous results panel is hidden,
		// so each Show starts from a fresh results pass.
		Host.Frame();
		CoreData.instance.SetDiamonds(have);
		UIController.ui.gameover.SetActive(false);
		// Searches seeds from 1 upward for one whose first Random.Range(0, 10) draw lands on the
		// wanted side of 6 (7 to 9 for song, 0 to 6 otherwise), then re-seeds with it so EndRun
		// makes that same first draw.
		for (int s = 1; ; s++)
		{
			Random.InitState(s);
			if (Random.Range(0, 10) > 6 == song) { Random.InitState(s); break; }
		}
		Scenes.EndRun(score, diamond, stars, false);
	}

	[Fact]
	public void ResultPassCreditsSavesCountsUpAndReplays()
	{
		Play.Game();
		var c = GameController.controller;
		(c.perfectCountMax, c.replayCount) = (12, 2);
		Scenes.EndRun(300, 4, 1, false);
		// Collected diamonds are credited at once (100 + 4 = 104), before any count-up.
		Assert.Equal((104, 300, 1), (CoreData.instance.GetDiamonds(), CoreData.GetBestScore(Cur), CoreData.GetBestStars(Cur)));
		Assert.Equal(("300", "--", CoreData.instance.GetCurrentSong().name), (Play.Text("Results/Best").text, Play.Text("Results/Rank/Text").text, Play.Text("Results/SongName").text));
		Assert.Equal((12, 2, 0), (PlayerPrefs.GetInt("perfect_count"), PlayerPrefs.GetInt("revive"), c.replayCount));
		// Half a second in, the score label is still counting up. After a further 1.5 seconds it
		// shows the final value.
		Host.Run(0.5f);
		Assert.NotEqual("300", Play.Text("Results/Score").text);
		Host.Run(1.5f);
		// The added 5 is the bonus for one star above an old best of 0: 4 + 5 = 9, making the
		// balance 109.
		Assert.Equal(("300", "+9", 109), (Play.Text("Results/Score").text, Play.Text("Results/DiamondBox/Count").text, CoreData.instance.GetDiamonds()));
		Assert.Equal(AchievementStatus.UNLOCK, CoreData.instance.achievementList.Find(a => a.type == AchievementType.SCORE_250).status);
		Play.Click("Canvas/Results/BottomMenu/Replay");
		Assert.True(UIController.ui.gameui.activeSelf && !UIController.ui.gameover.activeSelf);
		// A run ended after Replay is stored as retry 1.
		Scenes.EndRun(10, 0, 0, false);
		Assert.Equal(1, PlayerPrefs.GetInt("retry"));
	}

	[Fact]
	public void StarBonusOnlyBeyondOldBestThenNoAdsDoubles()
	{
		Play.Game();
		CoreData.SetBestScore(50, Cur);
		CoreData.SetBestStars(1, Cur);
		Configuration.instance.isNoAds = true;
		Scenes.EndRun(100, 6, 3, false);
		// The expected +32 follows from 6 diamonds plus 5 for each of the 2 stars above the old
		// best of 1, giving 16, then doubled because isNoAds is set.
		Host.Run(3);
		Assert.Equal(("+32", 132, 3), (Play.Text("Results/DiamondBox/Count").text, CoreData.instance.GetDiamonds(), CoreData.GetBestStars(Cur)));
	}

	[Fact]
	public void X2AndLuckySpinOffers()
	{
		Play.Game();
		Host.RegisterPrefab("LuckySpin", () => new GameObject("LuckySpin"));
		int Spins() => Host.All<Transform>().Count(t => t.name == "LuckySpin(Clone)");
		Show(0, 10, 10, 3, true); // a seed whose coin flip would pick the lucky spin
		// Lucky spin is off by default, so only X2 appears.
		Assert.True(Play.Shown("Canvas/Results/X2") && Spins() == 0);
		RemoteCfg.values[RemoteCfg.Key.LuckySpin_Enable] = RemoteCfg.values[RemoteCfg.Key.LuckySpin_Alway3Stars] = "true";
		Show(0, 10, 10, 3, false);
		// With lucky spin enabled and always allowed on 3 stars, exactly one of X2 or a new spin
		// object is shown.
		Assert.True(Play.Shown("Canvas/Results/X2") ^ Spins() == 1);
		RemoteCfg.values[RemoteCfg.Key.LuckySpin_Alway3Stars] = "false";
		Show(0, 10, 10, 3, false);
		// The spin count here includes any clone left from the previous Show, hence at most 1.
		Assert.True(Play.Shown("Canvas/Results/X2") && Spins() <= 1 && !Play.Shown("Canvas/Results/UnlockBall"));
		Play.Click("Canvas/Results/X2");
		// X2 doubles the run's 10 diamonds to 20 and hides itself.
		Assert.Equal((20, 20, false), (GameController.controller.diamond, CoreData.instance.GetDiamonds(), Play.Shown("Canvas/Results/X2")));
		// Fewer diamonds and stars remove the X2 offer.
		Show(0, 10, 9, 2, false);
		Assert.False(Play.Shown("Canvas/Results/X2"));
	}

	[Fact]
	public void NextBallAndSongOffers()
	{
		Play.Game();
		// With 250 diamonds the next ball is offered at 200. Buying it leaves 50 and makes one
		// ball in 1 to 24 open.
		Show(250, 0, 0, 0, false);
		Assert.Equal("200", Play.Text("Results/UnlockBall/Btn/Purchase/Text").text);
		Play.Click("Canvas/Results/UnlockBall");
		Assert.Equal((50, 1), (CoreData.instance.GetDiamonds(), Enumerable.Range(1, 24).Count(CoreData.IsOpenBall)));
		Show(0, 0, 0, 0, false);
		// With no diamonds, the ball offer switches to its video button, and clicking it opens one
		// of the video balls.
		Assert.True(UIController.ui.gameover.transform.Find("UnlockBall/Btn/Video").gameObject.activeSelf);
		Play.Click("Canvas/Results/UnlockBall");
		Assert.Equal(1, BallList.videoItems.Count(CoreData.IsOpenBall));
		// The song offer picks song03 at 100. Buying it spends all 100, opens it and makes it the
		// current song.
		Show(100, 0, 0, 0, true);
		Assert.Equal("100", Play.Text("Results/UnlockSong/PriceBox/Price").text);
		Play.Click("Canvas/Results/UnlockSong");
		Assert.Equal((0, "song03", SONGTYPE.OPEN), (CoreData.instance.GetDiamonds(), Cur, CoreData.GetSongType(Cur, SONGTYPE.LOCK)));
		Show(50, 0, 0, 0, true);
		Play.Click("Canvas/Results/UnlockSong");
		Assert.Equal(("song06", SONGTYPE.OPEN), (Cur, CoreData.GetSongType(Cur, SONGTYPE.LOCK)));
		// With nothing affordable, the song offer shows the localized improve text, and clicking
		// it goes back to song01.
		Show(0, 0, 0, 0, true);
		Assert.Equal(LocalizationManager.instance.GetLocalizedValue("SONG_NEED_IMPROVE"), Play.Text("Results/UnlockSong/Desc").text);
		Play.Click("Canvas/Results/UnlockSong");
		Assert.Equal("song01", Cur);
	}

	[Fact]
	public void OnlySongHasNoSongOffer()
	{
		Play.Game();
		var l = RemoteFilesData.instance.songList;
		// Every song but the current one is removed, so no song is left to offer.
		foreach (var k in l.Keys.Where(k => k != Cur).ToList())
			l.Remove(k);
		Show(0, 0, 0, 0, true);
		Assert.False(Play.Shown("Canvas/Results/UnlockSong"));
	}

	[Fact]
	public void ShareThenReplayStillRunsTheResultPass()
	{
		Play.Game();
		Scenes.EndRun(100, 0, 1, false);
		// The share button does nothing until the results have run for a while, so lastShare stays
		// null.
		Play.Click("Canvas/Results/BottomMenu/Share");
		Assert.Null(NativeShare.lastShare);
		Host.Run(1.2f);
		Play.Click("Canvas/Results/BottomMenu/Share");
		// The second share writes an image file, whose first four bytes are compared, and appends
		// the app URL to the text.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(NativeShare.lastShare.file).Take(4));
		Assert.EndsWith(Util.GetAppUrl(), NativeShare.lastShare.text);
		Play.Click("Canvas/Results/BottomMenu/Replay");
		// After share and replay, the next run still updates the best score, the label and the
		// balance.
		Scenes.EndRun(200, 3, 0, false);
		Assert.Equal((200, "200", 108), (CoreData.GetBestScore(Cur), Play.Text("Results/Best").text, CoreData.instance.GetDiamonds()));
	}
}
