using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's splash logo (the Image on this object). MainMenuScript enables this script on the
/// first visit: the logo shows for a few seconds, then endimage() hides it and lets the camera turn.
/// </summary>
public class ImageScript : MonoBehaviour {

    public float showTime = 3;

    void Start () {
        GetComponent<Image>().enabled = true;
        Invoke("endimage", showTime);
    }

    public void endimage()
    {
        GetComponent<Image>().enabled = false;
        FindObjectOfType<RotateAroundScript>().enabled = true;
    }
}
