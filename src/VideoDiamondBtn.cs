/*
 * Shows the diamond reward for watching a rewarded video and starts that video on click. The
 * amount lives in Configuration.instance.diamondsVideoBonus; IncreaseDiamondsVideoBonus steps it
 * and animates the label from the old amount to the new one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class VideoDiamondBtn : MonoBehaviour
{
	public Text diamondBonusText;

	public static VideoDiamondBtn instance;

	private string text;

	public enum Type {
		DEFAULT,
		FreeVideo
	}

	public Type type;

	void Awake ()
	{
		instance = this;
        text = LocalizationManager.instance.GetLocalizedValue("X_DIAMONDS");
        if (type == Type.DEFAULT) {
			diamondBonusText.text = "+" + Configuration.instance.diamondsVideoBonus.ToString ();
		} else {
			// The FreeVideo type substitutes the amount for the substring "10" within the
			// localized text.
			diamondBonusText.text = text.Replace ("10", Configuration.instance.diamondsVideoBonus.ToString ());
		}
	}

    IEnumerator UpdateText(int from, int to)
    {
        float t = 0;
        float time = 1f;
        // On the last frame t / time reaches at least 1, and Mathf.Lerp clamps it, so the label
        // ends exactly on to.
        while (t < time)
        {
            t += Time.deltaTime;
			if (type == Type.DEFAULT) {
				diamondBonusText.text = "+" + ((int)Mathf.Lerp(from, to, t / time)).ToString ();
			} else {
				diamondBonusText.text = text.Replace ("10", ((int)Mathf.Lerp(from, to, t / time)).ToString ());
			}
            yield return null;
        }
    }

	public void IncreaseDiamondsVideoBonus ()
	{
		// A bonus of 0 starts at the first-step value. With a first step of 5, a step of 5 and a
		// max of 20, the bonus goes 5, 10, 15, 20, then wraps back to 5.
		if (Configuration.instance.diamondsVideoBonus == 0) {
			Configuration.instance.diamondsVideoBonus = RemoteCfg.GetInt(RemoteCfg.Key.Diamond_Video_1st);
		}
		int cur = Configuration.instance.diamondsVideoBonus + RemoteCfg.GetInt(RemoteCfg.Key.Diamond_Video_Step);
		if (cur > RemoteCfg.GetInt(RemoteCfg.Key.Diamond_Video_Max)) {
			cur = RemoteCfg.GetInt(RemoteCfg.Key.Diamond_Video_1st);
		}
        StartCoroutine(UpdateText(Configuration.instance.diamondsVideoBonus, cur));
        Configuration.instance.diamondsVideoBonus = cur;
	}

	public void ShowAds_Click ()
	{
		if (Shop.instance != null && Shop.instance.IsNeedMore ()) {
			AnalyticHelper.NeedMore ("popup_shop_watch");
		}
		SoundManager.instance.PlayGameButton();
        AdsManager.instance.ShowRewardAds(VIDEOREWARD.GETDIAMOND);
	}
}
