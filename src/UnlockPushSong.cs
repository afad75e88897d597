using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells that the pushed song is now in the list. Shown once: opening it clears songid.
/// </summary>
public class UnlockPushSong : MonoBehaviour
{
    public static string songid;
    public Text songName;

    void Awake()
    {
        Item item;
        if (songid != null && RemoteFilesData.instance.songList.TryGetValue(songid, out item))
            songName.text = item.name;
        songid = null;
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
