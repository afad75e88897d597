/*
 * A kept singleton that shows a rewarded video through AdNetwork and pays the reward only when the
 * video was watched. The reward goes to the screen that asked for it: the continue screen, the
 * results screen, the ball list, the song list, the upload flow or the diamond button.
 * Interstitials and the banner state come straight from AdNetwork.
 */
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A watched video pays the reward to the screen that asked for it.
    /// </summary>
    public void ShowRewardAds(VIDEOREWARD reward, Action callback = null)
    {
        AdNetwork.ShowRewardedVideo(watched => { if (watched) Pay(reward, callback); });
    }

    void Pay(VIDEOREWARD reward, Action callback)
    {
        // True while the results screen exists and is showing; it sends ball and song unlocks to
        // that screen instead of the ball list or the caller's callback.
        bool results = UIController.ui != null && UIController.ui.gameover.activeInHierarchy;
        switch (reward)
        {
            case VIDEOREWARD.CONTINUE:
                // Counts a revive and shows the game UI again, then hides the continue screen.
                GameController.controller.GameContinue(SONG_PLAY_COST.Video);
                UIController.ui.continueui.SetActive(false);
                break;
            case VIDEOREWARD.X2DIAMOND:
                UIController.ui.gameover.GetComponent<GameCompletedUI>().X2DiamondFinish();
                break;
            case VIDEOREWARD.UNLOCKBALL:
                if (results)
                    UIController.ui.gameover.GetComponent<GameCompletedUI>().NextBall_VideoCompleted();
                else
                    BallList.instance.UnlockBall();
                break;
            case VIDEOREWARD.UNLOCKSONG:
                if (results)
                    UIController.ui.gameover.GetComponent<GameCompletedUI>().NextSong_VideoCompleted();
                else if (callback != null)
                    callback();
                break;
            case VIDEOREWARD.UPLOADSONG:
                SongList.instance.AskConfirmPermission();
                break;
            case VIDEOREWARD.GETDIAMOND:
                // Adds the configured video bonus through the top bar, which also records the
                // income type.
                TopBar.instance.UpdateDiamond(Configuration.instance.diamondsVideoBonus, Income_Type.VIDEO_REWARD);
                // instance is the button that woke last: the Shop's one is gone once the Shop closes.
                VideoDiamondBtn button = VideoDiamondBtn.instance != null ? VideoDiamondBtn.instance : FindObjectOfType<VideoDiamondBtn>();
                if (button != null)
                    button.IncreaseDiamondsVideoBonus();
                break;
        }
    }

    public void RequestInterstitialVideo()
    {
        AdNetwork.ShowInterstitial();
    }

    public bool IsBannerAvailable()
    {
        return AdNetwork.bannerShown;
    }
}
