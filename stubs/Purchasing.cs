// Stand-in for the billing store (Unity IAP: UnityEngine.Purchasing): no store is reached. It hands
// the listener an initialized controller and answers every purchase unpaid; only a test's own call
// (ApproveNextPurchase) makes one purchase go through. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PaymentDeclined }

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
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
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
            var store = new StandInStore(listener, builder.products);
            // OnInitialized runs at once, inside Initialize, unlike Unity IAP, which calls back
            // later, once the store answers.
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>The store: payment is never made here.</summary>
    public class StandInStore : IStoreController, IExtensionProvider
    {
        /// <summary>Set by a test alone: the next purchase goes through as if paid.</summary>
        internal static bool ApproveNextPurchase;
        readonly IStoreListener listener;
        public ProductCollection products { get; }

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(Product product)
        {
            if (ApproveNextPurchase)
            {
                ApproveNextPurchase = false;
                // The listener's result is ignored here, unlike Unity IAP, where Pending leaves
                // the purchase unfinished.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        /// <summary>
        /// Every extension comes back null here, unlike Unity IAP, which returns an extension
        /// object.
        /// </summary>
        public T GetExtension<T>() where T : IStoreExtension => default;
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }
}
