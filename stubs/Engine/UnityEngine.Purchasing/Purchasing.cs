// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows every product the game
// registers, at one price, and answers on the next frame. A purchase is declined (unpaid)
// unless a test marks that product paid through MarkPaidForTest, which only the test assembly
// can reach.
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
        Subscription,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending,
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        Unknown,
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable,
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public interface IPurchasingModule
    {
    }

    public sealed class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    /// <summary>Store-specific ids of a product; the stand-in's one store goes by the product id.</summary>
    public class IDs : IEnumerable
    {
        /// <summary>
        /// Store ids are discarded here and enumeration yields nothing; Unity's IDs keeps each
        /// store-specific id for AddProduct to use.
        /// </summary>
        public void Add(string id, params string[] stores)
        {
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            yield break;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> products = new List<Product>();

        public Product[] all
        {
            get { return products.ToArray(); }
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        /// <summary>
        /// The module is ignored here, while Unity configures the builder from it.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            definitions.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public interface IExtensionProvider
    {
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
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Every product gets this one fixed price string here, unlike Unity, which reads each
        /// product's localized price from the store.
        /// </summary>
        const string Price = "$0.99";
        static readonly HashSet<string> paid = new HashSet<string>();

        /// <summary>Not a Unity API: a test's own call makes the store take payment for this product once.</summary>
        internal static void MarkPaidForTest(string productId)
        {
            paid.Add(productId);
        }

        sealed class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product)
            {
                EngineLoop.Record("store: purchase of " + product.definition.id + (paid.Contains(product.definition.id) ? " paid" : " declined"));
                EngineLoop.Later(() =>
                {
                    if (!paid.Remove(product.definition.id))
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    // Until the game confirms it, the purchase stays pending and the product cannot be bought.
                    product.availableToPurchase = false;
                    var result = listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                    if (result == PurchaseProcessingResult.Complete)
                        ConfirmPendingPurchase(product);
                });
            }

            /// <summary>
            /// Private here, and IStoreController has no such member, so a purchase that
            /// ProcessPurchase leaves Pending is never confirmed; Unity's IStoreController exposes
            /// ConfirmPendingPurchase for the game to call later.
            /// </summary>
            void ConfirmPendingPurchase(Product product)
            {
                // A consumable can be bought again; a non-consumable is owned from now on.
                product.availableToPurchase = product.definition.type == ProductType.Consumable;
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener };
            foreach (var definition in builder.definitions)
                store.products.products.Add(new Product { definition = definition, metadata = new ProductMetadata { localizedPriceString = Price }, availableToPurchase = true });
            EngineLoop.Later(() =>
            {
                if (store.products.products.Count == 0)
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else
                    listener.OnInitialized(store, store);
            });
        }
    }
}
