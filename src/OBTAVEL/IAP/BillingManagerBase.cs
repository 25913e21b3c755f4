/*
 * Shared part of billing: the product table and the static purchase flow. Purchase and
 * RestoreProducts only raise the preparation events, which the store provider (UnityIAPProvider)
 * answers with PurchaseSucceded, PurchaseFailed or ResultProductsRestore. A bought
 * non-consumable is remembered in PlayerPrefs, so IsProductPurchased stays true across runs.
 */
namespace OBTAVEL.IAP
{
    using System;
    using UnityEngine;

    public class BillingManagerBase
    {
        public static readonly ProductProperties[] Products_SKU =
        {
            new ProductProperties(Products.SKU_ADMOB, ProductType.NonConsumable),
            new ProductProperties(Products.SKU_COINS10, ProductType.Consumable),
            new ProductProperties(Products.SKU_COINS25, ProductType.Consumable),
            new ProductProperties(Products.SKU_COINS60, ProductType.Consumable),
            new ProductProperties(Products.SKU_COINS150, ProductType.Consumable),
            new ProductProperties(Products.SKU_COINS400, ProductType.Consumable),
            new ProductProperties(Products.SKU_COINS1000, ProductType.Consumable),
        };

        private const string purchased_key = "purchased_";

        /// <summary> The product of the purchase in progress, reported by PurchaseFailed. </summary>
        private static ProductProperties pending;

        public static event Action<ProductProperties> OnPreparationPurchase;
        public static event Action OnPreparationProductsRestore;
        public static event Action<ProductProperties> OnPurchaseSucceded;
        public static event Action<ProductProperties> OnPurchaseCanceled;

        /// <summary> An unknown name or sku gets the Empty product, which no store sells. </summary>
        private static readonly ProductProperties empty = new ProductProperties(Products.Empty, ProductType.Consumable);

        public static ProductProperties GetPropertyByName(string product) { return Array.Find(Products_SKU, p => p.product == product) ?? empty; }

        public static ProductProperties GetPropertyBySku(string sku) { return Array.Find(Products_SKU, p => p.sku == sku) ?? empty; }

        public static bool IsProductPurchased(string product) { return PlayerPrefs.GetInt(purchased_key + product, 0) == 1; }

        /// <summary> Attempt to buy a product by its name (a Products member). </summary>
        public static void Purchase(string product)
        {
            pending = GetPropertyByName(product);
            DebugLog("Purchase " + pending, false);
            if (OnPreparationPurchase != null) OnPreparationPurchase(pending);
        }

        public static void RestoreProducts()
        {
            if (OnPreparationProductsRestore != null) OnPreparationProductsRestore();
        }

        protected static void PurchaseSucceded(string sku)
        {
            ProductProperties prop = GetPropertyBySku(sku);
            DebugLog("Purchase succeded " + prop, false);
            if (prop.type == ProductType.NonConsumable)
            {
                PlayerPrefs.SetInt(purchased_key + prop.product, 1);
                PlayerPrefs.Save();
            }
            if (OnPurchaseSucceded != null) OnPurchaseSucceded(prop);
        }

        protected static void PurchaseFailed()
        {
            DebugLog("Purchase failed " + pending, false);
            if (OnPurchaseCanceled != null) OnPurchaseCanceled(pending);
        }

        protected static void ResultProductsRestore(bool success)
        {
            DebugLog("Products restore " + (success ? "done" : "failed"), !success);
        }

        /// <summary> Errors always go to the log, other messages only in the editor. </summary>
        protected static void DebugLog(string message, bool error)
        {
            if (error)
                Debug.LogError("Billing: " + message);
            else if (Application.isEditor)
                Debug.Log("Billing: " + message);
        }
    }
}
