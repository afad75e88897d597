/*
 * Drives the ball selection screen, where each child of the container is one ball, indexed by its
 * child position, and CoreData supplies which balls are open and which is selected. Click
 * highlights a ball. For a locked ball it shows the video or purchase button; for an open ball it
 * selects it, or starts gameplay if it was already selected. The last clicked index, kept in
 * selectedid, is the ball that UnlockBall and PayDiamonds open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallList : MonoBehaviour
{
    public Sprite selected;
    public Sprite normal;
    public Sprite lockVideo;
    public Sprite lockNormal;
    public GameObject[] balls;
    public GameObject ballContainer;
    public GameObject videoBtn;
    public GameObject purchaseBtn;
    public GameObject selectedBtn;
    public Text priceText;
    public static BallList instance;
    /// <summary>
    /// Index of the highlighted ball. After Click it can point at a locked ball, and that is the
    /// ball UnlockBall opens.
    /// </summary>
    int selectedid;
    private void Awake()
    {
        instance = this;
        // Rebuilds the array from the container's children and replaces anything assigned in the
        // Inspector, so the id passed to Click must equal the ball's child index.
        balls = new GameObject[ballContainer.transform.childCount];
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            balls[i] = ballContainer.transform.GetChild(i).gameObject;
        }
    }
    private void Start()
    {
        priceText.text = RemoteCfg.GetInt(RemoteCfg.Key.Price_Ball).ToString();
    }
    private void OnEnable()
    {
        // Clears the highlight left from the last time the screen was shown before reading the
        // stored selection. Only an open ball that matches the stored selection is highlighted
        // again.
        balls[selectedid].GetComponent<Image>().sprite = normal;
        selectedid = CoreData.GetSelectedBall();
        for(int i = 0; i < balls.Length; i++)
        {
            if (CoreData.IsOpenBall(i))
            {
                balls[i].transform.Find("Lock").gameObject.SetActive(false);
                if(selectedid == i)
                {
                    balls[i].GetComponent<Image>().sprite = selected;
                }
            }
            else
            {
                // Locked balls listed in videoItems get the video lock icon, and other locked
                // balls keep their current lock sprite.
                if (videoItems.Contains(i))
                    balls[i].transform.Find("Lock").GetComponent<Image>().sprite = lockVideo;
            }
            if (Configuration.isAdmin())
            {
                balls[i].transform.Find("ID").gameObject.SetActive(true);
                balls[i].transform.Find("ID").GetComponent<Text>().text = i.ToString();
            }
        }
    }
    public void Close()
    {
        SoundManager.instance.PlayGameButton();
        gameObject.SetActive(false);
        HomeManager.instance.ShowHome();
    }
    public void Click(int id)
    {
        SoundManager.instance.PlaySelect();
        // The old highlight is cleared even when the new ball is locked, so a locked ball can look
        // selected while CoreData still stores the last open one.
        balls[selectedid].GetComponent<Image>().sprite = normal;
        balls[id].GetComponent<Image>().sprite = selected;
        if (CoreData.IsOpenBall(id) == false)
        {
            selectedBtn.SetActive(false);
            if (videoItems.Contains(id))
            {
                videoBtn.SetActive(true);
                purchaseBtn.SetActive(false);
            }
            else
            {
                videoBtn.SetActive(false);
                purchaseBtn.SetActive(true);
            }
        }
        else
        {
            // A first click on an open ball only stores it as the selection, and a second click on
            // the same ball starts gameplay.
            if (selectedid != id)
            {
                videoBtn.SetActive(false);
                purchaseBtn.SetActive(false);
                CoreData.SetSelectedBall(id);
            }
            else
            {
                Util.GoToGamePlay();
            }
        }
        selectedid = id;
    }
    /// <summary>
    /// Price defaults to 0 and is passed to CoreData.SetOpenBall along with selectedid, the last
    /// clicked ball.
    /// </summary>
    public void UnlockBall(int price = 0)
    {
        balls[selectedid].transform.Find("Lock").gameObject.SetActive(false);
        CoreData.SetOpenBall(selectedid, price);
        videoBtn.SetActive(false);
        purchaseBtn.SetActive(false);
        Util.GoToGamePlay();
    }
    
    public void PayDiamonds()
    {
        // If the player has fewer diamonds than the remote ball price, the need-more dialog opens
        // for the ball-unlock reward instead.
        if(CoreData.instance.GetDiamonds() >= RemoteCfg.GetInt(RemoteCfg.Key.Price_Ball))
        {
            this.UnlockBall(RemoteCfg.GetInt(RemoteCfg.Key.Price_Ball));
        }
        else
        {
            Util.ShowNeedMore(RemoteCfg.GetInt(RemoteCfg.Key.Price_Ball), VIDEOREWARD.UNLOCKBALL);
        }
    }
    public void PlayVideo()
    {
        SoundManager.instance.PlayGameButton();
        AdsManager.instance.ShowRewardAds(VIDEOREWARD.UNLOCKBALL);
    }
    /// <summary>
    /// Indices of balls unlocked by a rewarded video instead of diamonds. Any other locked ball
    /// shows the purchase button.
    /// </summary>
    public static List<int> videoItems = new List<int>() { 6, 7, 10, 15, 20 };
}
