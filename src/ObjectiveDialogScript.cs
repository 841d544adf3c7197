/*
 * Shows the level's objective text for the selected mode and starts play when OK is pressed.
 * OkButtonClicked unfreezes time and sets GameplayScript.isGameStarted, which the gameplay clock
 * and fail check wait for, and then shows the game buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveDialogScript : MonoBehaviour {

    public GameObject ObjectiveDialog;

    private int selectedmode;

    void Start () {
        selectedmode = PlayerPrefs.GetInt("SelectedMode", 0);

        // GameObject.Find skips inactive objects, so this step sets the text only if ObjectiveText
        // is already active. Modes other than 1 and 2 keep whatever text it already has.
        if (GameObject.Find("ObjectiveText"))
        {
            if (selectedmode == 1)
            {
                GameObject.Find("ObjectiveText").transform.GetComponent<Text>().text = "Reached Final Destination WithIn    Time Limit";

            }

            else if (selectedmode == 2)
            {
                GameObject.Find("ObjectiveText").transform.GetComponent<Text>().text = "Get All Checkpoints And Reached At Destination";

            }
            else
            {

            }
        }
    }

    public void ShowObjectiveDialog()
    {
        Debug.Log("Show");
        // The dialog is activated first so that the Find below can see ObjectiveText if it sits
        // inside the dialog.
        ObjectiveDialog.SetActive(true);
        if (GameObject.Find("ObjectiveText"))
        {
            if (selectedmode == 1)
            {
                GameObject.Find("ObjectiveText").transform.GetComponent<Text>().text = "Reached Final Destination WithIn    Time Limit";

            }

            else if (selectedmode == 2)
            {
                GameObject.Find("ObjectiveText").transform.GetComponent<Text>().text = "Get All Checkpoints And Reached At Destination";

            }
            else
            {

            }
        }
    }
    public void HideObjectiveDialog()
    {
        ObjectiveDialog.SetActive(false);
    }

    public void OkButtonClicked()
    {
        Time.timeScale = 1;
        PlayClickSound();
        GameplayScript.isGameStarted = true;
        HideObjectiveDialog();
        FindObjectOfType<GameplayScript>().ShowGameButtons();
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
