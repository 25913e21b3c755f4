/*
 * Google Mobile Ads adapter: requests the banner, interstitial and rewarded ads through the SDK and
 * reports them through the base's *ReadyChanged, Shown, Closed and Completed hooks. A shown
 * interstitial or rewarded ad is spent, so its close marks it not ready and the base loads the next.
 * High and Mid give the banner and interstitial keys; the rewarded key is this class's own.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using GAdPosition = GoogleMobileAds.Api.AdPosition;
using GAdSize = GoogleMobileAds.Api.AdSize;

namespace OBTAVEL.ADS
{
    public class GoogleAdsProvider : AdProviderBase
    {
        /// <summary>
        /// The rewarded key this provider hands to the base through GetRewardedParam.
        /// </summary>
        private const string rewarded_param = "GAD_REWARDED_ID";
        /// <summary>
        /// Static, so MobileAds.Initialize runs once per process even when Init is called again or
        /// on another provider.
        /// </summary>
        private static bool sdk_initialized;

        /// <summary>
        /// The current banner view; each RequestBanner destroys it and creates a new one, and it is
        /// null until the first request.
        /// </summary>
        private BannerView banner;
        private InterstitialAd interstitial;
        private RewardedAd rewarded;
        /// <summary>
        /// Place and size for the next banner created; RefreshBannerAd changes them, and a Default
        /// position or null size leaves them as they are.
        /// </summary>
        private AdPosition banner_pos = AdPosition.BOTTOM_CENTER;
        private AdSize banner_size = AdSize.Standard_banner_320x50;

        protected override string GetRewardedParam() { return rewarded_param; }

        /// <summary>
        /// Starts the SDK before the flags reach the base Init; the flags later shape every request
        /// through CreateRequest.
        /// </summary>
        public override void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings)
        {
            if (!sdk_initialized)
            {
                sdk_initialized = true;
                // The completion callback is empty, so nothing waits for the initialization
                // status.
                MobileAds.Initialize(status => { });
            }
            base.Init(ads_enabled, children_tagged, for_families, non_personalized, settings);
        }

        /// <summary>
        /// The child-directed tag is set on every request from tagged_for_children, while npa=1 and
        /// is_designed_for_families=true are added only when their flags are on.
        /// </summary>
        private AdRequest CreateRequest()
        {
            AdRequest.Builder builder = new AdRequest.Builder().TagForChildDirectedTreatment(tagged_for_children);
            if (non_personalized) builder.AddExtra("npa", "1");
            if (is_designed_for_families) builder.AddExtra("is_designed_for_families", "true");
            return builder.Build();
        }

        #region Banner
        /// <summary>
        /// Marks a load under way and stamps its time, then builds a view with the current size and
        /// place; only a successful load reports the banner ready.
        /// </summary>
        protected override void RequestBanner(string id, bool forse)
        {
            banner_loading = true;
            last_banner_request = Time.time;
            // Destroying the old view first keeps an earlier banner from staying on screen next to
            // the new one.
            if (banner != null) banner.Destroy();
            banner = new BannerView(id, new GAdSize(banner_size.width, banner_size.height), ToGooglePosition(banner_pos));
            banner.OnAdLoaded += (sender, args) => BannerReadyChanged(true);
            banner.LoadAd(CreateRequest());
        }

        protected override void ShowBanner()
        {
            // Set even when no view exists yet, so RefreshBannerAd can tell whether to show the
            // banner again after reloading.
            banner_visible = true;
            if (banner != null) banner.Show();
        }

        protected override void HideBanner()
        {
            banner_visible = false;
            if (banner != null) banner.Hide();
        }

        /// <summary> A banner can't change place or size, so a new one is loaded and shown if the old one was. </summary>
        public override void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size)
        {
            if (ad_pos != AdPosition.Default) banner_pos = ad_pos;
            if (ad_size != null) banner_size = ad_size;
            // Read before LoadBanner replaces the view: a visible banner moved from BOTTOM_CENTER
            // to TOP_LEFT reappears at the top, and a hidden one stays hidden.
            bool visible = banner_visible;
            LoadBanner(true);
            if (visible) ShowBanner();
        }

        /// <summary>
        /// All three MIDDLE_* places, and so CENTER_LEFT and CENTER_RIGHT, map to the SDK's single
        /// Center; BOTTOM_CENTER and Default both fall to Bottom.
        /// </summary>
        private static GAdPosition ToGooglePosition(AdPosition pos)
        {
            switch (pos)
            {
                case AdPosition.TOP_LEFT: return GAdPosition.TopLeft;
                case AdPosition.TOP_CENTER: return GAdPosition.Top;
                case AdPosition.TOP_RIGHT: return GAdPosition.TopRight;
                case AdPosition.BOTTOM_LEFT: return GAdPosition.BottomLeft;
                case AdPosition.BOTTOM_RIGHT: return GAdPosition.BottomRight;
                case AdPosition.MIDDLE_LEFT:
                case AdPosition.MIDDLE_CENTER:
                case AdPosition.MIDDLE_RIGHT: return GAdPosition.Center;
                default: return GAdPosition.Bottom;
            }
        }
        #endregion

        #region Interstitial
        /// <summary>
        /// Each request destroys the previous interstitial before making a new one, and the
        /// handlers are attached before LoadAd so that no event of the load is missed.
        /// </summary>
        protected override void RequestInterstitial(string id, bool forse)
        {
            interstitial_loading = true;
            last_interstitial_request = Time.time;
            if (interstitial != null) interstitial.Destroy();
            interstitial = new InterstitialAd(id);
            interstitial.OnAdLoaded += (sender, args) => InterstitialReadyChanged(true);
            interstitial.OnAdOpening += (sender, args) => InterstitialShown();
            // Closed is reported before not-ready, so listeners see the spent ad close before its
            // readiness drops.
            interstitial.OnAdClosed += (sender, args) =>
            {
                InterstitialClosed();
                InterstitialReadyChanged(false);
            };
            interstitial.LoadAd(CreateRequest());
        }

        public override bool ShowInterstitialAd()
        {
            // False when nothing has loaded, so the caller knows no Shown or Closed hook will
            // follow.
            if (interstitial == null || !interstitial.IsLoaded()) return false;
            interstitial.Show();
            return true;
        }
        #endregion

        #region Rewarded video
        /// <summary>
        /// Marks a rewarded load under way and stamps its time, then wires the new ad's load, open,
        /// reward and close to the base hooks before loading it.
        /// </summary>
        protected override void RequestRewardedAd(string id, bool forse)
        {
            rewarded_loading = true;
            last_rewarded_request = Time.time;
            rewarded = new RewardedAd(id);
            rewarded.OnAdLoaded += (sender, args) => RewardedReadyChanged(true);
            rewarded.OnAdOpening += (sender, args) => RewardedShown();
            // The reward is reported apart from the close, so an ad closed before the reward is
            // earned gives Closed without Completed.
            rewarded.OnUserEarnedReward += (sender, reward) => RewardedCompleted();
            // As with the interstitial, closing spends the ad: Closed first, then not ready.
            rewarded.OnAdClosed += (sender, args) =>
            {
                RewardedClosed();
                RewardedReadyChanged(false);
            };
            rewarded.LoadAd(CreateRequest());
        }

        public override bool ShowRewardedAd()
        {
            // Same guard as ShowInterstitialAd: false when no rewarded ad has loaded.
            if (rewarded == null || !rewarded.IsLoaded()) return false;
            rewarded.Show();
            return true;
        }
        #endregion
    }
}
