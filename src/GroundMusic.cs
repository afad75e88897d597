using System.Collections;
using UnityEngine;

/// <summary>
/// Home screen music: loads the looping home track and plays it once it is ready.
/// </summary>
public class GroundMusic : MonoBehaviour
{
    Coroutine waiting;

    public void PlayMusic()
    {
        StopWaiting();
        SuperpoweredSDK.instance.LoadMusic(Application.streamingAssetsPath + "/home.wav", false, true);
        waiting = StartCoroutine(PlayWhenReady());
    }

    IEnumerator PlayWhenReady()
    {
        while (!SuperpoweredSDK.instance.IsReady())
            yield return null;
        waiting = null;
        SuperpoweredSDK.instance.PlayMusic();
    }

    public void StopMusic()
    {
        StopWaiting();
        SuperpoweredSDK.instance.PauseMusic();
    }

    void StopWaiting()
    {
        if (waiting != null)
            StopCoroutine(waiting);
        waiting = null;
    }
}
