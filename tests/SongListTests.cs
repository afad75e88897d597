/*
 * Checks the home song list: row order and spacing, which row prefab each song type gets, which
 * upload button variant is shown, and the timed push of a hidden song that scrolls into view. The
 * tests read positions through Y and rebuild the list with ReloadSongs after changing settings or
 * saved data.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
public class SongListTests
{
	static SongList S => SongList.instance;
	static float Y(GameObject g) => g.GetComponent<RectTransform>().anchoredPosition.y;
	/// <summary>
	/// The upload row has three variants, Button1 to Button3, and only one of them is active at a
	/// time.
	/// </summary>
	static GameObject B(int i) => S.container.Find("Button" + i).gameObject;
	[Fact]
	public void HomeListsAlbumUploadThenSongsByType()
	{
		Play.Home();
		var songs = RemoteFilesData.instance.songList.Values.Where(i => i.type != SONGTYPE.HIDE).ToList();
		// The expected order is the album row, the upload button, and then each non-hidden song in
		// songList order.
		var rows = new[] { S.stAlbumItem, B(1) }.Concat(songs.Select(i => S.items[i.path])).ToList();
		Assert.Equal(songs.Count, S.items.Count);
		for (int i = 0; i < rows.Count; i++)
			Assert.Equal(Y(S.openedItem) - i * SongList.itemHeight, Y(rows[i]), 3);
		// The content height is one itemHeight per row plus 450.
		Assert.Equal(rows.Count * SongList.itemHeight + 450, S.container.sizeDelta.y, 3);
		foreach (var (id, prefab) in new[] { ("song01", "Opened"), ("song03", "Locked"), ("song05", "Video"), ("song06", "Locked"), ("song07", "Pay"), ("song11", "Push") })
			Assert.Equal(prefab + "(Clone)", S.items[id].name);
		Assert.Equal("Moonlight Sonata|300", S.items["song04"].GetComponent<SongItem>().nameText.text + "|" + S.items["song04"].GetComponent<SongItem>().priceText.text);
	}
	[Fact]
	public void UploadRowButtonFollowsImportsAndDiamonds()
	{
		Play.Home();
		// Joins the indices of the active upload buttons, so "2" means only Button2 is shown.
		string On() => string.Concat(new[] { 1, 2, 3 }.Where(i => B(i).activeSelf));
		var local = RemoteFilesData.instance.localSongList;
		// Adds local songs named l0, l1, and so on until there are n, then rebuilds the list.
		void Imports(int n) { for (int i = local.Count; i < n; i++) local["l" + i] = new Item { path = "l" + i, name = "l" + i }; S.ReloadSongs(); }
		Assert.Equal("1", On());
		RemoteCfg.values[RemoteCfg.Key.FreeAddSong_Enable] = "false";
		Imports(0);
		// With free add disabled, Button2 replaces Button1. After one import it also stays Button2
		// when free add is enabled again.
		Assert.Equal("2", On());
		RemoteCfg.values[RemoteCfg.Key.FreeAddSong_Enable] = "true";
		Imports(1);
		Assert.Equal("2", On());
		RemoteCfg.values[RemoteCfg.Key.Price_Upload_Song] = "120";
		CoreData.instance.SetDiamonds(120);
		Imports(2);
		Assert.Equal("2", On());
		Imports(3);
		// At three imports with a balance equal to the 120 price, Button3 appears with that price,
		// one row under the album, and the first local song sits one row below it.
		Assert.Equal("3", On());
		Assert.Equal("120", S.container.Find("Button3/Icon/Text").GetComponent<Text>().text);
		Assert.Equal(Y(S.stAlbumItem) - SongList.itemHeight, Y(B(3)), 3);
		Assert.Equal(Y(B(3)) - SongList.itemHeight, Y(S.localItems["l0"]), 3);
		CoreData.instance.SetDiamonds(119);
		Imports(3);
		// One diamond short of the price, the list falls back to Button2.
		Assert.Equal("2", On());
	}
	[Fact]
	public void FirstHideSongIsPushedOncePeriodPassed()
	{
		Play.Home();
		var n = UTNotifications.Manager.Instance.scheduled;
		// Notification 5 is scheduled 216000 seconds (60 hours) ahead.
		Assert.Equal(216000, n.Single(x => x.id == 5).seconds);
		Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("first_open_time")));
		var kept = S.items["song01"];
		n.Clear();
		PlayerPrefs.SetString("first_open_time", DateTime.Now.AddDays(-2).ToString());
		S.ReloadSongs();
		// Two days after first open, nothing is pushed yet.
		Assert.False(S.items.ContainsKey("song09") || n.Any());
		PlayerPrefs.SetString("first_open_time", DateTime.Now.AddDays(-3).ToString());
		S.ReloadSongs();
		// After three days only the first hidden song, song09, is saved as PUSH and shown with the
		// Push prefab. The notification is rescheduled and first_open_time is reset to now.
		Assert.Equal("PUSH", PlayerPrefs.GetString("song09"));
		Assert.Equal("Push(Clone)", S.items["song09"].name);
		Assert.False(S.items.ContainsKey("song10"));
		Assert.Contains(n, x => x.id == 5);
		Assert.True(DateTime.Parse(PlayerPrefs.GetString("first_open_time")) > DateTime.Now.AddHours(-1));
		// Rebuilding reuses the existing row objects rather than recreating them.
		Assert.Same(kept, S.items["song01"]);
		Host.Run(1.1f);
		float y = Y(S.openedItem) - Y(S.items["song09"]);
		// After about a second the list has scrolled so song09 is at the top. The video-diamond
		// button is moved by the same offset from -50.
		Assert.Equal(y, S.container.anchoredPosition.y, 3);
		Assert.True(S.upButton.activeSelf);
		Assert.Equal(-50 - y, HomeManager.instance.videoDiamondButton.transform.localPosition.y, 3);
		Play.Click("Canvas/Home/Tabs/Songs/Up");
		Host.Run(0.4f);
		// Up scrolls back to 0 within 0.4 seconds, hides itself and returns the button to -300.
		Assert.Equal(0, S.container.anchoredPosition.y);
		Assert.False(S.upButton.activeSelf);
		Assert.Equal(-300, HomeManager.instance.videoDiamondButton.transform.localPosition.y);
	}
}
