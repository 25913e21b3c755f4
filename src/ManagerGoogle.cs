/*
 * The game's entry to ads. On first use it creates the Google providers (High first, then Mid),
 * hands their ready events to AdEventsListener and inits them with the settings' ad ids. Ads are on
 * until SKU_ADMOB is bought: then banners and interstitials stop, while rewarded ads (the player's
 * own choice) stay. A show tries the providers in order and stops at the first that shows.
 * "home" asks for house ads (the maker's own games); this build has no house-ad network, so home
 * calls show nothing.
 */
using System;
using OBTAVEL;
using OBTAVEL.ADS;
using OBTAVEL.IAP;
using UnityEngine;

public static class ManagerGoogle
{
    public static event Action<bool> OnAdsEnabled;
    public static event Action OnRewardedComplete;

    private static readonly IAdProvider[] providers = { new HighGoogleAdsProvider(), new MidGoogleAdsProvider() };
    /// <summary> The provider whose small or native banner shows, null when none does. </summary>
    private static IAdProvider banner_shown, native_shown;
    private static AdPosition banner_pos = AdPosition.BOTTOM_CENTER, native_pos = AdPosition.BOTTOM_CENTER;
    private static AdSize banner_size = AdSize.Standard_banner_320x50, native_size = AdSize.Native_banner_minimal_320x80;

    static ManagerGoogle()
    {
        BillingManagerBase.OnPurchaseSucceded += OnPurchaseSucceded;
        bool enabled = IsAdmobEnabled();
        foreach (IAdProvider provider in providers)
        {
            AdEventsListener.Listen(provider);
            provider.OnRewardedCompleted += RewardedCompleted;
            provider.OnMessageLogged += (message, error) => { if (error) Debug.LogError(message); };
            provider.Init(enabled, false, false, false, ConstSettings.GetSettings().ads_params);
        }
    }

    public static bool IsAdmobEnabled()
    {
        return !BillingManagerBase.IsProductPurchased(Products.SKU_ADMOB.ToString());
    }

    private static void OnPurchaseSucceded(ProductProperties prop)
    {
        if (prop.product != Products.SKU_ADMOB.ToString())
            return;
        HideSmallBanner();
        HideNativeBanner();
        foreach (IAdProvider provider in providers)
            provider.DisableAds();
        if (OnAdsEnabled != null) OnAdsEnabled(false);
    }

    #region Interstitial and rewarded
    public static void ShowInterstitial() { ShowInterstitial(false, false); }

    /// <param name="force"> Shows even when ads are switched off (the hidden debug window). </param>
    public static void ShowInterstitial(bool home, bool force)
    {
        if (home || (!force && !IsAdmobEnabled()))
            return;
        foreach (IAdProvider provider in providers)
            if (provider.ShowInterstitialAd())
                return;
    }

    public static void ShowRewardedVideoAd() { ShowRewardedVideoAd(false, false); }

    /// <param name="force"> Rewarded ads show even when ads are switched off, so it changes nothing. </param>
    public static void ShowRewardedVideoAd(bool home, bool force)
    {
        if (home)
            return;
        foreach (IAdProvider provider in providers)
            if (provider.ShowRewardedAd())
                return;
    }

    public static bool IsRewardedReady()
    {
        return AdEventsListener.GetAdReady(AdEventsListener.EventSource.REWARDED_COMMERCE).ContainsValue(true);
    }

    private static void RewardedCompleted()
    {
        if (OnRewardedComplete != null) OnRewardedComplete();
    }
    #endregion

    #region Banners
    /// <summary> The showing banner's size in screen pixels (dp * dpi / 160), zero while none shows. </summary>
    public static Vector2 GetBannerSizeInPX()
    {
        AdSize size = banner_shown != null ? banner_size : native_shown != null ? native_size : null;
        if (size == null)
            return Vector2.zero;
        return new Vector2(size.width, size.height) * (Screen.dpi / 160f);
    }

    public static AdPosition GetAdPos()
    {
        return banner_shown == null && native_shown != null ? native_pos : banner_pos;
    }

    public static void ShowSmallBanner(bool home = false)
    {
        if (home || banner_shown != null || !IsAdmobEnabled())
            return;
        banner_shown = Array.Find(providers, p => p.IsBannerAdAvailable());
        if (banner_shown == null)
            return;
        banner_shown.ShowBannerAd(true);
        AdsInterop.ShowBannerAd(false);
    }

    public static void HideSmallBanner(bool home = false)
    {
        if (home || banner_shown == null)
            return;
        banner_shown.ShowBannerAd(false);
        banner_shown = null;
        AdsInterop.HideBannerAd();
    }

    /// <summary> Moves or resizes the small banner; Default and null keep the current place and size. </summary>
    public static void RefreshSmallBanner(AdPosition pos, AdSize size)
    {
        if (pos != AdPosition.Default) banner_pos = pos;
        if (size != null) banner_size = size;
        foreach (IAdProvider provider in providers)
            provider.RefreshBannerAd(banner_pos, banner_size);
        AdsInterop.RefreshBannerAd(banner_pos, banner_size);
    }

    public static void ShowNativeBanner(bool home = false)
    {
        if (home || native_shown != null || !IsAdmobEnabled())
            return;
        native_shown = Array.Find(providers, p => p.IsNativeAdAvailable());
        if (native_shown == null)
            return;
        native_shown.ShowNativeAd(true);
        AdsInterop.ShowBannerAd(true);
    }

    public static void HideNativeBanner(bool home = false)
    {
        if (home || native_shown == null)
            return;
        native_shown.ShowNativeAd(false);
        native_shown = null;
        AdsInterop.HideBannerAd();
    }

    public static void RefreshNativeBanner(AdPosition pos, AdSize size)
    {
        if (pos != AdPosition.Default) native_pos = pos;
        if (size != null) native_size = size;
        foreach (IAdProvider provider in providers)
            provider.RefreshNativeAd(native_pos, native_size);
        AdsInterop.RefreshBannerAd(native_pos, native_size);
    }
    #endregion
}
