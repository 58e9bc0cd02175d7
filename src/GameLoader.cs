/*
 * Caps the frame rate at 60, goes fullscreen at the current resolution, and quits when Escape is
 * pressed.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
        Screen.SetResolution(Screen.width, Screen.height, true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
