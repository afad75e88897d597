/*
 * Runs the home menu. Start shows the home tab, plays background music, and may open the daily
 * gift, the rating prompt and the video-diamond button. Tab buttons switch among content tabs
 * through ChangeContentTo, which cross-fades two alternating background images. The tab buttons
 * ignore clicks while onTransition is set. The static instance is assigned in Awake, so the most
 * recently awakened manager is the one reached through it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeManager : MonoBehaviour {
    public static HomeManager instance = null;

    #region Unity methods

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        ShowHome();
        groundMusic.PlayMusic();
        // The daily gift opens on its own only when the intro is off and an active gift day
        // exists, meaning GetActiveDay is zero or more.
        if (!Configuration.IntroIsOn() && DailyGift.GetActiveDay() >= 0)
        {
            Util.ShowPopUp("DailyGift");
        }

        RateUs.CheckAndOpenRate();

        if (RemoteCfg.GetBool(RemoteCfg.Key.VideoDiamondAtHome_Enable))
        {
            videoDiamondButton.SetActive(true);
        }
        else
        {
            videoDiamondButton.SetActive(false);
        }
    }

    #endregion
    #region Public methods
    public GameObject homeContainer;
    public GameObject adminButton;
    public GameObject videoDiamondButton;
    public BallList ballList;
    public Image bg1;
    public Image bg2;
    public Text songName;
    public GroundMusic groundMusic;

    public GameObject[] bottomButtons;
    public Sprite[] bgs;
    public GameObject[] contentTabs;
    /// <summary>
    /// Indexes both contentTabs and bgs. Since it starts at 0, the first ChangeContentTo(0) just
    /// shows tab 0 without a fade.
    /// </summary>
    private int activeId = 0;
    private bool onTransition = false;

    public Image disk;
    public Image diskMain;
    public Sprite[] listDisks;

    public void ShowHome_Click()
    {
        if (onTransition)
        {
            return;
        }
        SoundManager.instance.PlayGameButton();
        ShowHome();
    }

    [HideInInspector]
    public static bool isShowEster = false;
    public GameObject achievementBadge;
    public Text achievementBadgeText;

    /// <summary>
    /// The badge total adds one for each available share reward, one when no user is logged in, and
    /// one for each unlocked achievement that is not a new challenge. The badge is hidden when the
    /// total is 0.
    /// </summary>
    public void UpdateBadgeCount()
    {
        int count = 0;

        // Shared
        if (AchievementItem.IsFacebookShareAvailable())
            count++;

        if (AchievementItem.IsTwitterAvailable())
            count++;


        // FB login
        if (CoreUser.instance.user == null)
            count++;

        // Achievement
        for (int i = 0; i < CoreData.instance.achievementList.Count; i++)
        {
            if (CoreData.instance.achievementList[i].status == AchievementStatus.UNLOCK && !CoreData.instance.achievementList[i].isNewChallenge())
                count++;
        }

        if (count > 0)
        {
            achievementBadge.SetActive(true);
            achievementBadgeText.text = count.ToString();
        }
        else
        {
            achievementBadge.SetActive(false);
        }
    }    

    public void ShowHome()
    {
        // The admin button is updated before the transition guard, so it refreshes even when the
        // rest of ShowHome is skipped.
        if (Configuration.isAdmin())
        {
            adminButton.SetActive(true);
        }
        else
        {
            adminButton.SetActive(false);
        }

        if (onTransition)
        {
            return;
        }

        UpdateBadgeCount();

        TopBar.instance.ToggleDiamond(true);

        Item song = CoreData.instance.GetCurrentSong();
        songName.text = song.name;

        // The disk sprite is indexed by the current song's selected theme, so listDisks needs an
        // entry for every theme index.
        diskMain.sprite = listDisks[CoreData.GetSelectedTheme(song.path)];
        
        // Any open Tips popup is closed when returning home.
        if (Tips.instance != null)
        {
            Destroy(Tips.instance.gameObject);
        }
        ChangeContentTo(0);
        AnalyticHelper.instance.SetCurrentLocation(LOCATION_NAME.HOME);
    }

    public void AdminButton_click()
    {
        if (DevInfo.instance == null)
        {
            var obj = Util.ShowPopUp("DevInfo");
            DevInfo.instance = obj.GetComponent<DevInfo>();
        }
    }

    public void ShowBallList()
    {
        if (onTransition)
        {
            return;
        }
        SoundManager.instance.PlayGameButton();
        TopBar.instance.ToggleDiamond(true);
        ChangeContentTo(1);
        AnalyticHelper.instance.SetCurrentLocation(LOCATION_NAME.BALL_LIST);
    }

    public void ShowAchievement()
    {
        if (onTransition)
        {
            return;
        }
        SoundManager.instance.PlayGameButton();
        TopBar.instance.ToggleDiamond(true);
        ChangeContentTo(2);
        AnalyticHelper.instance.SetCurrentLocation(LOCATION_NAME.ACHIEVEMENT);
    }

    public void ShowSettings()
    {
        if (onTransition)
        {
            return;
        }
        SoundManager.instance.PlayGameButton();
        AnalyticHelper.ButtonClick(FIRE_EVENT.Button_Settings);
        ChangeContentTo(3);
        AnalyticHelper.instance.SetCurrentLocation(LOCATION_NAME.SETTINGS);
    }

    public void ShowTips(int style)
    {
        SoundManager.instance.PlayGameButton();
        // At most one Tips popup is created, but the analytics location is set to TIPS even when
        // one is already open.
        if (Tips.instance == null)
        {
            var obj = Util.ShowPopUp("Tips");
            obj.GetComponent<Tips>().SetStyle(style);
            if (style == 1)
            {
                AnalyticHelper.ButtonClick(FIRE_EVENT.Button_Tips);
            }
        }
        AnalyticHelper.instance.SetCurrentLocation(LOCATION_NAME.TIPS);
    }

    public void ShowDailyGift()
    {
        SoundManager.instance.PlayGameButton();
        Util.ShowPopUp("DailyGift");
        AnalyticHelper.ButtonClick(FIRE_EVENT.Button_DailyReward);
    }

    public void ShowLeaderBoard()
    {
        SoundManager.instance.PlayGameButton();
        LeaderBoardUI.instance.ShowBoard("Total", CoreData.GetBestScore("Total"));        
    }

    public void Play()
    {
        Util.GoToGamePlay();
        groundMusic.StopMusic();
    }
    #endregion

    #region Internal methods

    /// <summary>
    /// Switches to a content tab. Whichever of bg1 and bg2 is hidden becomes the visible one: it
    /// takes bgs[index] and fades from alpha 0 to 1 over 0.3 s while the other fades out. The old
    /// tab is hidden and the new one shown. bgs and contentTabs must have entries for every index
    /// passed in, 0 to 3 from the tab methods.
    /// </summary>
    void ChangeContentTo(int index)
    {
        if (index != activeId)
        {
            onTransition = true;

            Image active, inactive;
            if (bg1.transform.gameObject.activeSelf)
            {
                active = bg2;
                inactive = bg1;
            }
            else
            {
                active = bg1;
                inactive = bg2;
            }

            active.transform.gameObject.SetActive(true);
            active.sprite = bgs[index];
            active.canvasRenderer.SetAlpha(0f);
            active.CrossFadeAlpha(1f, 0.3f, false);

            inactive.CrossFadeAlpha(0f, 0.3f, false);

            contentTabs[activeId].SetActive(false);

            inactive.transform.gameObject.SetActive(false);

            activeId = index;
            
            onTransition = false;

            contentTabs[activeId].SetActive(true);
        }
        else
        {
            // Selecting the current tab only makes sure it is shown, with no fade.
            contentTabs[activeId].SetActive(true);
        }
    }
    #endregion

}
