/*
 * A song-list row: SetSong copies the type, id and diamond price from an Item and fills the
 * labels, and Click routes by type to a diamond unlock, a rewarded video, a store purchase, or
 * straight to gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the song list; its button calls Click.
/// </summary>
public class SongItem : MonoBehaviour
{
    public SONGTYPE type;
    public string songID;
    public Text nameText, priceText;
    int price;

    public void SetSong(SONGTYPE type, Item item)
    {
        this.type = type;
        songID = item.path;
        price = item.diamonds;
        nameText.text = item.name;
        if (priceText != null)
            priceText.text = price.ToString();
    }

    public void Click()
    {
        SoundManager.instance.PlayGameButton();
        // Copying the id into a local means the video callback opens the song that was clicked,
        // even if SetSong later changes songID.
        string id = songID;
        switch (type)
        {
            case SONGTYPE.LOCK:
                // With 80 diamonds and a price of 100, the Shop popup opens in need-more mode
                // showing 20; at 100 or more, the song opens through SongList.
                if (CoreData.instance.GetDiamonds() >= price)
                    SongList.instance.OpenSongAndPlay(transform, price);
                else
                    Util.ShowNeedMore(price, VIDEOREWARD.UNLOCKSONG);
                break;
            case SONGTYPE.VIDEO:
            case SONGTYPE.UNLOCKED:
                AdsManager.instance.ShowRewardAds(VIDEOREWARD.UNLOCKSONG, () => SongList.instance.OpenSongByID(id));
                break;
            case SONGTYPE.PAY:
                Shop.BuySong(id);
                break;
            // Any other type plays at once; a PUSH song is first marked open in CoreData.
            default:
                if (type == SONGTYPE.PUSH)
                    CoreData.instance.SetOpenSong(id);
                Util.GoToGamePlay(id);
                break;
        }
    }

    /// <summary>
    /// The album row's button: buys the whole package.
    /// </summary>
    public void BuyPackage()
    {
        Shop.BuyPackage();
    }
}
