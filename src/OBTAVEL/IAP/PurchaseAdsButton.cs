/*
 * Button that starts a purchase of the "SKU_ADMOB" product through BillingManagerBase. It is
 * active only while ManagerGoogle reports ads enabled, and only in the editor or on mobile
 * platforms.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL.IAP
{
	[AddComponentMenu ("UI/OBTAVEL/Purchase Ads Button")]
	[DisallowMultipleComponent ]
	public class PurchaseAdsButton : PointerClickBase {

		void Start ()
		{
			// Subscribed in Start and removed in OnDestroy, not OnEnable/OnDisable, so a button
			// hidden by EnableButton(false) can still be reactivated by a later event.
			ManagerGoogle.OnAdsEnabled += EnableButton;
			bool enabled = false;
			if (Application.isEditor || Application.isMobilePlatform) 
			{
				enabled =  ManagerGoogle.IsAdmobEnabled();
			}
			EnableButton (enabled);
		}

		void OnDestroy ()
		{
			ManagerGoogle.OnAdsEnabled -= EnableButton;
		}

		private void EnableButton (bool enabled)
		{
			gameObject.SetActive (enabled);
		}

		public override void Click (PointerEventData eventData = null)
		{
			
			if (Application.isEditor || Application.isMobilePlatform)
			{
				BillingManagerBase.Purchase("SKU_ADMOB");
			}
		}
	}
}
