// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): starts at once, nothing to set up.
using System;

namespace GoogleMobileAds.Api
{
    public class InitializationStatus
    {
    }

    public static class MobileAds
    {
        public static void Initialize(Action<InitializationStatus> initCompleteAction)
        {
            Console.WriteLine("[ad] mobile ads initialized");
            initCompleteAction(new InitializationStatus());
        }
    }
}
