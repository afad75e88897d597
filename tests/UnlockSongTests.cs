/*
 * Clicks song rows on the home list and checks how each row type opens a song: paying diamonds,
 * video or push rows, the store for paid songs and albums, and the need-more shop when diamonds
 * are short. Unlocks are read back from the PlayerPrefs string keyed by song id, which is "OPEN"
 * once a song is opened.
 */
using System.Linq;
using UnityEngine;
using Xunit;
public class UnlockSongTests
{
	/// <summary>
	/// Prefix of the list content, and row names are appended to it.
	/// </summary>
	const string C = "Canvas/Home/Tabs/Songs/ScrollView/Content/";
	static SongList S => SongList.instance;
	static string Saved(string id) => PlayerPrefs.GetString(id);
	[Fact]
	public void LockedRowClickPaysDiamondsAndPlays()
	{
		Play.Home();
		Play.Click(C + "Locked(Clone)");
		Assert.True(GameController.controller != null);
		Assert.Equal("song03", CoreData.instance.GetCurrentSong().path);
		// song03 costs the whole starting 100 diamonds, and the game starts with it as the current
		// song.
		Assert.Equal("OPEN|0", Saved("song03") + "|" + CoreData.instance.GetDiamonds());
	}
	[Fact]
	public void VideoAndPushRowsOpenAndPlayShortLockAsksMore()
	{
		foreach (var (row, id) in new[] { ("Video(Clone)", "song05"), ("Push(Clone)", "song11") })
		{
			Play.Home();
			Play.Click(C + row);
			Assert.True(GameController.controller != null);
			Assert.Equal(id + "|OPEN", CoreData.instance.GetCurrentSong().path + "|" + Saved(id));
		}
		Play.Home();
		// "#2" picks the second Locked row, which these assertions tie to song04. With only 100
		// diamonds the need-more shop opens and nothing is saved or spent.
		Play.Click(C + "Locked(Clone)#2");
		Assert.True(Shop.instance.IsNeedMore());
		Assert.Equal("|100", Saved("song04") + "|" + CoreData.instance.GetDiamonds());
	}
	[Fact]
	public void OpenedRowIsKeptSoRebuildAddsNoSecond()
	{
		Play.Home();
		var old = S.items["song04"];
		float y = old.transform.localPosition.y;
		CoreData.instance.SetDiamonds(300);
		// Opening the song spends the 300 passed in and keeps the row at the same height.
		S.OpenSong(old.transform, 300);
		Assert.Equal("OPEN|0", Saved("song04") + "|" + CoreData.instance.GetDiamonds());
		Assert.Equal(y, S.items["song04"].transform.localPosition.y);
		S.ReloadSongs();
		var rows = Host.All<SongItem>().Where(r => r.songID == "song04" && r.gameObject.activeInHierarchy).ToList();
		// After a rebuild, exactly one active row exists for song04, and it has type OPEN.
		Assert.Equal(SONGTYPE.OPEN, Assert.Single(rows).type);
	}
	[Fact]
	public void PaidStoreOpensSongThenGroupedPaySongs()
	{
		Play.Home();
		// Makes the store report the purchase as paid.
		AppStore.AnswerPaidForTests(true);
		RemoteFilesData.instance.songList["song03"].group = "album";
		var pay = S.items["song07"];
		Play.Click(C + "Pay(Clone)");
		Assert.Equal("OPEN", Saved("song07"));
		// The old Pay row has been destroyed, so it compares equal to null, and an Opened row
		// takes its place at the same height.
		Assert.True(pay == null);
		Assert.Equal("Opened(Clone)", S.items["song07"].name);
		Assert.Equal(pay.transform.localPosition.y, S.items["song07"].transform.localPosition.y);
		Play.Click(C + "Album");
		// Buying the album opens song08. song03 was put in the group but stays unsaved.
		Assert.Equal("OPEN|", Saved("song08") + "|" + Saved("song03"));
		Assert.Equal("Opened(Clone)", S.items["song08"].name);
		Assert.False(S.stAlbumItem.activeSelf);
		Play.Game();
		AppStore.AnswerPaidForTests(true);
		SongList.paySongID = "song04";
		// Completing a single purchase opens whatever paySongID holds. An unknown id saves
		// nothing.
		SongList.ShopPaySingleCompleted();
		SongList.paySongID = "nope";
		SongList.ShopPaySingleCompleted();
		Assert.Equal("OPEN|", Saved("song04") + "|" + Saved("nope"));
	}
	[Fact]
	public void UnpaidStoreOpensNothing()
	{
		Play.Home();
		Play.Click(C + "Pay(Clone)");
		Play.Click(C + "Album");
		// Without a paid answer, the clicks only record song07 as pending and request the package
		// product.
		Assert.Equal("song07|package", SongList.paySongID + "|" + AppStore.lastProduct);
		Assert.Equal("||", Saved("song07") + "|" + Saved("song08") + "|");
		Assert.Equal("Pay(Clone)", S.items["song07"].name);
		Assert.True(S.stAlbumItem.activeSelf);
	}
}
