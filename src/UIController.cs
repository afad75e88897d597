/*
 * Awake stores it in ui, exposing its three public panel objects to other scripts.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public static UIController ui;
    public GameObject continueui;
    public GameObject gameover;
    public GameObject gameui;

    void Awake()
    {
        ui = this;
    }
}
