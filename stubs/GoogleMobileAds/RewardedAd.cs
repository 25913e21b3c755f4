// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): a rewarded ad loads at once; Show opens it, pays its reward and closes it.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }

    public class RewardedAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnUserEarnedReward;
        public event EventHandler<EventArgs> OnAdClosed;

        private readonly string adUnitId;
        private bool loaded;

        public RewardedAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ad] rewarded " + adUnitId + " shown, reward paid");
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnUserEarnedReward != null) OnUserEarnedReward(this, new Reward());
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
