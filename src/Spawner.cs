/*
 * Exposes itself as s, with a song and a saved music time, for other scripts.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public static Spawner s;
    public float savedMusicTime;
    public Item song;

    void Awake()
    {
        s = this;
    }
}
