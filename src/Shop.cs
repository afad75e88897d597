using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop popup. In need-more mode it shows how many diamonds are missing. Purchases go through the
/// app store.
/// </summary>
public class Shop : MonoBehaviour
{
    public static Shop instance;
    public Text needMoreText;
    bool needMore;

    void Awake()
    {
        instance = this;
    }

    public bool IsNeedMore()
    {
        return needMore;
    }

    public void ShowNeedMore(int price, VIDEOREWARD reward, Action callback)
    {
        needMore = true;
        needMoreText.text = (price - CoreData.instance.GetDiamonds()).ToString();
        needMoreText.gameObject.SetActive(true);
    }

    public static void BuySong(string songId)
    {
        SongList.paySongID = songId;
        AppStore.Buy(songId, paid => { if (paid) SongList.ShopPaySingleCompleted(); });
    }

    public static void BuyPackage()
    {
        AppStore.Buy("package", paid => { if (paid) SongList.ShopPayPackageCompleted(); });
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
