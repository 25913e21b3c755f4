/*
 * Shared base that every ad network adapter extends. It stores the consent and child-directed
 * flags, reads ad unit ids from a string dictionary, and requests each ad format through
 * overridable Request* hooks that subclasses implement. Subclasses report outcomes by calling
 * BannerReadyChanged, InterstitialReadyChanged, RewardedReadyChanged or NativeReadyChanged. Each
 * of these updates the ready flag, clears the loading flag, raises the public events and, when an
 * ad is lost or fails, requests a new one at once or after request_interval seconds. Init must run
 * first. Show and hide calls forward to protected hooks that are empty here.
 */
using OBTAVEL.ADS;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL
{
    public class AdProviderBase : IAdProvider
    {
        /// <summary>
        /// is ad enabled
        /// </summary>
        protected bool ads_enabled = true;
        /// <summary>
        /// was banner initialized
        /// </summary>
        protected bool banner_ready, interstitial_ready, rewarded_ready, native_ready;
        /// <summary>
        /// Set by Init from its arguments; tagged_for_children stays true if Init has not run.
        /// </summary>
        protected bool non_personalized, tagged_for_children = true, is_designed_for_families;

        /// <summary>
        /// When a *_loading flag is true, the matching Load method skips a new request unless
        /// forced, and the *ReadyChanged methods clear it. RefreshNativeAd reads native_visible to
        /// decide whether to hide the native ad again.
        /// </summary>
        protected bool native_loading, rewarded_loading, banner_loading, interstitial_loading, banner_visible, native_visible;
        /// <summary>
        /// Times are Time.time seconds. request_interval is both the minimum gap CanRequestAd
        /// enforces and the delay for deferred retries; it is 10 seconds unless SetRequestInterval
        /// changes it.
        /// </summary>
        protected float last_banner_request, last_interstitial_request, last_native_request, last_rewarded_request, request_interval = 10;
        // params
        protected string banner_id = string.Empty, interstitial_id = string.Empty, native_id = string.Empty, rewarded_id = string.Empty;

        /// <summary>
        /// Raised with the network type and the new ready state every time BannerReadyChanged runs,
        /// whether or not the state actually changed.
        /// </summary>
        public virtual event Action<AdNetwork, bool> OnBannerEvent;
        public virtual event Action <AdNetwork, bool> OnNativeEvent;
        public virtual event Action<AdNetwork, bool> OnInterstitialEvent;
        public virtual event Action<AdNetwork, bool> OnRewardedEvent;

        public virtual event Action OnInterstitialClosed;
        public virtual event Action OnBannerReadyChanged;
        public virtual event Action OnNativeReadyChanged;
        public virtual event Action OnRewardedShown;
        public virtual event Action OnRewardedClosed;
        public virtual event Action OnRewardedCompleted;
        public virtual event Action OnInterstitialShown;
        #region Debug
        public virtual event Action<string> OnEventOccured;
        public virtual event Action<string, bool> OnMessageLogged;

        /// <summary>
        /// Returns the enum name of GetNetworkType, so a subclass that overrides the network type
        /// gets a matching label.
        /// </summary>
        public override string ToString() { return GetNetworkType().ToString(); }

        /// <summary>
        /// True once request_interval seconds have passed since last_time. Example: with interval
        /// 10 and the last request at 3.0, Time.time 12.5 gives a gap of 9.5 and false, while 13.0
        /// gives true.
        /// </summary>
        protected virtual bool CanRequestAd(float last_time)
        {
            return Time.time - last_time >= request_interval;
        }

        /// <summary>
        /// Prefixes the concrete runtime type name, so a subclass's messages carry its own class
        /// name; nothing happens when no handler is attached.
        /// </summary>
        protected virtual void LogMessage(string message, bool error = false)
        {           
            if (OnMessageLogged != null)
            {                
                OnMessageLogged(GetType().ToString() + " " + message, error);
            }
        }

        /// <summary>
        /// Practically, you can add information directly using Analytics module, so, it is for adapting to other ad providers
        /// </summary>
        /// <param name="message"></param>
        protected virtual void LogEvent(string message)
        {
            // Example: network HighGoogle and message "banner loaded" give
            // "HighGoogle_banner_loaded".
            string full_message = string.Concat(GetNetworkType().ToString(), "_", message).Replace(' ', '_');
            /// you need to add it with your analytics manager,
            if (OnEventOccured != null)
            {
                OnEventOccured(full_message);
            }
        }
        #endregion
        /// <summary>
        /// Disable all ads
        /// </summary>
        public virtual void DisableAds()
        {
            ads_enabled = false;
        }
        /// <summary>
        ///  Enables all ads
        /// </summary>
        public virtual void EnableAds()
        {
            ads_enabled = true;
        }
        /// <summary>
        /// The base returns the enum's zero value; subclasses override it so events, LogEvent names
        /// and ToString identify the network.
        /// </summary>
        public virtual AdNetwork GetNetworkType() { return default(AdNetwork); }

        #region init
        /// <summary>
        /// These are the settings keys ProcessParams looks up for each format; a subclass returns
        /// its own key to make that format load.
        /// </summary>
        protected virtual string GetBannerParam() { return string.Empty; }
        protected virtual string GetInterstitialParam() { return string.Empty; }
        protected virtual string GetNativeParam() { return string.Empty; }
        protected virtual string GetRewardedParam() { return string.Empty; }
        /// <summary>
        /// Lists the settings keys a subclass requires; the base requires none.
        /// </summary>
        public virtual string[] GetNecessaryParams() { return new string[0]; }
        public virtual void SetRequestInterval(float interval) { request_interval = interval; }
        /// <summary>
        /// InitAds - Must be called before using ads manager
        /// </summary>
        public virtual void Init(                
            bool ads_enabled,
            bool children_tagged,
            /// for apps designed for families
            bool for_families,
            bool non_personalized,
            object settings
        )
        {
            this.non_personalized = non_personalized;            
            this.tagged_for_children = children_tagged;
            this.is_designed_for_families = for_families;
            this.ads_enabled = ads_enabled;

            LogMessage("Initializing with ads_enabled=" + this.ads_enabled + ", tagged_for_children=" + tagged_for_children + ", is_designed_for_families=" + is_designed_for_families);

            // Runs last so the initial requests it triggers see the flags just set; with
            // ads_enabled false, the banner, interstitial and native requests are skipped.
            ProcessParams(settings);
        }
        /// <summary>
        /// Depending on AdPropereties, ads manager should be initialized in this function
        /// </summary>
        protected virtual void ProcessParams(object settings)
        {
            // Any settings object other than a Dictionary<string, string> becomes null here, so no
            // ids are read and nothing is loaded.
            Dictionary<string, string> _settings = settings as Dictionary<string, string>;
            LogMessage("Processing params: " + Utils.ConvertToString(_settings));

            if (_settings != null)
            {
                // TryGetValue writes into the id field even on a miss, leaving it null, and
                // LoadBanner then logs an empty-id error instead of requesting. On a hit, loading
                // is forced so the loading flag is ignored. Formats load in order: banner,
                // interstitial, rewarded, native.
                if (_settings.TryGetValue(GetBannerParam(), out banner_id))
                {
                    /// banner initialized
                    LogMessage("banner initialized");
                    LoadBanner(true);
                }

                /// interstitial initialized
                if (_settings.TryGetValue(GetInterstitialParam(), out interstitial_id))
                {
                    LogMessage("interstitial initialized");
                    LoadInterstitial(true);
                }
                /// rewarded initialized
                if (_settings.TryGetValue(GetRewardedParam(), out rewarded_id))
                {
                    LogMessage("rewarded initialized");
                    LoadRewardedVideoAd(true);
                }
                /// native ad initialized
                if (_settings.TryGetValue(GetNativeParam(), out native_id))
                {
                    LogMessage("native_ad initialized");
                    LoadNativeAd(true);
                }
            }
        }
        /// <summary>
        /// if ad id is hidden somewhere, return it
        /// </summary>        
        protected virtual string GetBannerID() { return banner_id; }
        protected virtual string GetInterstitialID() { return interstitial_id; }
        protected virtual string GetNativeID() { return native_id; }
        protected virtual string GetRewardedID() { return rewarded_id; }

        #endregion
        #region Banner
        /// <summary>
        /// LoadAd - create banner view
        /// </summary>
        protected virtual void RequestBanner(string id, bool forse) { }
        /// <summary>
        /// Sends a banner request only when none is in progress or it is forced, ads are enabled
        /// and the id is non-empty. HideBanner runs at the end on every path, including skipped and
        /// failed requests.
        /// </summary>
        protected virtual void LoadBanner(bool forse = false)
        {
            LogMessage("LoadBanner, force = " + forse + ", banner_loading = " + banner_loading);
            if (!banner_loading || forse)
            {
                string id = GetBannerID();
                if (ads_enabled)
                {
                    if (!String.IsNullOrEmpty(id))
                    {
                        RequestBanner(id, forse);
                    }
                    else
                    {
                        LogMessage("BannerRequestError empty id", true);
                    }
                }
            }
            HideBanner();
        }
        public virtual bool IsBannerAdAvailable() { return banner_ready; }
        public virtual void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size) { }
        /// <summary>
        /// Show or hide Banner Ad
        /// </summary>
        /// <param name="show">IsShowing</param>
        public virtual void ShowBannerAd(bool show)
        {
            if (show)
                ShowBanner();
            else
                HideBanner();
        }
        protected virtual void ShowBanner() { }
        protected virtual void HideBanner() { }
        /// <summary>
        /// Update banner ready status
        /// </summary>
        /// <param name="ready"></param>
        protected virtual void BannerReadyChanged(bool ready, bool force_load = false)
        {
            bool old_status = banner_ready;
            banner_ready = ready;
            // Clearing the loading flag first lets the LoadBanner call below send a request
            // without forcing.
            banner_loading = false;

            if (OnBannerReadyChanged != null) OnBannerReadyChanged();
            if (OnBannerEvent != null) OnBannerEvent(GetNetworkType(), ready);            
            if (!ready)
            {
                if (force_load || old_status || CanRequestAd(last_banner_request))
                {
                    LoadBanner(false);
                }
                else
                {
                    DelayedCallHandler.DelayedCall(() => LoadBanner(false), request_interval, true);                    
                }
            }            
        }
        #endregion
        #region Interstitial
        protected virtual void RequestInterstitial(string id, bool forse) { }
        /// <summary>
        /// Same gating as LoadBanner, but nothing is hidden afterwards.
        /// </summary>
        protected virtual void LoadInterstitial(bool forse = false)
        {
            if (!interstitial_loading || forse)
            {
                string id = GetInterstitialID();
                if (ads_enabled)
                {
                    if (!String.IsNullOrEmpty(id))
                    {
                        RequestInterstitial(id, forse);
                    }
                    else
                    {
                        LogMessage("InterstitialRequestError empty id", true);
                    }
                }
            }
        }
        /// <summary>
        /// ShowInterstitialAd
        /// </summary>
        public virtual bool ShowInterstitialAd() { return false; }
        /// <summary>
        /// Update interstitial ready status
        /// </summary>
        /// <param name="ready"></param>
        protected virtual void InterstitialReadyChanged(bool ready)
        {
            // Same retry rule as BannerReadyChanged without the force option: a previously ready
            // interstitial or an elapsed interval reloads now, otherwise LoadInterstitial is
            // deferred by request_interval. Only OnInterstitialEvent is raised; this format has no
            // ready-changed event.
            bool old_status = interstitial_ready;

            interstitial_ready = ready;
            interstitial_loading = false;
            if (OnInterstitialEvent != null) OnInterstitialEvent(GetNetworkType(), ready);
            if (!ready)
            {
                if (old_status || CanRequestAd(last_interstitial_request))
                {
                    LoadInterstitial(false);
                }
                else
                {
                    DelayedCallHandler.DelayedCall(() => LoadInterstitial(false), request_interval, true);                    
                }
            }            
        }

        protected virtual void InterstitialShown()
        {
            if (OnInterstitialShown != null) OnInterstitialShown();
        }
        /// <summary>
        /// an event when were closed
        /// </summary>
        protected virtual void InterstitialClosed()
        {
            if (OnInterstitialClosed != null)
                OnInterstitialClosed();
        }
        #endregion
        #region Rewarded video
        protected virtual void RequestRewardedAd(string id, bool forse) { }
        /// <summary>
        /// Requests when no rewarded load is in progress or it is forced, and the id is non-empty.
        /// </summary>
        protected virtual void LoadRewardedVideoAd(bool forse = false)
        {
            if (!rewarded_loading || forse)
            {
                string id = GetRewardedID();
                if (!String.IsNullOrEmpty(id))
                {
                    RequestRewardedAd(id, forse);
                }
                else
                {
                    LogMessage("RewardedRequestError empty id", true);
                }
            }
        }
        /// <summary>
        /// Show RewardVideo
        /// </summary>
        public virtual bool ShowRewardedAd() { return false; }
        /// <summary>
        /// Update rewarded ready status
        /// </summary>
        /// <param name="ready"></param>
        protected virtual void RewardedReadyChanged(bool ready)
        {
            // Same retry rule as InterstitialReadyChanged: immediate reload if an ad had been
            // ready or the interval has elapsed, otherwise a deferred LoadRewardedVideoAd.
            bool old_status = rewarded_ready;

            rewarded_ready = ready;
            rewarded_loading = false;

            if (OnRewardedEvent != null) OnRewardedEvent(GetNetworkType(), ready);
            if (!ready)
            {
                if (old_status || CanRequestAd(last_rewarded_request))
                {
                    LoadRewardedVideoAd(false);
                }
                else
                {
                    DelayedCallHandler.DelayedCall(() => LoadRewardedVideoAd(false), request_interval, true);
                }
            }            
        }
        /// <summary>
        /// These hooks only forward to their events; none of them changes the ready state.
        /// </summary>
        protected virtual void RewardedShown()
        {
            if (OnRewardedShown != null) OnRewardedShown();
        }
        protected virtual void RewardedClosed()
        {
            if (OnRewardedClosed != null) OnRewardedClosed();
        }
        protected virtual void RewardedCompleted()
        {
            if (OnRewardedCompleted != null) OnRewardedCompleted();
        }
        #endregion
        #region NativeAd
        public virtual bool IsNativeAdAvailable() { return native_ready; }
        protected virtual void RequestNativeAd(string id, bool forse) { }
        /// <summary>
        /// Called by LoadNativeAd when the native id is null or empty.
        /// </summary>
        protected virtual void OnNativeRequestError(string id)
        {
            LogMessage("NativeRequestError empty id", true);
        }
        /// <summary>
        /// Parameterless overload so NativeReadyChanged can pass it to DelayedCall as a plain
        /// method group.
        /// </summary>
        protected void LoadNativeAd() { LoadNativeAd(false); }
        /// <summary>
        /// Same gating as LoadBanner; HideNativeAd runs at the end on every path.
        /// </summary>
        protected virtual void LoadNativeAd(bool forse)
        {
            if (!native_loading || forse)
            {
                string id = GetNativeID();
                if (ads_enabled)
                {
                    if (!String.IsNullOrEmpty(id))
                    {
                        RequestNativeAd(id, forse);
                    }
                    else
                    {
                        OnNativeRequestError(id);
                    }
                }
            }

            HideNativeAd();
        }
        /// <summary>
        /// ShowNativeAd
        /// </summary>
        public virtual void ShowNativeAd(bool show)
        {
            if (show)
                ShowNativeAd();
            else
                HideNativeAd();
        }
        public virtual void RefreshNativeAd(AdPosition ad_pos, AdSize ad_size)
        {
            // Marking the native ad not ready with force_load makes NativeReadyChanged raise both
            // native events with false and call LoadNativeAd at once.
            NativeReadyChanged(false, true);

            /// some ad providers ignore size and position settings
            if (!native_visible)
                HideNativeAd();
        }
        protected virtual void ShowNativeAd() { }
        protected virtual void HideNativeAd() { }
        /// <summary>
        /// Update ready status
        /// </summary>
        /// <param name="ready"></param>
        protected virtual void NativeReadyChanged(bool ready, bool force_load = false)
        {
            // Mirrors BannerReadyChanged, including the force_load shortcut used by
            // RefreshNativeAd. It raises OnNativeEvent before OnNativeReadyChanged and retries
            // through the parameterless LoadNativeAd.
            bool old_status = native_ready;
            native_ready = ready;
            native_loading = false;

            if (OnNativeEvent != null) OnNativeEvent(GetNetworkType(), ready);
            if (OnNativeReadyChanged != null) OnNativeReadyChanged();

            if (!ready)
            {
                if (force_load || old_status || CanRequestAd(last_native_request))
                {
                    LoadNativeAd();
                }
                else
                {
                    DelayedCallHandler.DelayedCall(LoadNativeAd, request_interval, true);                    
                }
            }            
        }
        #endregion
    }
}
