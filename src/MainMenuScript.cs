/*
 * Drives the main menu. It switches between the menu buttons and the settings, mode-selection,
 * rate and exit panels, and stores settings and choices in PlayerPrefs for the level-select and
 * gameplay scripts to read back. The mode buttons write SelectedMode as 1 or 2 and request an
 * interstitial before loading LevelSelection. Sound and Music are stored as 0 for on and 1 for
 * off, which is the convention every PlayClickSound in the game tests.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class MainMenuScript : MonoBehaviour
{
    public GameObject MainMenuButtons;
    public GameObject SettingDialog;
    public GameObject ModeSelection;
    public GameObject RateUsDialog;
    public GameObject ExitDialog;
    Texture orignal;
    bool sound = true;

    /// <summary>
    /// This field is static, so it keeps its value when the menu scene is reloaded during the same
    /// run. That lets Start tell the first visit apart from later returns.
    /// </summary>
    private static int startlogoval = 0;


    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        // On the first visit this enables ImageScript and disables RotateAroundScript, whose
        // Update orbits its target about the vertical axis at 5 degrees per second. Later visits
        // call endimage instead.
        if (startlogoval == 0)
        {
            FindObjectOfType<ImageScript>().enabled = true;
            FindObjectOfType<RotateAroundScript>().enabled = false;
            startlogoval = 1;
        }
        else if (startlogoval == 1)
        {
            FindObjectOfType<ImageScript>().endimage();
        }


        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		
        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);

        // Counts menu visits starting from 1 and prompts on every third visit until the user has
        // rated. Because the check runs before the increment, values 3, 6 and 9 show the dialog.
        int showratedialog = PlayerPrefs.GetInt("ShowRateDialog", 1);
        int alreadyRated = PlayerPrefs.GetInt("AlreadyRated");
        if (alreadyRated == 0 && showratedialog % 3 == 0)
        {
            ShowRateDialog();
        }

        if (PlayerPrefs.GetInt("Music") == 0)
        {

            GameObject.Find("MUSIC").GetComponent<AudioSource>().Play();
        }
        showratedialog++;
        PlayerPrefs.SetInt("ShowRateDialog", showratedialog);
    }

    // Update is called once per frame
    void Update()
    {
        // Android's back button is also reported as Escape, so pressing back opens the exit
        // dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }
    }


    public void PlayButtonClicked()
    {
        PlayClickSound();
        MainMenuButtons.SetActive(false);
        ModeSelection.SetActive(true);
    }

    public void OnSettingClicked()
    {
        PlayClickSound();

        SettingDialog.SetActive(true);
        MainMenuButtons.SetActive(false);
    }

    public void OnSettingBackButtonClicked()
    {
        PlayClickSound();

        SettingDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
    }

    public void UserControlsSelection(string controlsactive)
    {
        PlayClickSound();

        // Stored as a string under UserControls, which is separate from the integer Controls key
        // that PauseMenuScript writes.
        PlayerPrefs.SetString("UserControls", controlsactive);

    }

    public void PromoClicked()
    {
        PlayClickSound();

        Application.OpenURL("market://details?id=com.example.promogame");

    }

    public void OnModeSelectionBack()
    {
        PlayClickSound();
        MainMenuButtons.SetActive(true);
        ModeSelection.SetActive(false);
    }

    public void TimeTrialModeClicked()
    {
        PlayClickSound();
        // These mode numbers are what LevelSelectionScript, GameplayScript and
        // ObjectiveDialogScript branch on: 1 is time trial and 2 is arcade.
        PlayerPrefs.SetInt("SelectedMode", 1);
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Application.LoadLevel("LevelSelection");
    }
    public void ArcadeModeClicked()
    {
        PlayClickSound();
        PlayerPrefs.SetInt("SelectedMode", 2);
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Application.LoadLevel("LevelSelection");
    }
    
    public void ShowRateDialog()
    {
        PlayClickSound();
        RateUsDialog.SetActive(true);
    }

    public void LikeButtonClicked()
    {
        // Once this is set, Start never shows the rate prompt again.
        PlayerPrefs.SetInt("AlreadyRated", 1);

        PlayClickSound();
        RateUsDialog.SetActive(false);
        Application.OpenURL("market://details?id=com.example.bikeracer");
    }

    public void LaterButtonClicked()
    {
        PlayClickSound();
        RateUsDialog.SetActive(false);
    }

    public void ShowExitDialog()
    {
        MainMenuButtons.SetActive(false);
        // Shows a Unity Ads ad if one is ready, otherwise the interstitial, every time it runs,
        // and Escape can trigger it repeatedly.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();

        }

        else
        {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        ExitDialog.SetActive(true);
    }


    public void YesButtonClicked()
    {
        PlayClickSound();
        Application.Quit();
    }

    public void NoButtonClicked()
    {
        PlayClickSound();
        MainMenuButtons.SetActive(true);
        ExitDialog.SetActive(false);
    }


    public void QuitButtonClicked()
    {
        PlayClickSound();
        ShowExitDialog();
    }

    public void MoreAppsButtonClicked()
    {
        PlayClickSound();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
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

    public void OnSoundToggleButtonClick()
    {

        PlayClickSound();
        // Flips Sound between 0 (on) and 1 (off) and shows or hides the first child of the
        // currently selected button as its indicator. The clicked button must therefore be the
        // EventSystem's selected object and must have a child.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            Debug.Log("Sound Off");

            EventSystem.current.currentSelectedGameObject.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {


            PlayerPrefs.SetInt("Sound", 0);
            Debug.Log("Sound On");

            EventSystem.current.currentSelectedGameObject.transform.GetChild(0).gameObject.SetActive(true);

        }


    }

    public void OnMusicToggleButtonClick()
    {
        PlayClickSound();
        // Same flip for Music. The MUSIC source is stopped or started here directly, because Start
        // only plays it when Music was already 0.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            Debug.Log("music Off");
            EventSystem.current.currentSelectedGameObject.transform.GetChild(0).gameObject.SetActive(false);
            GameObject.Find("MUSIC").GetComponent<AudioSource>().Stop();

        }
        else
        {
            GameObject.Find("MUSIC").GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("Music", 0);
            Debug.Log("music On");
            EventSystem.current.currentSelectedGameObject.transform.GetChild(0).gameObject.SetActive(true);


        }


    }

}
