/*
 * Runs the continue offer after a failed run. Each time the panel is enabled, it picks the diamond
 * price for the current replay, chooses which of the video and diamond buttons to show from remote
 * config, sets the prompt text and starts a three-second countdown. The countdown coroutine is
 * kept in ie so every button path can stop it. When the countdown reaches zero, or EndWaitPay
 * finds too few diamonds, Cancel switches to the game-over panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContinueUI : MonoBehaviour
{
    public Button continueVideoButton;
    public Button continueButtonDiamond;
    public Text countDownText;
    public IEnumerator ie;
    public Text continueText;
    public Text priceText;

    private int continuePrice = 20;
    /// <summary>
    /// Kept across openings and reset only when replayCount is 0, so under the 1:3 option the
    /// diamond continue is offered once per run.
    /// </summary>
    private bool alreadyUseDiamond = false;
    /// <summary>
    /// Saved so OnEnable can put the diamond button back after the 1:0 option moved it into the
    /// video button's place.
    /// </summary>
    private Vector3 continueButtonDiamondPos;                       //컨티뉴 버튼 기준위치
    public GameObject[] countDownParts;

    void Awake()
    {
        continueButtonDiamondPos = continueButtonDiamond.transform.localPosition;
        continueVideoButton.onClick.AddListener(ButtonVideo_Click);
        continueButtonDiamond.onClick.AddListener(ButtonDiamond_Click);
    }

    public void ButtonVideo_Click()
    {
        // Only requests the rewarded ad and stops the countdown. The panel is not closed here.
        AdsManager.instance.ShowRewardAds(VIDEOREWARD.CONTINUE);

        AnalyticHelper.FireEvent(FIRE_EVENT.GAME_CONTINUE, new Dictionary<string, object> { { "Type", "Video" } });

        if (ie != null)
            StopCoroutine(ie);
    }
    public void ButtonDiamond_Click()
    {
        // On success the run continues, the top bar shows the price taken off and the panel
        // closes. Otherwise the need-more dialog opens. In both cases the countdown stops, so the
        // panel no longer times out.
        if (CoreData.instance.GetDiamonds() >= continuePrice)
        {
            GameController.controller.GameContinue(SONG_PLAY_COST.Diamonds);
            TopBar.instance.UpdateDiamond(-continuePrice);
            alreadyUseDiamond = true;
            AnalyticHelper.FireEvent(FIRE_EVENT.GAME_CONTINUE, new Dictionary<string, object> { { "Type", "Diamond" } });
            UIController.ui.continueui.SetActive(false);
        }
        else
        {
            Util.ShowNeedMore(continuePrice, VIDEOREWARD.CONTINUE);
        }

        if (ie != null)
            StopCoroutine(ie);
    }

    /// <summary>
    /// Same diamond continue as the button, except that a player who cannot pay goes straight to
    /// Cancel.
    /// </summary>
    public void EndWaitPay()
    {
        if (CoreData.instance.GetDiamonds()>= continuePrice)
        {
            GameController.controller.GameContinue(SONG_PLAY_COST.Diamonds);
            TopBar.instance.UpdateDiamond(-continuePrice);
            alreadyUseDiamond = true;
            AnalyticHelper.FireEvent(FIRE_EVENT.GAME_CONTINUE, new Dictionary<string, object> { { "Type", "Diamond" } });
            UIController.ui.continueui.SetActive(false);
        }
        else
        {
            Cancel();
        }
    }

    private void OnEnable()
    {
        AnalyticHelper.instance.SetCurrentLocation(LOCATION_NAME.CONTINUE_GAME);
        TopBar.instance.ToggleScore(false);
        if (GameController.controller.replayCount == 0)
            alreadyUseDiamond = false;

        // Default is 50. Otherwise the remote Reborn_Price list is indexed by replayCount, reusing
        // the last entry past its end. With 10,20,40, replayCount 1 costs 20 and replayCount 5
        // costs 40.
        continuePrice = 50;
        int[] prices = RemoteCfg.GetIntArray(RemoteCfg.Key.Reborn_Price, ',');
        if (prices != null)
        {
            if (prices.Length > GameController.controller.replayCount)
                continuePrice = prices[GameController.controller.replayCount];
            else
                continuePrice = prices[prices.Length - 1];
        }

        priceText.text = "-" + continuePrice.ToString();
        // Restored first because an earlier 1:0 opening may have moved the button.
        continueButtonDiamond.transform.localPosition = continueButtonDiamondPos;
        // 1:1 shows both buttons and 0:1 shows video only. 1:0 shows the diamond button alone in
        // the video slot when affordable, else video only. 1:3 shows both until a diamond continue
        // is used this run. Any other value shows both when affordable, else video only.
        switch (RemoteCfg.GetString(RemoteCfg.Key.Reborn_Options))
        {
            case "1:1"://두개모두있는경우
                continueVideoButton.transform.parent.gameObject.SetActive(true);
                continueButtonDiamond.gameObject.SetActive(true);
                break;
            case "0:1":
                continueVideoButton.transform.parent.gameObject.SetActive(true);
                continueButtonDiamond.gameObject.SetActive(false);
                break;
            case "1:0":
                if (CoreData.instance.GetDiamonds() >= continuePrice)
                {
                    continueVideoButton.transform.parent.gameObject.SetActive(false);
                    continueButtonDiamond.gameObject.SetActive(true);
                    continueButtonDiamond.transform.localPosition = continueVideoButton.transform.parent.localPosition;
                }
                else
                {
                    continueVideoButton.transform.parent.gameObject.SetActive(true);
                    continueButtonDiamond.gameObject.SetActive(false);
                }
                break;
            case "1:3":
                if (alreadyUseDiamond)
                {
                    continueVideoButton.transform.parent.gameObject.SetActive(true);
                    continueButtonDiamond.gameObject.SetActive(false);
                }
                else
                {
                    continueVideoButton.transform.parent.gameObject.SetActive(true);
                    continueButtonDiamond.gameObject.SetActive(true);
                }
                break;
            default:
                if (CoreData.instance.GetDiamonds() >= continuePrice)
                {
                    continueVideoButton.transform.parent.gameObject.SetActive(true);
                    continueButtonDiamond.gameObject.SetActive(true);

                }
                else
                {
                    continueVideoButton.transform.parent.gameObject.SetActive(true);
                    continueButtonDiamond.gameObject.SetActive(false);
                }
                break;
        }

        // Stopping the previous countdown keeps two from running when the panel is re-enabled.
        if (ie != null)
            StopCoroutine(ie);
        ie = CountDown(3);
        StartCoroutine(ie);

        int bestScore = CoreData.GetBestScore(CoreData.instance.GetCurrentSong().path);
        // With best 120 and score 95, a green 25 at size 42 replaces {0}.
        if (bestScore > GameController.controller.score)
        {
            int needed = bestScore - GameController.controller.score;

            continueText.text = LocalizationManager.instance.GetLocalizedValue("NEED_MORE_SCORE").Replace("{0}", "<size=42><color='#00E031'> " + needed + " </color></size>");
        }
        else
        {
            continueText.text = LocalizationManager.instance.GetLocalizedValue("CONTINUE_TEXT");
        }
    }

    /// <summary>
    /// Shows 3, 2 and 1 a second apart. After the third wait time is 0, so it shows 0, waits a
    /// frame and calls Cancel, which stops this coroutine through ie.
    /// </summary>
    IEnumerator CountDown(float time)
    {
        do
        {
            countDownText.text = time.ToString();
            time -= 1;
            yield return new WaitForSeconds(1);
            if (Mathf.Approximately(time, 0))
            {
                countDownText.text = "0";
                yield return null;
                Cancel();
            }
        } while (time >= 0);
    }

    public void Cancel()
    {
        if (ie != null)
            StopCoroutine(ie);
        UIController.ui.gameover.SetActive(true);
        gameObject.SetActive(false);

        // The interstitial is requested only when ads are available and allowFS is set.
        if (Configuration.isAdAvailable() && GameController.controller.allowFS)
        {
            Configuration.SetTutorialAdOn();
            AdsManager.instance.RequestInterstitialVideo();
        }
    }
}
