// Stand-in for the Appodeal ad SDK: it plays no ad. A rewarded video reports as loaded unless a
// test sets videoLoaded to false.
namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int REWARDED_VIDEO = 128;
        public static bool videoLoaded = true;

        public static bool show(int adTypes)
        {
            return isLoaded(adTypes);
        }

        public static bool isLoaded(int adTypes)
        {
            return adTypes == REWARDED_VIDEO && videoLoaded;
        }
    }
}
