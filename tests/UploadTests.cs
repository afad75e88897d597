/*
 * Checks the song import flow: upload buttons open a file selector, a chosen file becomes a local
 * song, and on Android a permission dialog comes first. WithSdCard runs each test inside a
 * temporary directory holding an sdcard folder, then restores the working directory and deletes
 * the folder even if the test fails.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
public class UploadTests
{
	static SongList S => SongList.instance;
	/// <summary>
	/// Counts the file selectors that are currently active.
	/// </summary>
	static int Selectors => Host.All<FileSelector>().Count(f => f.gameObject.activeSelf);
	static void WithSdCard(Action test)
	{
		string old = Directory.GetCurrentDirectory(), dir = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(dir + "/sdcard");
		// A 44-byte empty wav and a text file, so the listing can be checked to show only the wav.
		File.WriteAllBytes(dir + "/sdcard/a.wav", new byte[44]);
		File.WriteAllText(dir + "/sdcard/b.txt", "");
		Directory.SetCurrentDirectory(dir);
		try { test(); }
		finally { Directory.SetCurrentDirectory(old); Directory.Delete(dir, true); }
	}
	/// <summary>
	/// Clicks the first file in the open selector.
	/// </summary>
	static void Choose() => Play.Click("Canvas/FileSelector(Clone)/Files/File(Clone)");
	[Fact]
	public void FreeUploadImportsChosenFile() => WithSdCard(() =>
	{
		Play.Home();
		Play.Click("Canvas/Home/Tabs/Songs/ScrollView/Content/Button1");
		Assert.Equal("a.wav", Play.Text("FileSelector(Clone)/Files/File(Clone)/Text").text);
		Assert.False(Play.Shown("Canvas/FileSelector(Clone)/Files/File(Clone)#2"));
		Choose();
		string path = RemoteFilesData.instance.localSongList.Keys.Single();
		Assert.Contains(path, PlayerPrefs.GetString("local_songs"));
		// The row name drops the extension, and the free upload leaves the 100 diamonds untouched
		// and closes the selector.
		Assert.Equal("a", S.localItems[path].GetComponent<SongItem>().nameText.text);
		Assert.Equal(100, CoreData.instance.GetDiamonds());
		Assert.Equal(0, Selectors);
	});
	[Fact]
	public void ButtonTypesVideoDiamondsOrShop() => WithSdCard(() =>
	{
		Play.Home();
		for (int i = 2; i > 0; i--)
		{
			// Buttons 2 and 1 each open the selector, and only one is active at a time.
			S.UploadButton_Click(i);
			Host.Frame();
			Assert.Equal(1, Selectors);
		}
		FileSelector.instance.Close();
		S.UploadButton_Click(3);
		Host.Frame();
		Choose();
		// Button 3 charges 100, the whole balance.
		Assert.Equal(0, CoreData.instance.GetDiamonds());
		S.UploadButton_Click(3);
		Host.Frame();
		// At 0 diamonds, Button 3 opens the need-more shop asking for 100 instead of a selector.
		Assert.Equal(0, Selectors);
		Assert.True(Shop.instance.IsNeedMore());
		Assert.Equal("100", Shop.instance.needMoreText.text);
	});
	[Fact]
	public void AndroidPermissionAnswers() => WithSdCard(() =>
	{
		Play.Home();
		Application.platform = RuntimePlatform.Android;
		var deny = new PermissionResult { neverAskAgain = true };
		S.AskConfirmPermission();
		// Permission is already granted here, so OK opens the selector and closes the dialog.
		Play.Click("Canvas/PermissionNeeded(Clone)/OK");
		Assert.Equal(1, Selectors);
		Assert.True(PermissionNeeded.instance == null);
		FileSelector.instance.Close();
		AndroidPermissionsManager.granted.Clear();
		for (int i = 0; i < 2; i++)
		{
			AndroidPermissionsManager.nextAnswer = deny;
			S.AskConfirmPermission();
			Play.Click("Canvas/PermissionNeeded(Clone)/OK");
			Assert.True(FileSelector.instance == null && PermissionNeeded.instance == null);
			// With "never ask again" denied, OK opens nothing. Settings are opened only on the
			// second denial (0, then 1).
			Assert.Equal(i, AndroidPermissionsManager.openedSettings);
		}
		Assert.Empty(Host.All<FileSelector>());
	});
}
