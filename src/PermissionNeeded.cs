/*
 * Popup that records itself as the instance; OK hands control to SongList.PrepareShowFileSelector
 * and Close destroys the popup object.
 */
using UnityEngine;

public class PermissionNeeded : MonoBehaviour
{
    public static PermissionNeeded instance;

    void Awake()
    {
        instance = this;
    }

    public void OK()
    {
        SongList.instance.PrepareShowFileSelector();
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
