// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initializes at once and answers a purchase unpaid, or paid when a test sets StandardPurchasingModule.TestPaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule
    {
        /// <summary> Set from tests only: true makes every purchase answer paid (ProcessPurchase); false (default) unpaid (OnPurchaseFailed). </summary>
        public static bool TestPaid;

        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Console.WriteLine("[purchase] store initialized, " + builder.products.all.Count + " products");
            Store store = new Store { listener = listener, products = builder.products };
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product)
            {
                if (StandardPurchasingModule.TestPaid)
                {
                    Console.WriteLine("[purchase] " + product.definition.id + " paid");
                    // The returned PurchaseProcessingResult is ignored here; in Unity IAP a
                    // Pending result leaves the purchase unfinished until ConfirmPendingPurchase.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    Console.WriteLine("[purchase] " + product.definition.id + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            /// <summary>
            /// Any T the store does not implement, that is anything but IStoreExtension and
            /// IAppleExtensions, throws InvalidCastException here, while Unity IAP also supplies
            /// other stores' extensions.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension { return (T)(IStoreExtension)this; }

            public void RestoreTransactions(Action<bool> callback)
            {
                Console.WriteLine("[purchase] restore transactions");
                // Reports success without delivering any purchase; on Apple, Unity IAP re-delivers
                // restored purchases through ProcessPurchase.
                callback(true);
            }
        }
    }
}
