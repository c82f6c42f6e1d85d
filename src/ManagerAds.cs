/*
 * Starts the Appodeal SDK for interstitial and rewarded video ads, with the test mode taken from
 * the inspector.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

public class ManagerAds : MonoBehaviour
{
    public bool isTesting = false;

    private void Start()
    {
        Appodeal.setTesting(isTesting);  //Appodeal.setTesting() should always be called before Appodeal.initialize()

        string key = "YOUR_APPODEAL_APP_KEY";
        // The bitwise OR combines the ad type flags into one mask.
        int adTypes = Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO;
        Appodeal.initialize(key, adTypes);
    }
}
