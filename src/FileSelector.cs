/*
 * Awake walks the sd card path from SuperpoweredSDK through all subfolders, sorts the paths, and
 * adds a row only for .wav or .mp3 files in any letter case. Choosing a row adds the file as an
 * OPEN local song, saves the local list and charges the upload price when the song list's
 * buttonType is 3. It then reloads the song list and destroys the popup.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the audio files on the sd card, one row each (a copy of rowTemplate), and imports the
/// chosen one as a local song.
/// </summary>
public class FileSelector : MonoBehaviour
{
    public static FileSelector instance;
    public GameObject rowTemplate;

    void Awake()
    {
        instance = this;
        string dir = SuperpoweredSDK.instance.AndroidSdCardPath();
        if (!Directory.Exists(dir))
            return;
        string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
        Array.Sort(files);
        foreach (string file in files)
        {
            string ext = Path.GetExtension(file).ToLower();
            if (ext != ".wav" && ext != ".mp3")
                continue;
            GameObject row = Instantiate(rowTemplate, rowTemplate.transform.parent, false);
            row.SetActive(true);
            row.GetComponentInChildren<Text>().text = Path.GetFileName(file);
            // Each lambda captures its own file, since a foreach variable is new for each pass.
            row.GetComponent<Button>().onClick.AddListener(() => Choose(file));
        }
    }

    void Choose(string file)
    {
        // Keyed by full path, so choosing the same file again replaces its entry rather than
        // adding a second one.
        RemoteFilesData.instance.localSongList[file] = new Item { path = file, name = Path.GetFileNameWithoutExtension(file), type = SONGTYPE.OPEN };
        RemoteFilesData.instance.SaveLocalSongs();
        if (SongList.instance.buttonType == 3)
            TopBar.instance.UpdateDiamond(-RemoteCfg.GetInt(RemoteCfg.Key.Price_Upload_Song));
        SongList.instance.ReloadSongs();
        Destroy(gameObject);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
