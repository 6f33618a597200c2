/*
 * Scene switcher that opens GameManager.levelToLoad, or the menu when nothing was set.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (GameManager.levelToLoad == null)
        {
            Application.LoadLevel("Menu");
        }
        else
        {
            // Only the two game levels keep the screen awake; any other scene restores the system
            // timeout.
            if (GameManager.levelToLoad == "Game" || GameManager.levelToLoad == "Game2")
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            else
                Screen.sleepTimeout = SleepTimeout.SystemSetting;

            Application.LoadLevel(GameManager.levelToLoad);
        }
    }
}
