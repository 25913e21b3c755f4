/*
 * Shows a button that starts an in-app purchase for its chosen product and hides itself once that
 * product is owned. On Start it subscribes to the static billing success and cancel events, then
 * sets its own visibility from whether the product is already bought. Later events show or hide it
 * again. Visibility only changes for non-consumable products whose name matches this button's
 * product. Unsubscribing in OnDestroy stops the static events from holding destroyed buttons.
 */
namespace OBTAVEL.IAP
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Compontent for buy/unlock product from button.
    /// </summary>
    [DisallowMultipleComponent]
    [AddComponentMenu("UI/OBTAVEL/Purchase Button")]
    public class PurchaseButton : PointerClickBase
    {
        public Products product = Products.SKU_ADMOB;

        private void Start()
        {
            BillingManagerBase.OnPurchaseSucceded += OnPurchaseSucceded;
            BillingManagerBase.OnPurchaseCanceled += OnPurchaseCancelled;

            // Outside the editor and mobile players this flag stays false, so a matching
            // non-consumable button is hidden there.
            bool productNotPurchased = false;
            if (UnityEngine.Application.isEditor || UnityEngine.Application.isMobilePlatform)
                productNotPurchased = !BillingManager.IsProductPurchased(product);

            EnableButton(BillingManager.GetProperty(product), productNotPurchased);
        }

        private void OnDestroy()
        {
            BillingManagerBase.OnPurchaseSucceded -= OnPurchaseSucceded;
            BillingManagerBase.OnPurchaseCanceled -= OnPurchaseCancelled;
        }

        private void OnPurchaseSucceded(ProductProperties prop)
        {
            EnableButton(prop, false);
        }

        private void OnPurchaseCancelled(ProductProperties prop)
        {
            EnableButton(prop, true);
        }

        private void EnableButton(ProductProperties prop, bool enable)
        {
            // The success and cancel events carry any product's properties, so the name check
            // stops other purchases from toggling this button; consumable products never change
            // its visibility.
            if (prop.product == product.ToString() && prop.type == ProductType.NonConsumable)
                gameObject.SetActive(enable);
        }

        /// <summary> Call purchase with relative product from this button. </summary>
        public override void Click(PointerEventData eventData = null)
        {
            // A purchase is only started in the editor or on mobile players; elsewhere a click
            // does nothing.
            if (Application.isEditor || Application.isMobilePlatform)
            {
                BillingManagerBase.Purchase(product.ToString());
            }
        }
    }
}
