using System;
using UnityEngine;
using UnityEngine.UI;

// Daily gift popup: day 0 to 6 of consecutive days gives 10 to 70 diamonds; a missed day starts
// over at 0.
public class DailyGift : MonoBehaviour
{
	public Text rewardText;

	void Awake()
	{
		int day = GetActiveDay();
		rewardText.text = day < 0 ? "-" : "+" + (day + 1) * 10;
	}

	// Today's gift day, -1 when today's was taken.
	public static int GetActiveDay()
	{
		string last = PlayerPrefs.GetString("gift_date");
		if (last == DateTime.Today.ToString("yyyy-MM-dd"))
			return -1;
		if (last == DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"))
			return (PlayerPrefs.GetInt("gift_day", 0) + 1) % 7;
		return 0;
	}

	public void Claim()
	{
		int day = GetActiveDay();
		if (day >= 0)
		{
			TopBar.instance.UpdateDiamond((day + 1) * 10);
			PlayerPrefs.SetInt("gift_day", day);
			PlayerPrefs.SetString("gift_date", DateTime.Today.ToString("yyyy-MM-dd"));
		}
		Destroy(gameObject);
	}
}
