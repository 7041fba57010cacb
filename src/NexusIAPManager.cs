/*
 * Wraps Unity IAP for in-app purchases, sharing one configuration builder that AddProduct fills
 * before ReadyPurchasing hands it to UnityPurchasing.Initialize. The store answers through this
 * object's callbacks: OnInitialized keeps the controller and wraps each store product, while
 * purchase results and failures go to Listener by product id. Purchase needs OnInitialized to have
 * run first, since it uses the kept controller.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

/// <summary>
/// A product of the store, as the game shows and buys it.
/// </summary>
public class NexusIAPProduct
{
    internal Product product;

    public string id
    {
        get { return product.definition.id; }
    }

    public bool availableToPurchase
    {
        get { return product.availableToPurchase; }
    }

    public string localizedPriceString
    {
        get { return product.metadata.localizedPriceString; }
    }
}

/// <summary>
/// In-app purchases over Unity IAP: products are added, then the store is readied, and the
/// listener hears of readiness and of each purchase.
/// </summary>
public class NexusIAPManager : NexusSingleton<NexusIAPManager>, IStoreListener
{
    ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

    IStoreController storeController;

    List<NexusIAPProduct> products = new List<NexusIAPProduct>();

    public INexusIAPListener Listener { get; set; }

    public bool IsReady
    {
        get { return storeController != null; }
    }

    public IEnumerable<NexusIAPProduct> Products
    {
        get { return products; }
    }

    public void AddProduct(string productId, NexusIAPProductType productType, string googleProductId, string appleProductId)
    {
        // Any type other than Consumable or NonConsumable maps to Subscription.
        var type = productType == NexusIAPProductType.Consumable ? ProductType.Consumable
            : productType == NexusIAPProductType.NonConsumable ? ProductType.NonConsumable : ProductType.Subscription;
        // One game id carries separate Google Play and App Store ids.
        builder.AddProduct(productId, type, new IDs { { googleProductId, GooglePlay.Name }, { appleProductId, AppleAppStore.Name } });
    }

    public void ReadyPurchasing()
    {
        UnityPurchasing.Initialize(this, builder);
    }

    public void Purchase(NexusIAPProduct product)
    {
        storeController.InitiatePurchase(product.product);
    }

    /// <summary>
    /// Null for a product the store does not have.
    /// </summary>
    public NexusIAPProduct GetProductById(string productId)
    {
        return products.FirstOrDefault(product => product.id == productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        // Products stays empty until the store is ready, so GetProductById returns null before
        // then.
        products = controller.products.all.Select(product => new NexusIAPProduct { product = product }).ToList();
        if (Listener != null) Listener.OnIAPReadySuccess();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        if (Listener != null) Listener.OnIAPReadyFailed();
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // With no listener the purchase stays Pending, so the store keeps it unfinished.
        var result = Listener != null ? Listener.OnIAPProcessPurchase(GetProductById(e.purchasedProduct.definition.id)) : NexusIAPPurchaseProcessingResult.Pending;
        // Only a Complete listener result becomes Complete; every other value is reported as
        // Pending.
        return result == NexusIAPPurchaseProcessingResult.Complete ? PurchaseProcessingResult.Complete : PurchaseProcessingResult.Pending;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // The reason is cast by number, so the values of NexusIAPPurchaseFailureReason must line
        // up with PurchaseFailureReason.
        if (Listener != null) Listener.OnIAPPurchaseFailed(GetProductById(product.definition.id), (NexusIAPPurchaseFailureReason)reason);
    }
}
