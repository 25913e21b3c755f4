/*
 * Declares what a caller needs from an ad adapter: Init with the consent and family flags, then
 * availability checks and show or refresh calls per format, with interstitial and rewarded
 * outcomes reported back through the events.
 */
using System;

namespace OBTAVEL.ADS
{
    /// <summary> What ManagerGoogle uses of an ad network adapter (AdProviderBase). </summary>
    public interface IAdProvider
    {
        event Action<AdNetwork, bool> OnInterstitialEvent;
        event Action<AdNetwork, bool> OnRewardedEvent;
        event Action OnRewardedCompleted;
        event Action<string, bool> OnMessageLogged;

        void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings);
        void DisableAds();
        bool IsBannerAdAvailable();
        void ShowBannerAd(bool show);
        void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size);
        bool IsNativeAdAvailable();
        void ShowNativeAd(bool show);
        void RefreshNativeAd(AdPosition ad_pos, AdSize ad_size);
        /// <summary>
        /// Both return whether an ad was shown; in GoogleAdsProvider false means no ad had loaded
        /// yet.
        /// </summary>
        bool ShowInterstitialAd();
        bool ShowRewardedAd();
    }
}
