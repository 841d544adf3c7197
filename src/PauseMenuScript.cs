/*
 * Runs the in-level pause dialog and the control-scheme choice. isGamePaused is static and read by
 * GameplayScript.Update to hold the time-trial clock, so every exit path clears it. Showing the
 * dialog sets timeScale to 0, and hiding it sets timeScale back to 1.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {

    public GameObject PauseDialog;
    public static bool isGamePaused;

    public GameObject buttonsTick;
    public GameObject steeringTick;
    public GameObject TiltTick;
    public GameObject LeftButton;
    public GameObject RightButton;

    public GameObject buttonopotionimage;
    public GameObject steeringoptionimage;
    public GameObject Tiltoptionimage;
    public GameObject Steering;


    bool isplayeractive;
    // Use this for initialization
    void Start () {
            // Reset on every scene load, because the static field keeps its last value across
            // loads.
            isGamePaused = false;

        int currentcontrol = PlayerPrefs.GetInt("Controls", 2);

    }

    public void ButtonsOptionClicked()
    {
        PlayClickSound();

        steeringTick.SetActive(false);

        buttonsTick.SetActive(true);

        TiltTick.SetActive(false);

        Steering.SetActive(false);
        LeftButton.SetActive(true);
        RightButton.SetActive(true);

        // Controls values are 1 for steering, 2 for left/right buttons and 3 for tilt, and 2 is
        // also the default read in Start. Each option shows its own tick and matching on-screen
        // controls and hides the others.
        PlayerPrefs.SetInt("Controls", 2);
    }

    public void SteeringOptionClicked()
    {
        PlayClickSound();

        steeringTick.SetActive(true);

        buttonsTick.SetActive(false);

        TiltTick.SetActive(false);

        Steering.SetActive(true);

        LeftButton.SetActive(false);
        RightButton.SetActive(false);

        PlayerPrefs.SetInt("Controls", 1);
    }
    public void TiltOptionClicked()
    {
        PlayClickSound();

        steeringTick.SetActive(false);

        buttonsTick.SetActive(false);

        TiltTick.SetActive(true);

        Steering.SetActive(false);

        LeftButton.SetActive(false);
        RightButton.SetActive(false);

        PlayerPrefs.SetInt("Controls", 3);
    }
    public void ShowPauseDailog()
    {
        PauseDialog.SetActive(true);
        Time.timeScale = 0;
    }

    public void HidePauseDialog()
    {
        PauseDialog.SetActive(false);
        Time.timeScale = 1;
    }

    public void PauseButtonClicked()
    {
        PlayClickSound();
        isGamePaused = true;
        ShowPauseDailog();
    }

    public void ResumeButtonClicked()
    {
        Time.timeScale = 1;
        PlayClickSound();
        // Restores the game controls, which GameplayScript hides in HideGameButtons.
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        isGamePaused = false;
        HidePauseDialog();
    }

    public void RestartButtonClicked()
    {
        PlayClickSound();
        // Both the flag and timeScale are reset before loading, so neither paused state carries
        // over into the loaded scene.
        isGamePaused = false;
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void HomeButtonClicked()
    {
        PlayClickSound();
        isGamePaused = false;
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    public void playerisactive()
    {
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
