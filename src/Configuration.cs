using UnityEngine;

public class Configuration : MonoBehaviour
{
	public static Configuration instance;
	// The admin build switch.
	public static bool admin = false;

	public bool isSuperpowered = false;
	public int diamondsVideoBonus;
	// The results stars are scaled by this times 13 as t falls from 1 to 0: from nothing, over 1.3
	// and back to 1.
	public AnimationCurve defaultCurve = new AnimationCurve(new Keyframe(0f, 1f / 13f), new Keyframe(0.3f, 1.3f / 13f), new Keyframe(1f, 0f));
	public bool isNoAds = false;
	public bool isTutorial = false;
	public bool showFacebookLogin = true;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		diamondsVideoBonus = RemoteCfg.GetInt(RemoteCfg.Key.Diamond_Video_1st);
	}

	public static bool isAdmin()
	{
		return admin;
	}

	public static bool isAdAvailable()
	{
		return !instance.isNoAds;
	}

	// Records that an interstitial was shown during the tutorial.
	public static void SetTutorialAdOn()
	{
		if (instance.isTutorial)
			PlayerPrefs.SetInt("tutorial_ad", 1);
	}

	// No intro ships with this code; the saved flag stays 0 unless set.
	public static bool IntroIsOn()
	{
		return PlayerPrefs.GetInt("intro_on", 0) == 1;
	}

	public static bool FreeAddSongIsOn()
	{
		return RemoteCfg.GetBool(RemoteCfg.Key.FreeAddSong_Enable);
	}
}
