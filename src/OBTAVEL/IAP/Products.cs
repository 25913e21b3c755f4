namespace OBTAVEL.IAP
{
    /// <summary> The store's products by name; SKU_ADMOB switches the ads off, the coins packs give crystals. </summary>
    public enum Products { Empty, SKU_ADMOB, SKU_COINS10, SKU_COINS25, SKU_COINS60, SKU_COINS150, SKU_COINS400, SKU_COINS1000 }

    public enum ProductType { Consumable, NonConsumable, Subscription }

    /// <summary> A product's name (a Products member), its store id and its type. </summary>
    public class ProductProperties
    {
        public string product;
        public string sku;
        public ProductType type;

        public ProductProperties(Products product, ProductType type)
        {
            this.product = product.ToString();
            this.sku = this.product.ToLowerInvariant();
            this.type = type;
        }

        public override string ToString() { return product + " (" + sku + ", " + type + ")"; }
    }
}
