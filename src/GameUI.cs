/*
 * Controls the pre-play overlay. When enabled, it sets the analytics location, raises the bar when
 * a banner is shown, and starts the two hand particle hints. When disabled, it stops them and
 * marks the location as gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI : MonoBehaviour {
    public HandEffect handEffect;

    private void OnEnable()
    {
        AnalyticHelper.instance.SetCurrentLocation(LOCATION_NAME.PREPARE_GAME);

        var bar = transform.Find("bar").GetComponent<RectTransform>();
        if (AdsManager.instance.IsBannerAvailable())
        {
            bar.anchoredPosition = new Vector2(0f, 240f);
        }
        else
        {
            bar.anchoredPosition = new Vector2(0f, 200f);
        }

        StartCoroutine(DelayPlay());
    }

    IEnumerator DelayPlay()
    {
        // The short delay lets the overlay finish enabling before the particles start.
        yield return new WaitForSeconds(0.1f);
        handEffect.left.Play();
        handEffect.right.Play();
    }

    private void OnDisable()
    {
        handEffect.left.Stop();
        handEffect.right.Stop();
        AnalyticHelper.instance.SetCurrentLocation(LOCATION_NAME.PLAY_GAME);
    }
}
