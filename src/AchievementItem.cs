using UnityEngine;

// A share's reward is available until the saved flag says it was taken.
public class AchievementItem : MonoBehaviour
{
	public static bool IsFacebookShareAvailable()
	{
		return PlayerPrefs.GetInt("share_facebook_taken", 0) == 0;
	}

	public static bool IsTwitterAvailable()
	{
		return PlayerPrefs.GetInt("share_twitter_taken", 0) == 0;
	}
}
