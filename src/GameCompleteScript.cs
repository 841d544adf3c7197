/*
 * Handles the level-complete dialog's buttons. Each one resets timeScale to 1, because the
 * completion dialog froze time, and then loads a scene. Next also advances the per-mode level
 * counter that GameplayScript later reads to pay rewards.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCompleteScript : MonoBehaviour
{
    int currentLevel;
    int currentMode;

    void OnStart()
    {
    }
    public void NextButtonClicked()
    {

        PlayClickSound();
        Time.timeScale = 1;


        currentMode = PlayerPrefs.GetInt("SelectedMode");

        // The key is per mode and defaults to 1. For example, in mode 1 at level 20 this stores 21
        // and loads MainMenu instead of a Level scene.
        currentLevel = PlayerPrefs.GetInt("CurrentLevel" + currentMode, 1);
        currentLevel++;
        PlayerPrefs.SetInt("CurrentLevel" + currentMode, currentLevel);
        if (currentLevel <= 20)
        {
            Application.LoadLevel("Level" + currentLevel);
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
        Debug.Log("Going to call level " + currentLevel);

    }

    public void HomeButtonClicked()
    {
        PlayClickSound();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    public void RestartButtonClicked()
    {
        Time.timeScale = 1;
        PlayClickSound();
        Application.LoadLevel(Application.loadedLevel);
    }

    private void PlayClickSound()
    {
        // A Sound value of 0 means on, which is how the main menu's toggle stores it.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {

            GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        }

        else
        {

        }
    }
}
