// Stand-in for Unity Purchasing (Unity IAP): a Google Play store holding the products the game adds.
// It answers every purchase unpaid (OnPurchaseFailed, PaymentDeclined).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing.Security
{
    // Receipt validation is not used; the game only imports this namespace.
    internal class CrossPlatformValidator { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }

    public class GooglePlay { public const string Name = "GooglePlay"; }
    public class AppleAppStore { public const string Name = "AppleAppStore"; }

    public class IDs : IEnumerable
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) byStore[s] = id; }
        internal string For(string store, string fallback) { return byStore.TryGetValue(store, out var id) ? id : fallback; }
        IEnumerator IEnumerable.GetEnumerator() { return byStore.GetEnumerator(); }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The product type is dropped, and the store id is the GooglePlay entry of storeIDs or
            // else id, while Unity IAP keeps the type and takes the id for the store it runs on.
            products.Add(new Product(new ProductDefinition(id, storeIDs.For(GooglePlay.Name, id))));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductDefinition(string id, string storeSpecificId) { this.id = id; this.storeSpecificId = storeSpecificId; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        /// <summary>
        /// Always true here, whatever the store, while Unity IAP sets it from the store's product
        /// list.
        /// </summary>
        public bool availableToPurchase { get; } = true;
        public string transactionID { get; internal set; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> all;
        internal ProductCollection(List<Product> all) { this.all = all; }
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreController { ProductCollection products { get; } void InitiatePurchase(Product product); }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Answers at once, before Initialize returns, and never through OnInitializeFailed,
            // while Unity IAP answers later, once the store has replied.
            var store = new Store(listener, new ProductCollection(builder.products));
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }
            public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(Product product)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default; }

            // Nothing was ever paid, so there is nothing to restore; the restore still completes.
            public void RestoreTransactions(Action<bool> callback) { callback(true); }
        }
    }
}
