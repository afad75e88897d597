/*
 * A popup showing the app identifier, the current song's path and the diamond count, one per line;
 * Close destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevInfo : MonoBehaviour
{
    public static DevInfo instance;
    public Text info;

    void Awake()
    {
        instance = this;
        info.text = Application.identifier + "\n" + CoreData.instance.GetCurrentSong().path + "\n" + CoreData.instance.GetDiamonds();
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
