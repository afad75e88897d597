using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Leaderboard popup. There is no board server, so it shows only the player's own entry.
/// </summary>
public class BoardManager : MonoBehaviour
{
    public static BoardManager instance;
    public Text boardText;
    public Text scoreText;

    void Awake()
    {
        instance = this;
    }

    public void SetupBoard(string boardId, int score)
    {
        boardText.text = boardId;
        scoreText.text = score.ToString();
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
