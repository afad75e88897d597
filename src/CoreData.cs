using System;
using System.Collections.Generic;
using UnityEngine;

// The player's saved state, over PlayerPrefs. A song's type is saved under its path.
public class CoreData : MonoBehaviour
{
	public static CoreData instance;
	public Gradient[] ballGradient = new Gradient[25];
	public List<AchievementObj> achievementList = new List<AchievementObj>();

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
		{
			achievementList.Add(new AchievementObj(type));
		}
	}

	public int GetDiamonds()
	{
		// A new player starts with 100.
		return PlayerPrefs.GetInt("diamonds", 100);
	}

	public void SetDiamonds(int diamonds)
	{
		PlayerPrefs.SetInt("diamonds", diamonds);
	}

	static void Pay(int price)
	{
		if (price == 0)
			return;
		if (TopBar.instance != null)
			TopBar.instance.UpdateDiamond(-price);
		else
			instance.SetDiamonds(instance.GetDiamonds() - price);
	}

	// The saved song, else the first OPEN one.
	public Item GetCurrentSong()
	{
		Item item;
		string path = PlayerPrefs.GetString("current_song");
		if (RemoteFilesData.instance.songList.TryGetValue(path, out item) || RemoteFilesData.instance.localSongList.TryGetValue(path, out item))
			return item;
		foreach (Item song in RemoteFilesData.instance.songList.Values)
		{
			if (GetSongType(song.path, song.type) == SONGTYPE.OPEN)
				return song;
		}
		return null;
	}

	public void SetCurrentSong(string path)
	{
		PlayerPrefs.SetString("current_song", path);
	}

	// isSave asks Unity to flush PlayerPrefs to disk; the stand-in's PlayerPrefs has no disk.
	public void SetOpenSong(string path, int price = 0, bool isSave = false)
	{
		PlayerPrefs.SetString(path, SONGTYPE.OPEN.ToString());
		Pay(price);
	}

	public static SONGTYPE GetSongType(string path, SONGTYPE type)
	{
		string saved = PlayerPrefs.GetString(path);
		return saved == "" ? type : (SONGTYPE)Enum.Parse(typeof(SONGTYPE), saved);
	}

	public static int GetSelectedBall()
	{
		return PlayerPrefs.GetInt("ball", 0);
	}

	public static void SetSelectedBall(int id)
	{
		PlayerPrefs.SetInt("ball", id);
	}

	public static bool IsOpenBall(int id)
	{
		return id == 0 || PlayerPrefs.GetInt("ball_" + id, 0) == 1;
	}

	public static void SetOpenBall(int id, int price = 0)
	{
		PlayerPrefs.SetInt("ball_" + id, 1);
		Pay(price);
	}

	public static int GetBestScore(string path)
	{
		return PlayerPrefs.GetInt("best_" + path, 0);
	}

	public static void SetBestScore(int score, string path)
	{
		PlayerPrefs.SetInt("best_" + path, score);
	}

	public static int GetBestStars(string path)
	{
		return PlayerPrefs.GetInt("stars_" + path, 0);
	}

	public static void SetBestStars(int stars, string path)
	{
		PlayerPrefs.SetInt("stars_" + path, stars);
	}

	// The song's place in the list modulo 3, the disks in HomeManager.listDisks (0 for an imported song).
	public static int GetSelectedTheme(string path)
	{
		int index = new List<string>(RemoteFilesData.instance.songList.Keys).IndexOf(path);
		return Math.Max(index, 0) % 3;
	}
}
