// Stands in for Unity IAP: a store that answers unpaid; only a test's own call to StandInStore.NextPurchaseSucceeds lets one purchase through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable = 0, NonConsumable = 1, Subscription = 2 }
    public enum PurchaseProcessingResult { Complete = 0, Pending = 1 }
    public enum InitializationFailureReason { PurchasingUnavailable = 0, NoProductsAvailable = 1, AppNotKnown = 2 }
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable = 0, ExistingPurchasePending = 1, ProductUnavailable = 2, SignatureInvalid = 3,
        UserCancelled = 4, PaymentDeclined = 5, DuplicateTransaction = 6, Unknown = 7
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }

    // Store-specific ids of one product: store name to id.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) byStore[s] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition, bool availableToPurchase) { this.definition = definition; this.availableToPurchase = availableToPurchase; }
        public ProductDefinition definition { get; }
        public bool availableToPurchase { get; }
        /// <summary>
        /// This is always false here. In Unity IAP a product reports true once the store holds a
        /// receipt for it, as after a purchase.
        /// </summary>
        public bool hasReceipt { get { return false; } }
        public override string ToString() { return "Product(" + definition.id + ")"; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        /// <summary>
        /// The storeIDs argument is ignored and the store-specific id is set to the plain id,
        /// unlike Unity IAP, which takes the id listed for the current store.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs = null)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
        public override string ToString() { return "PurchaseEventArgs(" + purchasedProduct + ")"; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder.products.Select(d => new Product(d, true)).ToArray());
            // OnInitialized is called synchronously inside Initialize, whereas Unity IAP reports
            // initialization later, after the store answers.
            listener.OnInitialized(store, store);
        }
    }

    // The billing stand-in. A purchase fails as cancelled by the user, unless a test has set NextPurchaseSucceeds,
    // which lets exactly one purchase through and then resets.
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public static bool NextPurchaseSucceeds;

        readonly IStoreListener listener;
        internal StandInStore(IStoreListener listener, Product[] products) { this.listener = listener; this.products = new ProductCollection(products); }

        public ProductCollection products { get; }

        public void InitiatePurchase(string productId)
        {
            var product = products.WithID(productId);
            bool succeed = NextPurchaseSucceeds;
            NextPurchaseSucceeds = false;
            if (product == null)
            {
                Debug.Log("[StandInStore] purchase of unknown product " + productId);
                listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, productId, ProductType.Consumable), false), PurchaseFailureReason.ProductUnavailable);
                return;
            }
            Debug.Log("[StandInStore] purchase of " + productId + (succeed ? ": let through by a test" : ": not paid"));
            // The Complete or Pending result of ProcessPurchase is ignored, so a purchase left
            // Pending is simply dropped rather than kept open as in Unity IAP.
            if (succeed) listener.ProcessPurchase(new PurchaseEventArgs(product));
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
        }

        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("[StandInStore] nothing to restore");
            if (callback != null) callback(false);
        }
    }
}
