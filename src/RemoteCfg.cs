/*
 * Holds each config value as a string keyed by Key and parses it on every read: GetInt and GetBool
 * use int.Parse and bool.Parse, GetFloat uses the invariant culture, and GetIntArray splits the
 * value by a separator the caller chooses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

// Remote config. The server is not reachable, so the values are the defaults below, the table a
// fetch would overwrite.
public static class RemoteCfg
{
	public enum Key
	{
		Price_Ball, Price_Upload_Song, Video_LocalSong, Reborn_Price, Reborn_Options,
		PushNewSongDate, Diamond_Video_1st, Diamond_Video_Step, Diamond_Video_Max,
		Diamond_StarBonus, X2Diamond_Condition, X2Diamond_Popup, LuckySpin_Enable,
		LuckySpin_Alway3Stars, VideoDiamondAtHome_Enable, FreeAddSong_Enable
	}

	/// <summary>
	/// Every Key has an entry here, so the getters' indexer finds each one; a key left out of this
	/// table would make them throw KeyNotFoundException.
	/// </summary>
	public static Dictionary<Key, string> values = new Dictionary<Key, string>
	{
		{ Key.Price_Ball, "200" },
		{ Key.Price_Upload_Song, "100" },
		{ Key.Video_LocalSong, "2" },
		{ Key.Reborn_Price, "10,20,40" },
		{ Key.Reborn_Options, "1:1" },
		{ Key.PushNewSongDate, "2.5" },
		{ Key.Diamond_Video_1st, "10" },
		{ Key.Diamond_Video_Step, "5" },
		{ Key.Diamond_Video_Max, "30" },
		{ Key.Diamond_StarBonus, "5" },
		{ Key.X2Diamond_Condition, "10" },
		{ Key.X2Diamond_Popup, "false" },
		{ Key.LuckySpin_Enable, "false" },
		{ Key.LuckySpin_Alway3Stars, "false" },
		{ Key.VideoDiamondAtHome_Enable, "true" },
		{ Key.FreeAddSong_Enable, "true" }
	};

	public static string GetString(Key key)
	{
		return values[key];
	}

	public static int GetInt(Key key)
	{
		return int.Parse(values[key]);
	}

	public static float GetFloat(Key key)
	{
		// The invariant culture keeps the dot as the decimal mark, so "2.5" reads as 2.5 even on a
		// device whose culture writes a comma.
		return float.Parse(values[key], CultureInfo.InvariantCulture);
	}

	public static bool GetBool(Key key)
	{
		return bool.Parse(values[key]);
	}

	/// <summary>
	/// Example: Reborn_Price with ',' gives [10, 20, 40], and Reborn_Options with ':' gives [1, 1];
	/// an empty value gives null, not an empty array, and a non-numeric part throws
	/// FormatException.
	/// </summary>
	public static int[] GetIntArray(Key key, char sep)
	{
		if (String.IsNullOrEmpty(values[key]))
			return null;
		return Array.ConvertAll(values[key].Split(sep), int.Parse);
	}
}
