/*
 * Handles the fail dialog's buttons. Each one resets timeScale to 1, because the fail dialog froze
 * time, and then either reloads the current scene or loads MainMenu, after first showing a Unity
 * Ads ad if one is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameFailScript : MonoBehaviour {

    public void RestartButtonClicked()
    {
        Time.timeScale = 1;
        PlayClickSound();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void HomeButtonClicked()
    {
        PlayClickSound();
        Time.timeScale = 1;
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        Application.LoadLevel("MainMenu");
    }

    private void PlayClickSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {

            GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        }

        else
        {

        }
    }
}
