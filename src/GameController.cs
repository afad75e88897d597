/*
 * A scene singleton holding a run's numbers. Start resets them, hands the current song to Spawner
 * and shows only the game UI. GameContinue counts a revive and shows the game UI again.
 */
using UnityEngine;

/// <summary>
/// Holds a run's outcome. The ball-and-tiles play itself is not part of this code.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController controller;
    public int score, diamond, stars, perfectCountMax, replayCount;
    public bool allowFS = true;
    public GameObject overlay;

    void Awake()
    {
        controller = this;
    }

    void Start()
    {
        GamePrepare();
    }

    public void GamePrepare()
    {
        // The chained assignment sets all five counters to 0.
        score = diamond = stars = perfectCountMax = replayCount = 0;
        Spawner.s.song = CoreData.instance.GetCurrentSong();
        UIController.ui.gameover.SetActive(false);
        UIController.ui.continueui.SetActive(false);
        UIController.ui.gameui.SetActive(true);
    }

    public void GameContinue(SONG_PLAY_COST cost)
    {
        // Each continue, by video or otherwise, adds one to replayCount.
        replayCount++;
        UIController.ui.gameui.SetActive(true);
    }

    public void ToggleOverlay(bool show)
    {
        if (overlay != null)
            overlay.SetActive(show);
    }
}
