/*
 * Builds the level-select screen for the mode stored in SelectedMode. It unlocks as many of the
 * twenty lock slots as the mode's totalLevels count allows and records that highest unlocked level
 * as the current one. Clicking a level stores its 1-based number and moves on to VehicleSelection
 * rather than straight into the level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelSelectionScript : MonoBehaviour
{


    GameObject[] locks;


    private int selectedLevel;

    public GameObject timemodeImage;
    public GameObject AracdeModeImage;

    void Start()
    {
        int selectedmode = PlayerPrefs.GetInt("SelectedMode");

        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("MUSIC").GetComponent<AudioSource>().Play();
        }

        if (selectedmode == 1)
        {
            timemodeImage.SetActive(true);

            AracdeModeImage.SetActive(false);

        }

        else
        {
            AracdeModeImage.SetActive(true);

            timemodeImage.SetActive(false);

        }
        Time.timeScale = 1;

        // There are a fixed twenty slots, so the Locks object must have at least that many
        // children or GetChild throws.
        locks = new GameObject[20];

        int totallevels = PlayerPrefs.GetInt("totalLevels" + selectedmode, 1); //  multiple game modes
        Debug.Log("Total Levels " + totallevels);
        // CurrentLevel is preset to the highest unlocked level; for example, a totalLevels2 of 5
        // stores CurrentLevel2 = 5.
        selectedLevel = totallevels-1;
        PlayerPrefs.SetInt("CurrentLevel" + selectedmode, (selectedLevel+1));

        Debug.Log("Current Mode "+ selectedmode);

        Transform levelholder = GameObject.Find("Locks").transform;

        for (int i = 0; i < locks.Length; i++)
        {
            locks[i] = levelholder.GetChild(i).gameObject;
        }

        // Caps unlocking at the slot count, so a stored total of 25 removes all 20 locks.
        int unlockedcount = Mathf.Min(totallevels, locks.Length);

        // Modes 1 and 2 unlock levels the same way, and any other mode leaves every lock in place.
        if (selectedmode == 1)
        {
            // Time Trail Mode  
            for (int i = 0; i < unlockedcount; i++)
            {
                locks[i].SetActive(false);

            }
        }

        else if (selectedmode == 2)
        {
            // Arcade Mode
            for (int i = 0; i < unlockedcount; i++)
            {
                locks[i].SetActive(false);

            }
        }

        else
        {
            Debug.Log("No Levelselect");
        }
    }

    public void LevelButtonClicked( int level)
    {
        int selectedmode = PlayerPrefs.GetInt("SelectedMode");

        // Button indices are 0-based, so button 0 stores level 1.
        int currentselectedlevel = level + 1;

        PlayerPrefs.SetInt("CurrentLevel" + selectedmode, currentselectedlevel);

        Debug.Log(PlayerPrefs.GetInt("CurrentLevel" + selectedmode));



        GameObject.Find("Loading").GetComponent<Image>().enabled = true;


        // Invoke with zero delay defers both calls instead of running them inside the click
        // handler.
        Invoke("AdsCalling", 0);

        Invoke("nextLevelCalling", 0);

    }

    void nextLevelCalling()
    {

        Application.LoadLevel("VehicleSelection");

    }

    public void SelectButtonClicked()
    {
        // Unlike PlayClickSound, this plays the click whatever the Sound setting is.
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
    }

    void AdsCalling()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void BackButtonClicked()
    {
        PlayClickSound();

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
