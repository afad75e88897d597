using UnityEngine;

public class Tips : MonoBehaviour
{
    public static Tips instance;
    public GameObject[] styles;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows only the page of the given style.
    /// </summary>
    public void SetStyle(int style)
    {
        for (int i = 0; i < styles.Length; i++)
            styles[i].SetActive(i == style);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
