/*
 * Runs the end-of-run results screen. Each time it is enabled with the effect flag set, it reads
 * the run's score, diamonds and stars from GameController, updates best score, best stars and
 * PlayerPrefs counters, and picks which offers to show: a lucky spin, double diamonds, and a ball
 * or song to unlock. Update counts the score and diamond labels up, while the MakeStarEffect
 * coroutine reveals each earned star, pays star bonuses and then checks achievements. The ball and
 * song picked in OnEnable are kept in fields so the later click and video-completed handlers act
 * on the same offer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class GameCompletedUI : MonoBehaviour
{
    // Top Bar
    public Button menuButton;
    public Text scoreText;
    public Text bestScoreText;
    public Text diamondText;
    public Text rankText;
    public Text songName;

    public Button replayButton;
    public Button shareButton;
    public GameObject x2Diamond;
    public GameObject diamondIcon;

    public GameObject unlockSong;
    public GameObject unlockBall;
    public GameObject unlockSongPlay;
    public GameObject unlockVideo;
    public GameObject unlockPurchase;
    public Text unlockSongName;
    public Text unlockSongPrice;
    public Text unlockSongDesc;

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject starExplo;
    /// <summary>
    /// Set in OnEnable; ShowNextBall and ShowNextSong also read it to hide a video-only unlock
    /// offer, so only the double-diamond offer is shown.
    /// </summary>
    private bool x2DiamondAvailable = false;
    /// <summary>
    /// Chosen by ShowNextSong; null when no song qualifies, in which case the song offer is hidden.
    /// </summary>
    Item nextSong;

    int score;
    int highestScore;
    /// <summary>
    /// Animated label values chased by Update; both are reset to 0 on each full OnEnable pass.
    /// </summary>
    float scoreUpdate;
    float diamondUpdate;

    /// <summary>
    /// Counts Replay presses. OnEnable never resets it, so it grows across runs for as long as this
    /// component lives, and it feeds the retry counter, analytics and tutorial reporting.
    /// </summary>
    int retry = 0;

    int stars;
    /// <summary>
    /// Best stars before this run. It is read before SetBestStars can overwrite it, so star bonuses
    /// go only to star levels newly reached.
    /// </summary>
    int oldStars;

    Item current;

    /// <summary>
    /// Cleared by Share so that hiding and re-showing the screen around the screenshot does not run
    /// the result pass again. Replay sets it back to true for the next run.
    /// </summary>
    bool effect = true;

    void OnEnable()
    {
        if (effect)
        {
            GameController.controller.ToggleOverlay(false);
            AnalyticHelper.instance.SetCurrentLocation(LOCATION_NAME.RESULT_GAME);
            // The bottom menu sits at y 140 when a banner is available and at 130 otherwise.
            var bottomMenu = transform.Find("BottomMenu").GetComponent<RectTransform>();
            if (AdsManager.instance.IsBannerAvailable())
            {
                bottomMenu.anchoredPosition = new Vector2(0f, 140f);
            }
            else
            {
                bottomMenu.anchoredPosition = new Vector2(0f, 130f);
            }

            TopBar.instance.ToggleScore(false);

            SoundManager.instance.PlayGameCompleted();
            current = CoreData.instance.GetCurrentSong();
            score = GameController.controller.score;
            // Must be read before the best-stars update below, or oldStars would already hold this
            // run's stars and no bonus would be paid.
            oldStars = CoreData.GetBestStars(current.path);

            // Update music coin
            if (GameController.controller.diamond > 0)
            {
                // Diamonds collected during the run are credited once here; Update only animates
                // the label toward the same amount.
                TopBar.instance.UpdateDiamond(GameController.controller.diamond, Income_Type.COLLECT_DIAMOND);
            }

            highestScore = CoreData.GetBestScore(current.path);

            scoreUpdate = 0;
            diamondUpdate = 0;

            stars = GameController.controller.stars;
            // Best stars are written only when the score beats the best score. For example, a
            // 3-star run scoring 80 against a best of 100 leaves the stored stars unchanged.
            // highestScore is raised so the best-score label shows the new value.
            if (highestScore < score)
            {
                CoreUser.instance.ReportScore(score, current.path);
                CoreData.SetBestStars(stars, current.path);
                highestScore = score;
            }
            
            AnalyticHelper.Song(SONG_STATUS.song_result, current, 0, 0, SONG_PLAY_COST.None);
            // A positive endlessMode is reported as song_end; otherwise the run counts as a
            // failure and reports the saved music time.
            if (Ball.b.endlessMode > 0)
            {
                AnalyticHelper.Song(SONG_STATUS.song_end, current, 0, 0, SONG_PLAY_COST.None);
            }
            else
            {
                AnalyticHelper.Song(SONG_STATUS.song_fail, current, Spawner.s.savedMusicTime, 0, SONG_PLAY_COST.None);
            }


            songName.text = current.name;

            StartCoroutine(MakeStarEffect());

            long myRank = 0;
            // The rank stays 0 unless a user exists and friends are loaded, and any rank that is
            // not positive shows as "--".
            if (CoreUser.instance.user != null && CoreUser.instance.loadedFriend)
            {
                myRank = CoreUser.instance.user.GetMyRank(Util.SongToBoardId(current.path));
            }
            rankText.text = myRank > 0 ? myRank.ToString() : "--";

            // If the player revived this run, the revive total grows by replayCount. Otherwise, if
            // Replay has been pressed before, the retry total grows by one.
            if (GameController.controller.replayCount > 0)
            {
                PlayerPrefs.SetInt("revive", PlayerPrefs.GetInt("revive", 0) + GameController.controller.replayCount);
            }
            else if (retry > 0)
            {
                PlayerPrefs.SetInt("retry", PlayerPrefs.GetInt("retry", 0) + 1);
            }

            // Reset so the next run's revive count starts from zero.
            GameController.controller.replayCount = 0;

            var perfectCount = PlayerPrefs.GetInt("perfect_count", 0);
            // perfect_count keeps the highest perfect streak seen across runs.
            if (perfectCount < GameController.controller.perfectCountMax)
            {
                PlayerPrefs.SetInt("perfect_count", GameController.controller.perfectCountMax);
            }

            bestScoreText.text = highestScore.ToString();
            
            x2Diamond.SetActive(false);

            // Process diamond icon
            diamondIcon.transform.localPosition = Util.SetPositionX(diamondIcon.transform.localPosition, 15);
            // The diamond row is hidden when the run collected no diamonds.
            if (GameController.controller.diamond == 0)
            {
                diamondIcon.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                diamondIcon.transform.parent.gameObject.SetActive(true);
            }

            // The lucky spin needs 3 stars this run and the feature flag. It also needs either the
            // always-on-3-stars flag or a previous best below 3 stars, so by default it is offered
            // only the first time a song reaches 3 stars.
            var useLuckySpin = stars == 3 && (RemoteCfg.GetBool(RemoteCfg.Key.LuckySpin_Alway3Stars) || oldStars < 3)
                                && RemoteCfg.GetBool(RemoteCfg.Key.LuckySpin_Enable);
            x2DiamondAvailable = GameController.controller.diamond >= RemoteCfg.GetInt(RemoteCfg.Key.X2Diamond_Condition);
            // When both offers qualify, a coin flip keeps only one: Range(0, 2) returns 0 or 1,
            // where 0 drops the spin and 1 drops double diamonds.
            if (useLuckySpin && x2DiamondAvailable)
            {
                // 50%
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    useLuckySpin = false;
                }
                else
                {
                    x2DiamondAvailable = false;
                }
            }

            if (useLuckySpin)
            {
                Util.ShowPopUp("LuckySpin");
            }
            if (x2DiamondAvailable)
            {
                // Double diamonds appear either as a popup or as the inline button. The inline
                // button shifts the diamond icon from x 15 to -50 to make room.
                if (RemoteCfg.GetBool(RemoteCfg.Key.X2Diamond_Popup))
                {
                    Util.ShowPopUp("X2Diamond");
                }
                else
                {
                    x2Diamond.SetActive(true);
                    diamondIcon.transform.localPosition = Util.SetPositionX(diamondIcon.transform.localPosition, -50);
                }
            }

            // Height divided by width at or below 1.6 catches wider screens, for example 1024x768
            // gives 1.33. At 1920x1080 the ratio is 1.78, so the name is left in place.
            if (Screen.height / (float)Screen.width <= 1.6)
            {
                songName.transform.localPosition = Util.SetPositionY(songName.transform.localPosition, -50);
            }

            // Range(0, 10) returns 0 to 9, so the song offer is shown directly 30% of the time (7,
            // 8, 9). Otherwise a ball offer is tried first and the song offer is the fallback when
            // no ball qualifies. Short-circuiting means ShowNextBall is not called in the 30%
            // case.
            if (UnityEngine.Random.Range(0, 10) > 6 || !ShowNextBall())
            {
                ShowNextSong();
            }
        }
    }

    public void CheckAchievements()
    {
        // Run after the star reveal and bonuses, so score, star, retry, revive and perfect
        // achievements see the values updated during OnEnable.
        AchievementObj.CheckTypes(new AchievementType[] { AchievementType.SCORE_100, AchievementType.SCORE_250, AchievementType.SCORE_500, AchievementType.SCORE_1000 });
        AchievementObj.CheckTypes(new AchievementType[] { AchievementType.STARS_1, AchievementType.STARS_10, AchievementType.STARS_ALL });
        AchievementObj.CheckTypes(new AchievementType[] { AchievementType.RETRY_50, AchievementType.RETRY_100 });
        AchievementObj.CheckTypes(new AchievementType[] { AchievementType.REVIVE_20, AchievementType.REVIVE_50 });
        AchievementObj.CheckTypes(new AchievementType[] { AchievementType.PERFECT_10 });
    }

    private int selectedBallID = -1;
    /// <summary>
    /// Picks a random ball to offer and returns whether one was found. With at least the ball price
    /// in diamonds, the candidates are locked balls that are not video items, shown with the
    /// purchase button. Otherwise the candidates are locked video items, shown with the video
    /// button. unlockBall is activated before the search and stays active on false, but the
    /// caller's ShowNextSong then deactivates it.
    /// </summary>
    public bool ShowNextBall()
    {
        unlockBall.SetActive(true);
        unlockSong.SetActive(false);

        var diamond = CoreData.instance.GetDiamonds();
        var list = new List<int>();
        bool isOnlyVideoItem = false;

        if (diamond >= RemoteCfg.GetInt(RemoteCfg.Key.Price_Ball))
        {
            for (int i = 0; i < CoreData.instance.ballGradient.Length; i++)
            {
                if (!CoreData.IsOpenBall(i) && !BallList.videoItems.Contains(i))
                {
                    list.Add(i);
                }
            }
        }
        else
        {
            foreach (var item in BallList.videoItems)
            {
                if (!CoreData.IsOpenBall(item))
                {
                    list.Add(item);
                    isOnlyVideoItem = true;
                }
            }
        }

        if (list.Count > 0)
        {
            // The Play button stays hidden until the ball is bought or unlocked by video;
            // NextBall_Click uses which button is visible to decide what to do.
            unlockBall.transform.Find("Btn/Play").gameObject.SetActive(false);
            
            if (!isOnlyVideoItem)
            {
                unlockBall.transform.Find("Btn/Purchase/Text").GetComponent<Text>().text = RemoteCfg.GetInt(RemoteCfg.Key.Price_Ball).ToString();
                unlockBall.transform.Find("Btn/Purchase").gameObject.SetActive(true);
                unlockBall.transform.Find("Btn/Video").gameObject.SetActive(false);
            }
            else
            {
                unlockBall.transform.Find("Btn/Purchase").gameObject.SetActive(false);
                unlockBall.transform.Find("Btn/Video").gameObject.SetActive(true);

                // A video-only ball offer gives way to the double-diamond offer.
                if (x2DiamondAvailable)
                {
                    unlockBall.SetActive(false);
                }
            }

            // Range with int arguments excludes the maximum, so the index is always within the
            // list.
            selectedBallID = list[UnityEngine.Random.Range(0, list.Count)];
            unlockBall.transform.Find("Container/Ball").GetComponent<MeshRenderer>().material = Util.GetBallMaterial(selectedBallID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Picks the song to promote. The first pass takes the first song in songList enumeration order
    /// that is either locked and affordable or of type UNLOCKED, which is offered through the video
    /// button. If none matches, the fallback takes the song, other than the current one, with the
    /// fewest best stars. The offer is then set up for the song's type: video, diamond price, or a
    /// play button for an open song.
    /// </summary>
    public void ShowNextSong()
    {
        unlockBall.SetActive(false);
        unlockSong.SetActive(true);


        unlockSongDesc.text = LocalizationManager.instance.GetLocalizedValue("NEW_SONG_CAN_UNLOCK");
        var diamond = CoreData.instance.GetDiamonds();
        nextSong = null;
        var e = RemoteFilesData.instance.songList.Values.GetEnumerator();
        while (e.MoveNext())
        {
            Item item = e.Current;

            var type = CoreData.GetSongType(item.path, item.type);
            if ((type == SONGTYPE.LOCK && item.diamonds <= diamond) || type == SONGTYPE.UNLOCKED)
            {
                nextSong = item;
                break;
            }
        }

        if (nextSong == null)
        {
            string minSp = null;
            // Starting at 4 lets any song with 0 to 3 stars qualify; the strict comparison keeps
            // the first song found on ties.
            var star = 4;
            foreach (var path in RemoteFilesData.instance.songList.Keys)
            {
                if (path != current.path && CoreData.GetBestStars(path) < star)
                {
                    star = CoreData.GetBestStars(path);
                    minSp = path;
                }
            }
            // minSp stays null if the current song is the only one in the list; nextSong then
            // stays null and the offer is hidden below.
            if (minSp != null)
                nextSong = RemoteFilesData.instance.songList[minSp];
        }

        if (nextSong != null)
        {
            unlockSong.SetActive(true);
            unlockSongName.text = nextSong.name;
            var type = CoreData.GetSongType(nextSong.path, nextSong.type);
            // For this type, the video button unlocks the song and no price is shown.
            if (type == SONGTYPE.UNLOCKED)
            {
                unlockSongPlay.SetActive(false);
                unlockSongPrice.transform.parent.gameObject.SetActive(false);
                unlockVideo.SetActive(true);
                unlockPurchase.SetActive(false);

                // Show x2 Diamond instead
                if (x2DiamondAvailable)
                {
                    unlockSong.SetActive(false);
                }

            }
            else if (type == SONGTYPE.LOCK)
            {
                unlockSongPrice.text = nextSong.diamonds.ToString();
                unlockSongPlay.SetActive(false);
                unlockSongPrice.transform.parent.gameObject.SetActive(true);
                unlockVideo.SetActive(false);
            }
            else
            {
                // Any other type is treated as already playable, so the offer becomes replaying it
                // to earn more stars.
                unlockSongPlay.SetActive(true);
                unlockSongPrice.transform.parent.gameObject.SetActive(false);
                unlockVideo.SetActive(false);

                unlockSongDesc.text = LocalizationManager.instance.GetLocalizedValue("SONG_NEED_IMPROVE");
            }
        }
        else
        {
            unlockSong.SetActive(false);
        }
    }

    void OnDisable()
    {
        // Stars are reset for the next reveal only while effect is true; when Share has cleared
        // it, they stay as they are.
        if (effect)
        {
            star1.SetActive(false);
            star2.SetActive(false);
            star3.SetActive(false);
        }
    }

    public void X2Diamond_Click()
    {
        // Responds only while the inline double-diamond button is visible.
        if (x2Diamond.activeSelf)
        {
            SoundManager.instance.PlayGameButton();
            AdsManager.instance.ShowRewardAds(VIDEOREWARD.X2DIAMOND, null);
        }
    }

    /// <summary>
    /// Applies the double-diamond reward. With a positive run total, the top bar is credited with
    /// that amount again and the total doubles, e.g. 12 becomes 24. With no diamonds, a fixed
    /// configured amount is added instead.
    /// </summary>
    public void X2DiamondFinish()
    {
        diamondIcon.transform.localPosition = Util.SetPositionX(diamondIcon.transform.localPosition, 15);
        x2Diamond.SetActive(false);

        if (GameController.controller.diamond > 0)
        {
            TopBar.instance.UpdateDiamond(GameController.controller.diamond, Income_Type.VIDEO_X2);
            GameController.controller.diamond *= 2;
        }
        else
        {
            TopBar.instance.UpdateDiamond(RemoteCfg.GetInt(RemoteCfg.Key.Diamond_Video_1st), Income_Type.VIDEO_X2);
            GameController.controller.diamond += RemoteCfg.GetInt(RemoteCfg.Key.Diamond_Video_1st);
        }
    }

    public void Rank_Click()
    {
        var song = CoreData.instance.GetCurrentSong().path;
        // Leaderboards open only for songs that are not local, and only when no BoardManager
        // exists yet, so a second board is never stacked.
        if (!RemoteFilesData.instance.IsLocalSong(song))
        {
            SoundManager.instance.PlayGameButton();
            if (BoardManager.instance == null)
            {
                var o = Util.ShowPopUp("LeaderBoard");
                o.GetComponent<BoardManager>().SetupBoard(Util.SongToBoardId(song), CoreData.GetBestScore(song));
            }
        }
    }
    /// <summary>
    /// Each counter advances by deltaTime times its target, so it reaches the target in about one
    /// second whatever the size. For example, a score of 300 at 60 fps adds 5 per frame. Once it
    /// reaches or passes the target, the exact value is shown. The diamond counter follows the live
    /// total, so bonuses added later also count up.
    /// </summary>
    void Update()
    {
        if (scoreUpdate < score)
        {
            scoreUpdate += Time.deltaTime * score;
            scoreText.text = Mathf.Round(scoreUpdate).ToString();
        }
        else
        {
            scoreText.text = score.ToString();
        }

        if (diamondUpdate < GameController.controller.diamond)
        {
            diamondUpdate += Time.deltaTime * GameController.controller.diamond;
            diamondText.text = "+" + Mathf.Round(diamondUpdate).ToString();
        }
        else
        {
            diamondText.text = "+" + GameController.controller.diamond.ToString();
        }
    }

    /// <summary>
    /// Waits 0.5 s, then reveals each earned star in turn, pays a bonus for each star above the old
    /// best (oldStars 1 and stars 3 gives two bonuses), doubles the run's diamonds when isNoAds is
    /// set, and checks achievements after another 0.5 s.
    /// </summary>
    IEnumerator MakeStarEffect()
    {
        yield return new WaitForSeconds(0.5f);

        Vector3 scale = new Vector3(1f, 1f, 0f);

        if (stars >= 1)
        {
            star1.SetActive(true);
            // t falls from 1 to 0 at three times real time, so each pop lasts about a third of a
            // second. The curve value times 13 sets the size, and scale's zero z keeps the star
            // flat.
            for (float t = 1f; t > 0f; t -= Time.deltaTime * 3f)
            {
                star1.transform.localScale = Configuration.instance.defaultCurve.Evaluate(t) * 13f * scale;
                yield return null;
            }
            star1.transform.localScale = scale;
            MakeCameraEffect();
            SoundManager.instance.PlayStar();
            if (oldStars < 1)
            {
                UpdateDiamondStarBonus();
            }
        }

        if (stars >= 2)
        {
            star2.SetActive(true);
            for (float t = 1f; t > 0f; t -= Time.deltaTime * 3f)
            {
                star2.transform.localScale = Configuration.instance.defaultCurve.Evaluate(t) * 13f * scale;
                yield return null;
            }
            star2.transform.localScale = scale;
            MakeCameraEffect();
            SoundManager.instance.PlayStar();
            if (oldStars < 2)
            {
                UpdateDiamondStarBonus();
            }
        }

        if (stars >= 3)
        {
            star3.SetActive(true);
            for (float t = 1f; t > 0f; t -= Time.deltaTime * 3f)
            {
                star3.transform.localScale = Configuration.instance.defaultCurve.Evaluate(t) * 13f * scale;
                yield return null;
            }
            star3.transform.localScale = scale;
            MakeCameraEffect();
            SoundManager.instance.PlayStar();
            if (oldStars < 3)
            {
                UpdateDiamondStarBonus();
            }
        }

        if (Configuration.instance.isNoAds)
        {
            TopBar.instance.UpdateDiamond(GameController.controller.diamond, Income_Type.NONE);
            // The no-ads doubling credits the top bar with the current total and then adds the
            // total to itself, after any star bonuses.
            GameController.controller.diamond += GameController.controller.diamond;
            diamondText.text = "+" + GameController.controller.diamond.ToString();
        }

        yield return new WaitForSeconds(0.5f);

        CheckAchievements();
    }

    void UpdateDiamondStarBonus()
    {
        // Each call adds the configured bonus to both the player's balance and this run's total
        // shown on screen.
        int bonusDiamond = RemoteCfg.GetInt(RemoteCfg.Key.Diamond_StarBonus);
        TopBar.instance.UpdateDiamond(bonusDiamond, Income_Type.COLLECT_STARS);
        GameController.controller.diamond += bonusDiamond;
        diamondText.text = "+" + GameController.controller.diamond.ToString();
    }

    void MakeCameraEffect()
    {
        iTween.ShakePosition(gameObject, new Vector3(0.1f, 0.1f, 0), 0.1f);
    }

    public void NextSong_Click()
    {
        // A visible Play button means the song is already open, so it is played; otherwise the
        // unlock path runs.
        if (unlockSongPlay.activeSelf)
        {
            NextSongPlay();
        }
        else
        {
            NextSongUnlock();
        }
    }

    public void NextBall_Click()
    {
        SoundManager.instance.PlayGameButton();
        // The action follows whichever ball button ShowNextBall or a later unlock left visible:
        // Play selects the ball and replays, Purchase spends diamonds, and otherwise a reward
        // video is requested.
        if (unlockBall.transform.Find("Btn/Play").gameObject.activeSelf)
        {
            CoreData.SetSelectedBall(selectedBallID);
            Ball.b.mr.material = Util.GetBallMaterial(CoreData.GetSelectedBall());
            Replay();
        }
        else if (unlockBall.transform.Find("Btn/Purchase").gameObject.activeSelf)
        {
            // The balance is checked again because it may have changed since the offer was built.
            // A negative UpdateDiamond amount deducts the price.
            if (CoreData.instance.GetDiamonds() >= RemoteCfg.GetInt(RemoteCfg.Key.Price_Ball))
            {
                TopBar.instance.UpdateDiamond(-RemoteCfg.GetInt(RemoteCfg.Key.Price_Ball), Income_Type.NONE);
                CoreData.SetOpenBall(selectedBallID);
                unlockBall.transform.Find("Btn/Play").gameObject.SetActive(true);
                unlockBall.transform.Find("Btn/Purchase").gameObject.SetActive(false);
                AnalyticHelper.ScreenResult("BallUnlock_Diamond");

                Util.GoToGamePlay();
            }
            else
            {
                Util.ShowNeedMore(RemoteCfg.GetInt(RemoteCfg.Key.Price_Ball), VIDEOREWARD.UNLOCKBALL, null);
            }
        }
        else
        {
            AdsManager.instance.ShowRewardAds(VIDEOREWARD.UNLOCKBALL, null);
            AnalyticHelper.ScreenResult("BallUnlock_Video");

        }
    }
    public void NextSongUnlock()
    {
        if (nextSong != null)
        {
            var type = CoreData.GetSongType(nextSong.path, nextSong.type);
            // UNLOCKED songs are unlocked by video. Other types are paid for with the song's
            // diamond price, and a shortfall opens the need-more prompt.
            if (type == SONGTYPE.UNLOCKED)
            {
                SoundManager.instance.PlayGameButton();
                AdsManager.instance.ShowRewardAds(VIDEOREWARD.UNLOCKSONG, null);
                AnalyticHelper.ScreenResult("SongUnlock_Video");
            }
            else
            {
                if (CoreData.instance.GetDiamonds() >= nextSong.diamonds)
                {
                    CoreData.instance.SetOpenSong(nextSong.path, nextSong.diamonds);
                    unlockSongPlay.SetActive(true);
                    unlockSongPrice.transform.parent.gameObject.SetActive(false);
                    unlockSongDesc.text = LocalizationManager.instance.GetLocalizedValue("SONG_UNLOCKED");
                    AnalyticHelper.ScreenResult("SongUnlock_Diamond");
                    Util.GoToGamePlay(nextSong.path);
                }
                else
                {
                    Util.ShowNeedMore(nextSong.diamonds, VIDEOREWARD.UNLOCKSONG, null);
                }
            }
        }
    }

    public void NextBall_VideoCompleted()
    {
        // selectedBallID starts at -1, so nothing is opened unless ShowNextBall picked a ball.
        if (selectedBallID >= 0)
        {
            CoreData.SetOpenBall(selectedBallID);
            unlockBall.transform.Find("Btn/Play").gameObject.SetActive(true);
            unlockBall.transform.Find("Btn/Video").gameObject.SetActive(false);
            Util.GoToGamePlay();
        }
    }

    public void NextSong_VideoCompleted()
    {
        if (nextSong != null)
        {
            var path = nextSong.path;
            CoreData.instance.SetOpenSong(path);
            unlockVideo.SetActive(false);
            unlockSongPlay.SetActive(true);
            unlockSongDesc.text = LocalizationManager.instance.GetLocalizedValue("SONG_UNLOCKED");
            Util.GoToGamePlay(path);
        }
    }

    public void NextSongPlay()
    {
        SoundManager.instance.PlayGameButton();
        Util.GoToGamePlay(nextSong.path);
    }

    public void Replay()
    {
        // The retry counter is increased before the analytics call, so the first replay reports 1.
        retry++;
        // Restores the full result pass for the next OnEnable. Deactivating the object below runs
        // OnDisable, which then hides the stars.
        effect = true;
        SoundManager.instance.PlayGameButton();
        GameController.controller.GamePrepare();
        AnalyticHelper.Song(SONG_STATUS.song_start, Spawner.s.song, 0, retry, SONG_PLAY_COST.Free);
        gameObject.SetActive(false);

        AnalyticHelper.ButtonClick(FIRE_EVENT.Button_Replay);
    }

    public void Back()
    {
        // Tutorial completion is reported before isTutorial is cleared.
        if (Configuration.instance.isTutorial)
        {
            string song = CoreData.instance.GetCurrentSong().path;
            AnalyticHelper.Tutorial("tutorial_finish",
                AnalyticHelper.instance.playDuration,
                CoreData.GetBestScore(song),
                CoreData.GetBestStars(song),
                PlayerPrefs.GetInt("revive", 0),
                retry);
        }

        Configuration.instance.isTutorial = false;

        SoundManager.instance.PlayGameButton();
        AnalyticHelper.ButtonClick(FIRE_EVENT.Button_Menu);
        
        
        Util.GoToHome();

    }

    public void Share()
    {
        // Sharing is allowed only once the score counter has finished, so the screenshot shows the
        // final score.
        if (scoreUpdate >= score)
        {
            AnalyticHelper.ButtonClick(FIRE_EVENT.Button_Share);

            // Cleared before the screenshot so the next OnEnable and OnDisable skip the result
            // pass and the star reset.
            effect = false;
            SoundManager.instance.PlayGameButton();
            StartCoroutine(TakeSSAndShare());
            AnalyticHelper.Share(CoreData.instance.GetCurrentSong());
        }
    }

    private IEnumerator TakeSSAndShare()
    {
        // ReadPixels must run after the frame has rendered, or it would capture an incomplete
        // frame.
        yield return new WaitForEndOfFrame();

        String screenshotName = "screenshot.png";
        try
        {
            Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            ss.Apply();
            // The same file name in the temporary cache is overwritten on each share.
            string filePath = Path.Combine(Application.temporaryCachePath, screenshotName);
            File.WriteAllBytes(filePath, ss.EncodeToPNG());
            // The texture is destroyed once encoded, so each share does not leave a screen-sized
            // texture behind.
            Destroy(ss);

            string shareMessage = "What an awesome trending music game! \nVery funny, exicting, and challenge!\nCheck it Out! 👉" + Application.productName + "👈 \n#" + Application.productName.Replace(" ", string.Empty);
            shareMessage += " \n" + Util.GetAppUrl();

            new NativeShare().AddFile(filePath)
                .SetSubject(Application.productName)
                .SetText(shareMessage)
                .Share();
        }
        catch (Exception e)
        {
            // Any failure while capturing, writing or sharing is shown to the player as a message
            // instead of stopping the coroutine.
            Util.ShowMessage("Error: " + e.ToString());
        }

    }
}
