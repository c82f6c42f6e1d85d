// Stand-in for the Appodeal ad SDK: what one initialize was given, with the testing flag set before
// it (null when none was).
namespace AppodealAds.Unity.Common
{
    public class AdsInitialization
    {
        public AdsInitialization(string appKey, int adTypes, bool? isTesting)
        {
            this.appKey = appKey;
            this.adTypes = adTypes;
            this.isTesting = isTesting;
        }

        public string appKey { get; }
        public int adTypes { get; }
        public bool? isTesting { get; }
    }
}
