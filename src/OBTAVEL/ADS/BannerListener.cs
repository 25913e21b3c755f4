/*
 * Keeps a scene object in step with the ad banner. When the component is enabled, it reads the
 * banner's pixel size and position from ManagerGoogle and turns the position into a normalized
 * anchor. It does the same whenever ads are switched on or off or the banner is hidden, shown or
 * refreshed. Size and anchor go to the overridable BannerUpdated hook, where subclasses do the
 * layout; the base hook does nothing. OnEnable and OnDisable add and remove the same four handlers
 * as a matched set.
 */
using UnityEngine;
using OBTAVEL;

namespace OBTAVEL.ADS
{
	public abstract class BannerListener : MonoBehaviour
	{
		/// <summary>
		/// Call every Start/SceneLoaded
		/// </summary>
		[ContextMenu("UpdateBanner")]
		protected void UpdateBannerPanel()
		{

			// Size and anchor are read fresh on each call, so every event handler can simply
			// re-run this method and ignore its own event arguments.
			BannerUpdated(ManagerGoogle.GetBannerSizeInPX(), GetAnchor(ManagerGoogle.GetAdPos()));
		}

		/// <summary>
		/// Called during SceneLoaded. For custom positioning banner panel.
		/// </summary>
		/// <param name="sz">Size in pixels</param>
		/// <param name="anchor">relative position, name of anchor </param>
		protected virtual void BannerUpdated(Vector2 sz, Vector2 anchor)
		{
		}

		protected virtual void OnEnable()
		{
			// Runs once immediately so the panel is laid out before any banner event arrives.
			UpdateBannerPanel();
			ManagerGoogle.OnAdsEnabled += OnAdsEnabledChanged;
			AdsInterop.OnHideBannerAd += UpdateBannerPanel;

			AdsInterop.OnShowBannerAd += OnBannerShown;

			AdsInterop.OnRefreshBannerAd += OnBannerRefreshed;

		}

		protected virtual void OnDisable()
		{
			// Each removal matches an addition in OnEnable; leaving one out would keep a disabled
			// object subscribed to a static event.
			ManagerGoogle.OnAdsEnabled -= OnAdsEnabledChanged;
			AdsInterop.OnHideBannerAd -= UpdateBannerPanel;
			AdsInterop.OnShowBannerAd -= OnBannerShown;
			AdsInterop.OnRefreshBannerAd -= OnBannerRefreshed;
		}

		private void OnAdsEnabledChanged(bool param)
		{
			UpdateBannerPanel();
		}

		private void OnBannerShown(bool param)
		{
			UpdateBannerPanel();
		}

		private void OnBannerRefreshed(AdPosition pos, AdSize size)
		{
			UpdateBannerPanel();
		}

		/// <summary>
		/// Maps a banner position to an anchor where x and y run from 0 (left or bottom) to 1
		/// (right or top). For example, TOP_RIGHT gives (1, 1) and MIDDLE_LEFT gives (0, 0.5). A
		/// position not listed returns (0, 0), the same as BOTTOM_LEFT.
		/// </summary>
		private Vector2 GetAnchor(AdPosition ad_position)
		{
			Vector2 anchor = Vector2.zero;
			switch (ad_position)
			{
				case AdPosition.BOTTOM_CENTER:
					{
						anchor.y = 0;
						anchor.x = 0.5f;
						break;
					}
				case AdPosition.TOP_CENTER:
					{
						anchor.y = 1;
						anchor.x = 0.5f;
						break;
					}
				case AdPosition.BOTTOM_LEFT:
					{
						anchor.y = 0;
						anchor.x = 0;
						break;
					}
				case AdPosition.BOTTOM_RIGHT:
					{
						anchor.y = 0;
						anchor.x = 1;
						break;
					}
				case AdPosition.TOP_LEFT:
					{
						anchor.y = 1;
						anchor.x = 0;
						break;
					}
				case AdPosition.TOP_RIGHT:
					{
						anchor.y = 1;
						anchor.x = 1;
						break;
					}
				case AdPosition.MIDDLE_CENTER:
					{
						anchor.y = 0.5f;
						anchor.x = 0.5f;
						break;
					}
				case AdPosition.MIDDLE_LEFT:
					{
						anchor.y = 0.5f;
						anchor.x = 0f;
						break;
					}
				case AdPosition.MIDDLE_RIGHT:
					{
						anchor.y = 0.5f;
						anchor.x = 1;
						break;
					}
			}
			return anchor;
		}
	}
}
