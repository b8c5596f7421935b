// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store whose purchases answer unpaid, unless a test asks for one to pay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public decimal localizedPrice { get; private set; }

        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal price)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
            isoCurrencyCode = currencyCode;
            localizedPrice = price;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }

        internal Product(ProductDefinition definition, decimal price)
        {
            this.definition = definition;
            // Metadata is made up locally: the price comes from TestStore.PriceOf, the currency is
            // always USD, and the title and description are the product id; Unity IAP fills these
            // from the store.
            string priceString = price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " USD";
            metadata = new ProductMetadata(priceString, definition.id, definition.id, "USD", price);
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        public Product[] all
        {
            get { return products.ToArray(); }
        }

        public Product WithID(string id)
        {
            return products.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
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

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] modules)
        {
            // The modules are ignored here; in Unity IAP they choose the store the configuration
            // is for.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new TestStore(listener, builder.definitions.Select(d => new Product(d, TestStore.PriceOf(d.id))).ToList());
            TestStore.Current = store;
            // Initialization always succeeds a frame later and OnInitializeFailed is never called,
            // whereas in Unity IAP initialization can fail.
            TestStore.Later(() => listener.OnInitialized(store, store));
        }
    }

    // The local store: purchases answer on a later frame; each fails as declined unless PayNextPurchase was set.
    public class TestStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public static bool PayNextPurchase;
        public static decimal DefaultPrice = 0.99m;
        public static readonly Dictionary<string, decimal> Prices = new Dictionary<string, decimal>();
        public static readonly List<string> Purchases = new List<string>();
        public static TestStore Current { get; internal set; }

        private readonly IStoreListener listener;
        private int transactions;

        internal TestStore(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(string productId)
        {
            InitiatePurchase(products.WithID(productId));
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null)
            {
                Later(() => listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            bool pay = PayNextPurchase;
            PayNextPurchase = false;
            Purchases.Add(product.definition.id + (pay ? ":paid" : ":declined"));
            if (pay)
            {
                product.transactionID = "local-" + (++transactions);
                product.receipt = "{\"Store\":\"Local\",\"TransactionID\":\"" + product.transactionID + "\"}";
                // The listener's Complete or Pending answer is dropped; in Unity IAP, Pending
                // keeps the transaction open until ConfirmPendingPurchase.
                Later(() => listener.ProcessPurchase(new PurchaseEventArgs(product)));
            }
            else
            {
                Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }
        }

        /// <summary>
        /// Empty here; in Unity IAP it finishes a transaction that ProcessPurchase left Pending.
        /// </summary>
        public void ConfirmPendingPurchase(Product product)
        {
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Reports success a frame later without replaying any purchase; in Unity IAP, restored
            // purchases come back through ProcessPurchase.
            Later(() => callback?.Invoke(true));
        }

        internal static decimal PriceOf(string id)
        {
            decimal price;
            return Prices.TryGetValue(id, out price) ? price : DefaultPrice;
        }

        internal static void Later(Action action)
        {
            Runner.Get().StartCoroutine(NextFrame(action));
        }

        private static IEnumerator NextFrame(Action action)
        {
            yield return null;
            action();
        }

        private class Runner : MonoBehaviour
        {
            private static Runner instance;

            public static Runner Get()
            {
                if (instance == null)
                {
                    var go = new GameObject("LocalStore");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Runner>();
                }
                return instance;
            }
        }
    }
}
