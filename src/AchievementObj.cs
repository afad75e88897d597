/*
 * Keeps each achievement's lock status in PlayerPrefs under "achievement_" plus its enum name.
 * CheckTypes unlocks and saves those of the listed types whose goal is met, reading the goal from
 * the enum name.
 */
using System;
using UnityEngine;

public class AchievementObj
{
	public AchievementType type;
	public AchievementStatus status;

	public AchievementObj(AchievementType type)
	{
		this.type = type;
		// An unsaved achievement reads 0, which is LOCK.
		status = (AchievementStatus)PlayerPrefs.GetInt("achievement_" + type, 0);
	}

	// Nothing here adds challenges, so none is new: every unlocked one counts on the home badge.
	public bool isNewChallenge()
	{
		return false;
	}

	// Unlocks and saves each listed achievement whose goal is met.
	public static void CheckTypes(AchievementType[] types)
	{
		foreach (AchievementObj a in CoreData.instance.achievementList)
		{
			if (a.status == AchievementStatus.LOCK && Array.IndexOf(types, a.type) >= 0 && a.IsMet())
			{
				a.status = AchievementStatus.UNLOCK;
				PlayerPrefs.SetInt("achievement_" + a.type, (int)a.status);
			}
		}
	}

	bool IsMet()
	{
		// The name splits at the underscore into the measure and the goal, e.g. SCORE_250 gives
		// "SCORE" and "250", and RETRY_50 reads the saved "retry" count through the default case.
		string[] name = type.ToString().Split('_');
		int stars = 0;
		bool all = true;
		foreach (string path in RemoteFilesData.instance.songList.Keys)
		{
			stars += CoreData.GetBestStars(path);
			all &= CoreData.GetBestStars(path) == 3;
		}
		// STARS_ALL is met only when every song in songList has 3 best stars; with no songs, all
		// stays true.
		if (name[1] == "ALL")
			return all;
		int value;
		switch (name[0])
		{
			// SCORE uses the current run's score, so it needs a live GameController.
			case "SCORE": value = GameController.controller.score; break;
			case "STARS": value = stars; break;
			case "PERFECT": value = PlayerPrefs.GetInt("perfect_count", 0); break;
			default: value = PlayerPrefs.GetInt(name[0].ToLower(), 0); break;
		}
		return value >= int.Parse(name[1]);
	}
}
