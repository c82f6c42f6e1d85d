// Stand-in for the Appodeal ad SDK's Appodeal class: it keeps what it was given and shows no ads.
using System.Collections.Generic;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int REWARDED_VIDEO = 2;

        public static readonly List<AdsInitialization> initializations = new List<AdsInitialization>();

        private static bool? isTesting;

        public static void setTesting(bool test) => isTesting = test;

        public static void initialize(string appKey, int adTypes) => initializations.Add(new AdsInitialization(appKey, adTypes, isTesting));
    }
}
