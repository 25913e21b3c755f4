/*
 * Connects the billing layer in BillingManagerBase to Unity IAP. InitProvider runs through
 * AwakeStatic: it hooks the purchase and restore requests, registers every product from
 * Products_SKU, and starts UnityPurchasing with a new instance as store listener. The store
 * controller and extension provider arrive later in OnInitialized and are kept in static fields.
 * Until that callback runs, purchase and restore requests fail as not initialized. Store results
 * come back through ProcessPurchase and OnPurchaseFailed and are passed on to PurchaseSucceded and
 * PurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using OBTAVEL;

namespace OBTAVEL.IAP
{
	public class UnityIAPProvider : BillingManagerBase, IStoreListener
	{
		#region Fields

		/// <summary>
		/// Static so the instance handed to UnityPurchasing and the static request handlers share
		/// one controller; null until OnInitialized runs.
		/// </summary>
		private static IStoreController m_StoreController;          // The Unity Purchasing system.
		private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
		
		[AwakeStatic(false)]
		public static void InitProvider ()
		{
			AwakeStatic.Done(typeof(UnityIAPProvider));
			
			// Once initialization has completed, a repeated call neither re-adds the handlers nor
			// restarts purchasing.
			if (!IsInitialized ()) {

				OnPreparationPurchase += CallPreparationPurchase;
				OnPreparationProductsRestore += CallPreparationProductsRestore;

				var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

				//Add products
				ProductProperties[] products = Products_SKU;
				DebugLog ("Products enqueued: " + Utils.ConvertToString(products), false);
				
				for(int i = 0; i < products.Length; ++i)
				{
					string sku = products[i].sku;
					ProductType type = products[i].type;
					DebugLog("Adding product "+sku+" as "+type, false);
					// Each product is registered under its SKU as the id, with its type converted
					// to the Unity IAP enum.
					builder.AddProduct(sku, ConvertType(type));
				}

				// Initialization completes asynchronously and reports to OnInitialized or
				// OnInitializeFailed on the instance passed here.
				UnityPurchasing.Initialize (new UnityIAPProvider(), builder);
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Determine whether this instance has initialized.
		/// </summary>
		/// <returns><c>true</c> if this instance has initialized; otherwise, <c>false</c>.</returns>
		public static bool IsInitialized ()
		{
			// True only after OnInitialized has stored both references.
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}


		#endregion

		#region Private methods

		private static void CallPreparationPurchase(ProductProperties prod)
		{
			string productId = prod.sku;
			DebugLog("Trying to purchase " + productId, false);
			if (IsInitialized ()) {
				
				Product product = m_StoreController.products.WithID (productId);
				
				// A missing or unpurchasable product reports failure only outside the editor; in
				// the editor the request is dropped without calling PurchaseFailed.
				if (product != null && product.availableToPurchase) {
					DebugLog(string.Format("Purchasing product asynchronously: '{0}'", product.definition.id), false);
					// The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
					m_StoreController.InitiatePurchase (product);
				} else if(!Application.isEditor){
					DebugLog("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase", true);
					PurchaseFailed();
				}
			} else {
				DebugLog("BuyProductID FAIL. Not initialized.", true);
				PurchaseFailed();
			}
		}

		/// <summary>
		/// Every path ends in ResultProductsRestore. It is called with false at once when not
		/// initialized, or on players other than iPhone and macOS. On those two, the Apple
		/// extension reports its own result when RestoreTransactions finishes.
		/// </summary>
		private static void CallPreparationProductsRestore()
		{
			// Restore purchases only for Apple products.
			if (!IsInitialized ()) {
				DebugLog ("RestorePurchases FAIL. Not initialized.", true);
				ResultProductsRestore(false);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.OSXPlayer) {
				
				DebugLog ("RestorePurchases started ...", false);
				var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();

				apple.RestoreTransactions (ResultProductsRestore);
			} else {
				if(!Application.isEditor) 
				{
					DebugLog("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform, true);
				}
				ResultProductsRestore(false);
			}
		}
	


		/// <summary>
		/// Maps the library's ProductType to the Unity IAP enum of the same names; any other value
		/// falls back to Consumable.
		/// </summary>
		private static UnityEngine.Purchasing.ProductType ConvertType(ProductType type)
		{
			switch (type) {
			case ProductType.Consumable:
				return UnityEngine.Purchasing.ProductType.Consumable;
			case ProductType.NonConsumable:
				return UnityEngine.Purchasing.ProductType.NonConsumable;
			case ProductType.Subscription:
				return UnityEngine.Purchasing.ProductType.Subscription;
			default:
				return UnityEngine.Purchasing.ProductType.Consumable;
			}
		}
		#endregion

		#region IStoreListener implement

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			DebugLog("OnInitialized: PASS", false);
			m_StoreController = controller;
			m_StoreExtensionProvider = extensions;
		}


		/// <summary>
		/// Only logged; the controller fields stay null, so later purchase and restore requests
		/// fail as not initialized.
		/// </summary>
		public void OnInitializeFailed(InitializationFailureReason error)
		{
			DebugLog("OnInitializeFailed InitializationFailureReason:" + error, true);
		}

		/// <summary>
		/// Calls when store gives result about purchase current product.
		/// </summary>
		/// <returns>The purchase.</returns>
		/// <param name="args">Arguments.</param>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{					
			// Reports success by product id and returns Complete, which tells Unity IAP the
			// purchase needs no further processing.
			PurchaseSucceded(args.purchasedProduct.definition.id);
			return PurchaseProcessingResult.Complete;
		}

		
		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
		{
			DebugLog(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", 
				product.definition.storeSpecificId, failureReason), true);
			PurchaseFailed();
		}
		#endregion


		/// <summary>
		/// Unwraps a Google receipt in three JSON layers. The outer object holds Payload, the
		/// payload holds json and signature, and json holds the purchase fields.
		/// </summary>
		private class GooglePurchaseData
		{
			public string inAppPurchaseData;
			public string inAppDataSignature;
			public GooglePurchaseJson json;

			#region constructors

			public GooglePurchaseData (string receipt)
			{
				// If any layer throws while parsing, both strings become empty and json keeps its
				// default value, so IsPurchased returns false.
				try {
					var receiptWrapper = JsonUtility.FromJson<GooglePurchaseReceipt>(receipt);
					var payloadWrapper = JsonUtility.FromJson<GooglePurchasePayload>(receiptWrapper.Payload);
					var jsonWrapper = JsonUtility.FromJson<GooglePurchaseJson>(payloadWrapper.json);
					
					inAppPurchaseData = payloadWrapper.json;
					inAppDataSignature = payloadWrapper.signature;
					json = jsonWrapper;
				} catch {
					Debug.LogWarning("Could not parse receipt: " + receipt);
					inAppPurchaseData = string.Empty;
					inAppDataSignature = string.Empty;
				}
			}
			#endregion


			#region Properties

			/// <summary>
			/// Data structure of Google purchase json responce https://developers.google.com/android-publisher/api-ref/purchases/products
			/// </summary>
			[Serializable]
			public struct GooglePurchaseJson
			{
				public string autoRenewing;
				public string orderId;
				public string packageName;
				public string productId;
				public string purchaseTime;
				public string purchaseState;
				public string developerPayload;
				public string purchaseToken;
			}

			/// <summary>
			/// Data structure of Google purchase json receipt
			/// </summary>
			[Serializable]
			private struct GooglePurchasePayload
			{
				public string json;
				public string signature;
			}


			/// <summary>
			/// Data structure of Google purchase json wrapper
			/// </summary>
			[Serializable]
			private struct GooglePurchaseReceipt
			{
				public string Payload;
			}
			#endregion


			#region Public methods

			/// <summary>
			/// Declared with new rather than override, so it runs only when called through a
			/// GooglePurchaseData reference, not through object.
			/// </summary>
			public new string ToString ()
			{
				return "productId: " + json.productId + 
				"\npurchaseState: " + json.purchaseState + 
				"\nautoRenewing:  " + json.autoRenewing +
				"\npurchaseTime:  " + json.purchaseTime +
				"\npackageName:  " + json.packageName;
			}

			/// <summary>
			/// True only when data and signature are both present and purchaseState parses to 0.
			/// Any other number or a non-numeric state gives false.
			/// </summary>
			public bool IsPurchased ()
			{
				int state = -1;
				return !string.IsNullOrEmpty (inAppPurchaseData) 
					&& !string.IsNullOrEmpty (inAppDataSignature) 
					&& int.TryParse( json.purchaseState, out state) 
					&& state == 0;
			}


			#endregion

		}
	}
}
