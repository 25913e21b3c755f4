// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): an interstitial loads at once; Show opens and closes it.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        protected readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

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
            Console.WriteLine("[ad] " + Shown());
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            Opened();
            // Both events fire before Show returns; the SDK raises OnAdClosed only once the user
            // dismisses the ad.
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        protected virtual string Shown() { return "interstitial " + adUnitId + " shown"; }

        protected virtual void Opened() { }

        public void Destroy() { loaded = false; }
    }
}
