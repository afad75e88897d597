/*
 * Keeps itself as the static instance and opens the "LeaderBoard" popup, handing it a board id and
 * score, only while BoardManager.instance is null.
 */
using UnityEngine;

public class LeaderBoardUI : MonoBehaviour
{
    public static LeaderBoardUI instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowBoard(string boardId, int score)
    {
        if (BoardManager.instance == null)
        {
            var o = Util.ShowPopUp("LeaderBoard");
            if (o != null)
                o.GetComponent<BoardManager>().SetupBoard(boardId, score);
        }
    }
}
