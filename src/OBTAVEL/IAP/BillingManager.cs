namespace OBTAVEL.IAP
{
    /// <summary>
    /// Is main billing module
    /// </summary>
    public class BillingManager : BillingManagerBase
    {
        /// <summary> Gets the properties of product. </summary>
        /// <returns> Products property. </returns>
        public static ProductProperties GetProperty(Products product) { return GetPropertyByName(product.ToString()); }

        /// <summary> Gets the type of the product. </summary>
        /// <returns> Products type. </returns>
        public static ProductType GetProductType(Products prod) { return GetProperty(prod).type; }

        /// <summary> Gets the product SKU. </summary>
        /// <returns> Products SKU. </returns>
        public static string GetProductSku(Products prod) { return GetProperty(prod).sku; }

        /// <summary> Convert sku_alias to name. </summary>
        /// <returns> Prodct SKU. </returns>
        public static Products GetProduct(string sku_alias) { return GetPropertyBySku(sku_alias).product.ToEnum(Products.Empty); }

        /// <summary> Attempt to buy a product. </summary>
        public static void Purchase(Products product) { BillingManagerBase.Purchase(product.ToString()); }

        /// Attempt to buy a subscription type product
        [System.Obsolete("Use Purchase(Products product) instead.")]
        public static void PurchaseSubscription(Products product) { Purchase(product); }

        /// <summary> If product was purchased return true, else false. </summary>
        public static bool IsProductPurchased(Products prod) { return IsProductPurchased(prod.ToString()); }
    }
}
