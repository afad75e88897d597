using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game from a fresh engine stand-in, through the example's scenes.</summary>
static class Play
{
	static readonly Dictionary<RemoteCfg.Key, string> defaults = new(RemoteCfg.values);

	/// <summary>A fresh engine stand-in and settings; with setup, the example's scenes too (the start sets them up itself).</summary>
	public static void Fresh(bool setup = true)
	{
		Host.Reset();
		RemoteCfg.values = new(defaults);
		Configuration.admin = false;
		SongList.paySongID = "";
		UnlockPushSong.songid = null;
		AppStore.AnswerPaidForTests(false);
		AdNetwork.bannerShown = false;
		AdNetwork.interstitials = 0;
		AndroidPermissionsManager.granted.Clear();
		AndroidPermissionsManager.nextAnswer = new PermissionResult { permissionGranted = true };
		AndroidPermissionsManager.openedSettings = 0;
		UTNotifications.Manager.Instance.scheduled.Clear();
		NativeShare.lastShare = null;
		Random.InitState(1);
		if (setup)
			Scenes.Setup();
	}

	public static void Home() => Load("Home");

	public static void Game() => Load("GamePlay");

	public static void Load(string scene)
	{
		Fresh();
		Host.LoadScene(scene);
		Host.Frame();
	}

	public static bool Shown(string path) => Program.Buttons().ContainsKey(path);

	public static void Click(string path)
	{
		Assert.True(Host.Click(Program.Buttons()[path]), path);
		Host.Frame();
	}

	public static Text Text(string path) => GameObject.FindObjectOfType<Canvas>().transform.Find(path).GetComponent<Text>();
}
