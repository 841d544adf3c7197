/*
 * Runs one level. It activates the chosen vehicle and keeps time frozen until the objective
 * dialog's OK sets isGameStarted. In time-trial mode it counts the clock down and calls
 * CollisionDetection.GameFail when the clock runs out. Completion and failure both stop the level
 * music, play a result sound, request an interstitial, and open their dialog half a second later
 * with time frozen again. isGameStarted and isGameComplete are static so other scripts can set and
 * read them, and PauseMenuScript.isGamePaused gates the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class GameplayScript : MonoBehaviour
{


    public GameObject[] GameButtons;
    public GameObject allcontrols;
    public static bool isGameStarted;
    public static bool isGameComplete;

    public Text TimeText;
    public float LevelTime;

    /// <summary>
    /// Seconds left on the clock. Start sets it from LevelTime, and only mode 1 decreases it.
    /// </summary>
    private float currentTime;

    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;
    public Text RewardText;

    public GameObject pausedialouge;
    public GameObject nitrobutton;
    public GameObject resetbutton;
    public AudioSource nitrobuttonsound;
    public GameObject Controls;

    private int selectedmode;
    public static int mycash;
    public GameObject pleaseWaitimage;


    void Awake()
    {

        // The stored value is 1-based, so a value of 3 activates the third child of Bicycles. It
        // must be between 1 and that child count, or GetChild throws.
        int selectedvehicle = PlayerPrefs.GetInt("SelectedBus");
        Debug.Log(" Vehicle Selected " + (selectedvehicle - 1));

        GameObject.Find("Bicycles").transform.GetChild(selectedvehicle - 1).gameObject.SetActive(true);
    }

    public void HideControls()
    {
        Controls.SetActive(false);
    }

    public void ShowControls()
    {
        Controls.SetActive(true);
    }
    // Use this for initialization
    void Start()
    {
        // Time stays frozen until ObjectiveDialogScript.OkButtonClicked sets timeScale back to 1.
        Time.timeScale = 0;
        isGameStarted = false;
        isGameComplete = false;



        if (PlayerPrefs.GetInt("Music") == 0)
        {

            GameObject.Find("GPSound").GetComponent<AudioSource>().Play();
        }

        selectedmode = PlayerPrefs.GetInt("SelectedMode", 0);
        // Mode 1 hides the checkpoints, and mode 2 deactivates the parent of the TimeTrialScript
        // object.
        if (selectedmode == 1)
        { // Time Trail Mode  
            GameObject.Find("checkpoints").SetActive(false);

        }

        else if (selectedmode == 2)
        { // Arcade Mode

            FindObjectOfType<TimeTrialScript>().transform.parent.gameObject.SetActive(false);

        }
        else if (selectedmode == 3)
        { // Score Mode  

        }

        HideGameButtons();
        currentTime = LevelTime;
    }




    public void HideGameButtons()
    {
        allcontrols.SetActive(false);
    }

    public void ShowGameButtons()
    {
        allcontrols.SetActive(true);


        int currentcontrol = PlayerPrefs.GetInt("Controls", 2);


    }

    // Update is called once per frame
    void Update()
    {
        if (isGameStarted == true && currentTime > 0)
        {

            // Time.deltaTime is 0 while timeScale is 0, so freezing time also stops the clock,
            // even without the pause flag.
            if (isGameStarted == true && currentTime > 0 && PauseMenuScript.isGamePaused == false)

            {
                if (selectedmode == 1)
                { // only the time trial counts down
                    currentTime -= Time.deltaTime;
                    TimeText.text = ToMinuteSeconds(currentTime);
                }
            }
        }

        else
        {

            // This branch is reached only once the clock is at or below zero. Because only mode 1
            // decreases it, other modes reach it only if LevelTime starts at zero or less. Setting
            // isGameComplete first makes GameFail fire only once.
            if (isGameStarted == true && isGameComplete == false && currentTime <= 0 && PauseMenuScript.isGamePaused == false)
            {
                isGameComplete = true;
                FindObjectOfType<CollisionDetection>().GameFail();
            }

        }
    }

    public void ShowGameOver()
    {
        HideGameButtons();

        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
        }

        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("LevelFailsound").GetComponent<AudioSource>().Play();
        }


        // AdCallNo counts every game-over, but the interstitial below is requested each time
        // regardless of that count.
        int currentnoofgameplays = PlayerPrefs.GetInt("AdCallNo", 0);





        {

            print("Call to admob ad");
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }

        currentnoofgameplays++;
        PlayerPrefs.SetInt("AdCallNo", currentnoofgameplays);



        // Invoke runs on scaled time, so this half-second delay needs timeScale above zero. The
        // dialog then freezes the game.
        Invoke("showfaildialouge", 0.5f);



    }

    void showfaildialouge()
    {
        pleaseWaitimage.SetActive(false);
        GameFailDialog.SetActive(true);
        Time.timeScale = 0;
    }

    public void ShowGameComplete()
    {
        int currentMode = PlayerPrefs.GetInt("SelectedMode");
        int totallevels = PlayerPrefs.GetInt("totalLevels" + currentMode, 1);
        int currentlevel = PlayerPrefs.GetInt("CurrentLevel" + currentMode, 1);

        Debug.Log("Curren Level " + currentlevel);

        int usercash = PlayerPrefs.GetInt("UserCash");
        mycash = PlayerPrefs.GetInt("mycash");


        // The reward grows with the level: finishing level 3 adds 3000 to UserCash and shows 3000.
        usercash += 1000 * currentlevel;
        RewardText.text = "" + 1000 * currentlevel;

        PlayerPrefs.SetInt("UserCash", usercash);

        // Only beating the highest unlocked level unlocks another. With totalLevels1 at 3,
        // finishing level 3 stores 4, while replaying level 2 changes nothing.
        if (currentlevel == totallevels)
        {
            totallevels = totallevels + 1;
            PlayerPrefs.SetInt("totalLevels" + currentMode, totallevels);
            Debug.Log("Total Level unlocked Inside " + PlayerPrefs.GetInt("totalLevels") + "selected Mode" + selectedmode);
        }

        if (PlayerPrefs.GetInt("Music") == 0)
        {

            GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
        }

        if (PlayerPrefs.GetInt("Music") == 0)
        {

            GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
        }

        // AdCallNoComp counts completions, and the interstitial is requested on every one.
        int currentnoofgameplayscomp = PlayerPrefs.GetInt("AdCallNoComp", 0);






        print("Call to chartboost ad");
        print("Call to admob ad");
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();



        currentnoofgameplayscomp++;
        PlayerPrefs.SetInt("AdCallNoComp", currentnoofgameplayscomp);


        Invoke("showcompdialouge", 0.5f);



    }

    void showcompdialouge()
    {
        pleaseWaitimage.SetActive(false);
        GameCompleteDialog.SetActive(true);
        Time.timeScale = 0;
    }

    string ToMinuteSeconds(float time)
    {
        // Truncates to whole seconds and pads the seconds to two digits. For example, 75.9 gives
        // "1 : 15", 65 gives "1 : 05", and -0.5 gives "0 : 00".
        int mins = (int)time / 60;
        int secs = (int)time % 60;

        if (secs < 10)
            return mins + " : 0" + secs;
        else
            return mins + " : " + secs;
    }

    public void pausebuttonclicked()
    {
        PlayClickSound();
        HideGameButtons();
        // Freezes the game, then shows a Unity Ads ad if one is ready, otherwise the interstitial,
        // and opens the pause dialog. It does not set PauseMenuScript.isGamePaused.
        Time.timeScale = 0;

        int currentnoofgameplays = PlayerPrefs.GetInt("AdCallNo", 0);




        if (Advertisement.IsReady())
        {
            Advertisement.Show();

        }

        else

        {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }

        pausedialouge.SetActive(true);

    }

    public void NitroButtonClickedDown()
    {
        nitrobuttonsound.Play();
    }

    public void NitroButtonClickedUp()
    {

        nitrobuttonsound.Stop();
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
