/*
 * A kept singleton that writes each event to the Unity log, prefixed with "[Analytics]" and its
 * arguments joined by spaces. It also tracks the player's location; while that location is
 * PLAY_GAME, Update adds each frame's time to playDuration.
 */
using System.Collections.Generic;
using UnityEngine;

// No analytics service here: each event is one log line with its parameters.
public class AnalyticHelper : MonoBehaviour
{
	public static AnalyticHelper instance;
	// Seconds spent at PLAY_GAME in all.
	public float playDuration;
	/// <summary>
	/// Changed only by SetCurrentLocation, which also logs the new location.
	/// </summary>
	LOCATION_NAME location;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (location == LOCATION_NAME.PLAY_GAME)
			playDuration += Time.deltaTime;
	}

	public void SetCurrentLocation(LOCATION_NAME name)
	{
		location = name;
		Log("location", name);
	}

	static void Log(string name, params object[] args)
	{
		Debug.Log("[Analytics] " + name + " " + string.Join(" ", args));
	}

	public static void FireEvent(FIRE_EVENT e, Dictionary<string, object> param = null)
	{
		// A parameter dictionary logs as its pairs, each written by KeyValuePair as "[key,
		// value]".
		Log(e.ToString(), param == null ? "" : string.Join(" ", param));
	}

	public static void FireString(string name)
	{
		Log(name);
	}

	public static void ButtonClick(FIRE_EVENT e)
	{
		Log("button", e);
	}

	public static void Song(SONG_STATUS status, Item song, float time, int retry, SONG_PLAY_COST cost)
	{
		Log(status.ToString(), song.path, "time=" + time, "retry=" + retry, "cost=" + cost);
	}

	public static void NeedMore(string from)
	{
		Log("need_more", from);
	}

	public static void ScreenResult(string action)
	{
		Log("screen_result", action);
	}

	public static void Tutorial(string step, float duration, int score, int stars, int revive, int retry)
	{
		Log(step, "duration=" + duration, "score=" + score, "stars=" + stars, "revive=" + revive, "retry=" + retry);
	}

	public static void Share(Item song)
	{
		Log("share", song.path);
	}
}
