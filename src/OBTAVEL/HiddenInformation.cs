/*
 * Counts pointer clicks on this object and, once enough clicks arrive soon enough, builds a debug
 * window and also schedules the scene's SettingsPanel to open. The burst timer starts on the first
 * click, and opening the window resets the count. The window shows version text, a music toggle, a
 * rate button and a progress-unlock toggle. It also has buttons that request interstitial or
 * rewarded ads, using the state of the Home/Commercial toggle. It keeps a live table of ad
 * readiness per source and network through AdEventsListener.OnAdEvent. Escape or the Close button
 * runs OnClose, which detaches the handlers and destroys the window's root object.
 */
using OBTAVEL;
using OBTAVEL.ADS;
using System.Text;
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace OBTAVEL
{
[DisallowMultipleComponent]
[AddComponentMenu("Miscellaneous/Hidden Information", 1000)]
public class HiddenInformation : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// When false, clicks are ignored and no count starts.
    /// </summary>
    [Header("Information will be show after 7 pointer clicks")]
    public bool active = true;


    /// <summary>
    /// Builds the whole panel in its constructor and subscribes OnAdStatusChanged to
    /// AdEventsListener.OnAdEvent, so the owner must unsubscribe it before dropping the window.
    /// </summary>
    public class HiddenWindow : CanvasConstructor
    {
        public Toggle homeOrCommercial;
        public Toggle bannerOrNative;
        public RectTransform mainContentViewRect;
        public Text adEventsText;
        /// <summary>
        /// Per ad source, maps a network name to its ready flag; InitAdStatus and later ad events
        /// fill it, and UpdateAdStatus renders it.
        /// </summary>
        private readonly Dictionary<AdEventsListener.EventSource, Dictionary<string, bool>> adEventReady = new Dictionary<AdEventsListener.EventSource, Dictionary<string, bool>>();

        public HiddenWindow(UnityAction onClose) : base("HiddenInfo")
        {
            // Running layout cursor in pixels, measured down from the top; its final value becomes
            // the scroll content height.
            float offsetY = 5;
            Image img = baseObject.AddComponent<Image>();
            img.color = new Color32(115, 200, 215, 255);


            // The viewport rect is stretched to fill its parent with zero size delta.
            RectTransform cView = AddRectView(baseTran, 1000f, out mainContentViewRect);
            mainContentViewRect.sizeDelta = Vector2.zero;
            mainContentViewRect.anchorMin = Vector2.zero;
            mainContentViewRect.anchorMax = Vector2.one;


            Text info = AddText(cView, Vector2.up, Vector2.one, 0);
            info.alignment = TextAnchor.UpperCenter;
            info.resizeTextMaxSize = 30;
            info.rectTransform.pivot = new Vector2(0.5f, 1f);
            info.rectTransform.anchoredPosition = new Vector2(0f, -offsetY);

            var sb = new StringBuilder();
            sb.Append("Game v: ");
            sb.Append(Application.version);
            sb.AppendLine();
            sb.Append(ConstSettings.GetApplicationAlias());
            sb.Append("\nUnity v: ");
            sb.Append(Application.unityVersion);
            sb.Append(" Prototype v: ");
            sb.Append("4.9.2");

			// Vertical group pinned to the top edge, 300 pixels tall, holding the four horizontal
			// rows of controls.
			RectTransform content = AddVertical(cView);
			content.pivot = Vector2.up;
			content.sizeDelta = new Vector2 (0, 300);
			content.anchorMin = Vector2.up;
			content.anchorMax = Vector2.one;
            RectTransform line = AddHorizontal(content);
            AddToggle(line, "On/Off Music", !AudioController.GetGroup(StreamGroup.MUSIC).IsMuted(), ToggleMusic);
            AddButton(line, "Close", onClose);
			RectTransform line2 = AddHorizontal(content);
			AddButton(line2, "Rate app", OnRateMe);
			AddToggle(line2, "Unlock progress", OBTAVELSettings.isUnlockedProgress, OnUnlockProgress);

            info.text = sb.ToString();
            // Each text line reserves 35 pixels; with an alias that has no line breaks the text
            // has 3 lines, so offsetY = 5 + 3 * 35 = 110.
            offsetY += info.text.Split('\n').Length * 35;
            info.rectTransform.sizeDelta = new Vector2(0, offsetY);

            // The control group goes right under the info block, and the next line reserves its
            // 300 pixels, so in the example the ad text starts at 410.
            content.anchoredPosition = new Vector2(0, -offsetY);

            offsetY += 300;


            RectTransform line3 = AddHorizontal(content);
            // These toggles have no callbacks; their isOn values are read only when an ad button
            // is pressed.
            homeOrCommercial = AddToggle(line3, "Home/Commercial", false, null);
            bannerOrNative = AddToggle(line3, "Banner/Native", true, null);

            RectTransform line4 = AddHorizontal(content);
            AddButton(line4, "Show Interstitial", OnShowInterstitial);
            AddButton(line4, "Show Rewarded", OnShowRewarded);

            adEventsText = AddText(cView, Vector2.up, Vector2.one, 300);
            adEventsText.alignment = TextAnchor.UpperCenter;
            adEventsText.resizeTextMaxSize = 30;
            adEventsText.rectTransform.pivot = new Vector2(0.5f, 1f);
            adEventsText.rectTransform.anchoredPosition = new Vector2(0f, -offsetY);

            offsetY += 300;

            // The current readiness of the four sources seeds the table, and the text is rendered
            // once; later events update both.
            AdEventsListener.OnAdEvent += OnAdStatusChanged;
            InitAdStatus(AdEventsListener.EventSource.INTER_HOME);
            InitAdStatus(AdEventsListener.EventSource.INTER_COMMERCE);
            InitAdStatus(AdEventsListener.EventSource.REWARDED_HOME);
            InitAdStatus(AdEventsListener.EventSource.REWARDED_COMMERCE);
            UpdateAdStatus();

            // In the example the scrollable height is 110 + 300 + 300 = 710.
            cView.sizeDelta = new Vector2(0, offsetY);
        }

        /// <summary>
        /// Copies every network's current flag for this source into the local table.
        /// </summary>
        private void InitAdStatus(AdEventsListener.EventSource source)
        {
            Dictionary<string, bool> nets = AdEventsListener.GetAdReady(source);
            foreach (KeyValuePair<string, bool> kv in nets)
                SetAdStatus(kv.Key, source, kv.Value);
        }

        /// <summary>
        /// Inserts or overwrites one flag, creating the inner dictionary the first time a source is
        /// seen.
        /// </summary>
        private void SetAdStatus(string net, AdEventsListener.EventSource src, bool state)
        {
            if (!adEventReady.ContainsKey(src))
            {
                adEventReady.Add(src, new Dictionary<string, bool> { { net, state } });
            }
            else
            {
                Dictionary<string, bool> d = adEventReady[src];
                if (!d.ContainsKey(net))
                    d.Add(net, state);
                else
                    d[net] = state;
            }

        }

        /// <summary>
        /// Rebuilds the text from scratch, one line per source, for example "INTER_HOME: netA
        /// Ready;netB Load;", in dictionary enumeration order.
        /// </summary>
        private void UpdateAdStatus()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<AdEventsListener.EventSource, Dictionary<string, bool>> kv in adEventReady)
            {
                sb.Append(kv.Key.ToString()).Append(": ");
                foreach (KeyValuePair<string, bool> kv2 in kv.Value)
                {
                    sb.Append(kv2.Key).Append(kv2.Value ? " Ready;" : " Load;");
                }
                sb.AppendLine();
            }
            adEventsText.text = sb.ToString();
        }

        /// <summary>
        /// Internal so the outer component can unsubscribe this exact handler in OnClose.
        /// </summary>
        internal void OnAdStatusChanged(string net, AdEventsListener.EventSource src, bool state)
        {
            SetAdStatus(net, src, state);
            UpdateAdStatus();
        }

        private void ToggleMusic(ChangeToggle toggle, bool isEnabled)
        {
            // The toggle being on means music is playing, so mute takes the inverted value.
            AudioController.GetGroup(StreamGroup.MUSIC).Mute(!isEnabled, false);
        }

        private void OnRateMe()
        {
            Application.OpenURL(ConstSettings.GetApplicationMarketURL());
        }

		private void OnUnlockProgress (ChangeToggle toggle, bool enabled)
		{
			OBTAVELSettings.isUnlockedProgress = enabled;
		}

		private void OnShowAdBanner()
		{
			if(bannerOrNative.isOn)
			{
				global::ManagerGoogle.ShowSmallBanner(homeOrCommercial.isOn);
			} else
			{
				global::ManagerGoogle.ShowNativeBanner (homeOrCommercial.isOn);
			}

			mainContentViewRect.sizeDelta = new Vector2 (0, -100);
		}

		private void OnHideAdBanner()
		{
			if(bannerOrNative.isOn)
			{
                global::ManagerGoogle.HideSmallBanner (true);
			} else
			{
                global::ManagerGoogle.HideNativeBanner(true);
			}
			mainContentViewRect.sizeDelta = Vector2.zero;
		}

		/// <summary>
		/// Passes the Home/Commercial toggle's state at press time.
		/// </summary>
		private void OnShowRewarded()
		{
			global::ManagerGoogle.ShowRewardedVideoAd (homeOrCommercial.isOn, true);
		}

		private void OnShowInterstitial()
		{
			global::ManagerGoogle.ShowInterstitial (homeOrCommercial.isOn, true);
		}

		private void MoveBannerRight()
		{
			MoveBannerTo (AdPosition.CENTER_RIGHT);
		}

		private void MoveBannerCenter()
		{
			MoveBannerTo (AdPosition.BOTTOM_CENTER);
		}

		private void MoveBannerLeft()
		{
			MoveBannerTo (AdPosition.CENTER_LEFT);
		}

		private void MoveBannerTo(AdPosition pos)
		{
			if (bannerOrNative.isOn)
			{
				global::ManagerGoogle.RefreshSmallBanner (pos, AdSize.Standard_banner_320x50);
			} else
			{
				global::ManagerGoogle.RefreshNativeBanner (pos, AdSize.Native_banner_minimal_320x80);
			}
		}
    }
    /// <summary>
    /// Null while no window is open.
    /// </summary>
    HiddenWindow openWindow;
    /// <summary>
    /// Clicks in the current burst, reset by the timer or when the window opens.
    /// </summary>
    int clicksInRow;
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (!active)
            return;

        if (clicksInRow == 0)
        {
            // The reset timer starts only on the first click of a burst, so all clicks must land
            // within 8 seconds of it; for example, 5 clicks followed by a pause restart the count
            // from zero.
            Invoke("ClearCountClicks", 8);
        }
        clicksInRow++;
        // Greater than 7 means the eighth click opens the window.
        if (clicksInRow > 7)
        {
            // Cancels the pending ClearCountClicks, along with any other Invoke queued on this
            // component.
            CancelInvoke();
            clicksInRow = 0;
            SettingsPanel settings = FindObjectOfType<SettingsPanel>();
            if (settings)
            {
                // The settings panel opens only if one exists in the scene, scheduled through
                // DelayedCallHandler with a delay argument of 1; the window opens either way.
                DelayedCallHandler.Invoke(this, settings.OpenSettingsPannel, 1f);
            }

			openWindow = new HiddenWindow(OnClose);
			KeyListener.AddKey(KeyCode.Escape, KeyListener_OnKeyPressed);
        }
    }

    void KeyListener_OnKeyPressed(KeyCode obj)
    {
        if(obj == KeyCode.Escape)
        {
            OnClose();
        }
    }

    /// <summary>
    /// Unsubscribes the Escape handler and the window's ad events before destroying the window,
    /// so a later Escape or ad event does not reach a closed window.
    /// </summary>
    void OnClose()
    {
        KeyListener.OnKeyPressed -= KeyListener_OnKeyPressed;
        AdEventsListener.OnAdEvent -= openWindow.OnAdStatusChanged;
		Destroy (openWindow.baseObject);
        openWindow = null;
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the timer.
    /// </summary>
    void ClearCountClicks()
    {
        clicksInRow = 0;
    }
}
}
