// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises with the builder's products at
// $0.99 each; every purchase answers unpaid (OnPurchaseFailed) unless a test sets StandInStore.PaysPurchases.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }

    public enum InitializationFailureReason { }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { UserCancelled }

    public interface IPurchasingModule { }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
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
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules are ignored here, while Unity's builder takes its store setup from them.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(new ProductDefinition(id)));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }

        public ProductDefinition(string id)
        {
            this.id = storeSpecificId = id;
        }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; } = 0.99m;
        public string isoCurrencyCode { get; } = "USD";
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get; } = true;

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; }

        public ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, new ProductCollection(builder.products.ToArray()));
            // OnInitialized runs before Initialize returns here. Unity initialises asynchronously
            // and calls the listener back later, either with OnInitialized or with
            // OnInitializeFailed.
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The device's store. No Apple extension on Android, so GetExtension gives none.
    /// </summary>
    public class StandInStore : IStoreController, IExtensionProvider
    {
        /// <summary>
        /// When true, purchases are paid and reach ProcessPurchase; only tests set it.
        /// </summary>
        public static bool PaysPurchases;

        private readonly IStoreListener listener;

        public ProductCollection products { get; }

        public StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(Product product)
        {
            // The listener is called before InitiatePurchase returns here, while Unity answers
            // later, once the store has finished the purchase.
            if (PaysPurchases)
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            else
                listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return default;
        }
    }
}
