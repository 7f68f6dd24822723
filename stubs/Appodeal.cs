// Stand-in for the Appodeal ad service's Unity API, which these machines lack. No ad network is
// reached here, so no ad is ever loaded and show shows none.
namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        // uiButtons asks isLoaded(130) before it shows REWARDED_VIDEO, so that is its value.
        public const int REWARDED_VIDEO = 130;

        public static bool isLoaded(int adTypes)
        {
            return false;
        }

        /// <summary>Shows a loaded ad of these types, and says whether one was shown.</summary>
        public static bool show(int adTypes)
        {
            return isLoaded(adTypes);
        }
    }
}
