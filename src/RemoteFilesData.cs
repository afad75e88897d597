using System;
using System.Collections.Generic;
using UnityEngine;

// The song lists. No file server here: the remote list is the "songs" file in Resources. Imported
// songs are saved in the same line format, "path|name|type|diamonds|group".
public class RemoteFilesData : MonoBehaviour
{
	public static RemoteFilesData instance;
	public Dictionary<string, Item> songList = new Dictionary<string, Item>();
	public Dictionary<string, Item> localSongList = new Dictionary<string, Item>();

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		Read(Resources.Load<TextAsset>("songs").text, songList);
		Read(PlayerPrefs.GetString("local_songs"), localSongList);
	}

	static void Read(string text, Dictionary<string, Item> list)
	{
		foreach (string line in text.Split('\n'))
		{
			string[] f = line.Trim().Split('|');
			if (f.Length < 5 || line.StartsWith("#"))
				continue;
			list[f[0]] = new Item { path = f[0], name = f[1], type = (SONGTYPE)Enum.Parse(typeof(SONGTYPE), f[2]), diamonds = int.Parse(f[3]), group = f[4] };
		}
	}

	public bool IsLocalSong(string path)
	{
		return localSongList.ContainsKey(path);
	}

	public void SaveLocalSongs()
	{
		string text = "";
		foreach (Item s in localSongList.Values)
		{
			text += s.path + "|" + s.name + "|" + s.type + "|" + s.diamonds + "|" + s.group + "\n";
		}
		PlayerPrefs.SetString("local_songs", text);
	}
}
