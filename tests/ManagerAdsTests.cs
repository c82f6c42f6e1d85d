/*
 * Checks that the ads manager, started with its testing flag set, makes exactly one initialization
 * covering interstitial and rewarded video.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;
using Xunit;

public class ManagerAdsTests : SceneTest
{
    [Fact]
    public void StartingSetsTheTestingFlagThenInitializesBothAdTypesOnce()
    {
        int initializations = Appodeal.initializations.Count;
        GameplayScene.Load();
        // The flag is set before any frame runs so it is in place at startup; the second frame
        // shows the call is not repeated.
        GameObject.Find("Managers").GetComponent<ManagerAds>().isTesting = true;

        Engine.Step(Frame);
        Engine.Step(Frame);

        Assert.Equal(initializations + 1, Appodeal.initializations.Count);
        AdsInitialization initialization = Appodeal.initializations[^1];
        Assert.Equal("YOUR_APPODEAL_APP_KEY", initialization.appKey);
        Assert.Equal(Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO, initialization.adTypes);
        Assert.True(initialization.isTesting);
    }
}
