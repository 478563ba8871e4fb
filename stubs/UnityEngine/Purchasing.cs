// A stand-in for the Unity engine: Unity IAP (UnityEngine.Purchasing), a billing stand-in with no
// store behind it. Initialize hands the listener the configured products; a purchase answers
// unpaid (OnPurchaseFailed) unless a test's own call has set TestPurchaseSucceeds.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum AppStore { NotSpecified, GooglePlay, AppleAppStore, AmazonAppStore }
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum StoreSpecificPurchaseErrorCode { Unknown }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IGooglePlayStoreExtensions : IStoreExtension { }
    public interface ITransactionHistoryExtensions : IStoreExtension
    {
        PurchaseFailureDescription GetLastPurchaseFailureDescription();
        StoreSpecificPurchaseErrorCode GetLastStoreSpecificPurchaseErrorCode();
    }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
        void ConfirmPendingPurchase(Product product);
    }
    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class PurchaseFailureDescription
    {
        public PurchaseFailureDescription(string productId, PurchaseFailureReason reason, string message) { this.productId = productId; this.reason = reason; this.message = message; }
        public string productId { get; }
        public PurchaseFailureReason reason { get; }
        public string message { get; }
    }

    public class PayoutDefinition
    {
        public string typeString { get; set; } = "";
        public string subtype { get; set; } = "";
        public double quantity { get; set; }
        public string data { get; set; } = "";
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
        public bool enabled { get { return true; } }
        public IEnumerable<PayoutDefinition> payouts { get { return new PayoutDefinition[0]; } }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; } = "";
        public string localizedTitle { get; } = "";
        public string localizedDescription { get; } = "";
        public string isoCurrencyCode { get; } = "";
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        /// <summary>
        /// Metadata stays empty here (blank strings, price 0), while Unity fills it in from the
        /// store.
        /// </summary>
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// Always true in this stub, whereas Unity reports whether the store offers the product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] products) { all = products; }
        public Product[] all { get; }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) ids[s] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return ids.GetEnumerator(); }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static bool TestPurchaseSucceeds;
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
        /// <summary>
        /// Always NotSpecified here, while Unity reports the store of the platform it runs on.
        /// </summary>
        public AppStore appStore { get { return AppStore.NotSpecified; } }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        /// <summary>
        /// The modules passed in are ignored here, unlike Unity, whose builder is set up from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Takes the first store ID from the IDs, whatever the store, or the product id when
            // there are none, while Unity picks the ID given for the store in use.
            string storeId = storeIDs?.FirstOrDefault().Value ?? id;
            products.Add(new ProductDefinition(id, storeId, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        sealed class Store : IStoreController, IExtensionProvider, ITransactionHistoryExtensions, IGooglePlayStoreExtensions
        {
            readonly IStoreListener listener;
            PurchaseFailureDescription lastFailure;
            int transactions;
            public Store(IStoreListener listener, ConfigurationBuilder builder)
            {
                this.listener = listener;
                products = new ProductCollection(builder.products.Select(d => new Product(d)).ToArray());
            }
            public ProductCollection products { get; }
            public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }
            public PurchaseFailureDescription GetLastPurchaseFailureDescription() { return lastFailure; }
            /// <summary>
            /// Always Unknown here, unlike Unity, which gives the store's own code.
            /// </summary>
            public StoreSpecificPurchaseErrorCode GetLastStoreSpecificPurchaseErrorCode() { return StoreSpecificPurchaseErrorCode.Unknown; }
            /// <summary>
            /// Unlike Unity, which talks to a store, the purchase is answered at the next frame
            /// with no store: it fails with PaymentDeclined unless
            /// StandardPurchasingModule.TestPurchaseSucceeds is set, and otherwise gets a numbered
            /// test transaction ID and a receipt built here with Store set to "test".
            /// </summary>
            public void InitiatePurchase(Product product, string payload)
            {
                EngineLoop.nextFrame.Add(() =>
                {
                    if (product == null) { listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable); return; }
                    if (!StandardPurchasingModule.TestPurchaseSucceeds)
                    {
                        lastFailure = new PurchaseFailureDescription(product.definition.id, PurchaseFailureReason.PaymentDeclined, "No billing service: the purchase is not paid.");
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    product.transactionID = "test-" + (++transactions);
                    product.receipt = "{\"Store\":\"test\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"" + payload + "\"}";
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }
            /// <summary>
            /// Does nothing, and ProcessPurchase's return value is ignored, so a purchase left
            /// Pending is never handed over again, unlike Unity, which keeps it until it is
            /// confirmed.
            /// </summary>
            public void ConfirmPendingPurchase(Product product) { }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder);
            EngineLoop.nextFrame.Add(() =>
            {
                if (store.products.all.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }
    }
}
