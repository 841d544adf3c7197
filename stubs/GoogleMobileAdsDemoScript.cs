// Stand-in for the Google Mobile Ads plugin's demo scene script: no ad network here, so an
// interstitial prints a line.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial() => print("Interstitial ad shown");
}
