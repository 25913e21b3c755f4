// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): a rewarded ad loads at once; Show opens it, pays its reward and closes it.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }

    public class RewardedAd : InterstitialAd
    {
        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string adUnitId) : base(adUnitId) { }

        protected override string Shown() { return "rewarded " + adUnitId + " shown, reward paid"; }

        protected override void Opened()
        {
            if (OnUserEarnedReward != null) OnUserEarnedReward(this, new Reward());
        }
    }
}
