/*
 * Awake stores the scene's ball in b for static access.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public static Ball b;
    public int endlessMode;
    public MeshRenderer mr;

    void Awake()
    {
        b = this;
    }
}
