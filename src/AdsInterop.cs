using System;
using OBTAVEL.ADS;

/// <summary>
/// Banner notices from ManagerGoogle for the views that make room for the banner (BannerListener).
/// OnShowBannerAd tells whether the banner shown is the native one.
/// </summary>
public static class AdsInterop
{
    public static event Action OnHideBannerAd;
    public static event Action<bool> OnShowBannerAd;
    public static event Action<AdPosition, AdSize> OnRefreshBannerAd;

    internal static void HideBannerAd()
    {
        if (OnHideBannerAd != null) OnHideBannerAd();
    }

    internal static void ShowBannerAd(bool native)
    {
        if (OnShowBannerAd != null) OnShowBannerAd(native);
    }

    internal static void RefreshBannerAd(AdPosition pos, AdSize size)
    {
        if (OnRefreshBannerAd != null) OnRefreshBannerAd(pos, size);
    }
}
