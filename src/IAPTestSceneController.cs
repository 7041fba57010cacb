/*
 * Test scene for in-app purchases. It registers as the IAP manager's listener, adds one product
 * per table row and, once the store is ready, builds one product row per product. Awake sets the
 * listener, the initialize button adds the products and calls ReadyPurchasing, and the manager
 * then reports back through OnIAPReadySuccess, OnIAPProcessPurchase or the failure callbacks.
 * Every processed purchase refreshes all rows, so each button label follows its product's
 * availability.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TableRowId = System.String;

public class IAPTestSceneController : NexusMonoBehaviour, INexusIAPListener {

    [SerializeField]
    TestIAPItemDataTable iapTable;

    [SerializeField]
    LayoutGroup iapProductLayoutGroup;

    [SerializeField]
    GameObject iapProductUIPrefab;

    List<TestIAPProductUI> productUIList = new List<TestIAPProductUI>();

    public override void Awake()
    {
        base.Awake();
        NexusConsole console = NexusSingleton<NexusConsole>.Instance;
        // Set in Awake so the listener is in place before any initialize click can lead to
        // callbacks.
        NexusSingleton<NexusIAPManager>.Instance.Listener = this;
    }

    #region Callback
    public void OnClickInitializeIAP()
    {
        // Once the manager is ready, further clicks return early.
        if (NexusSingleton<NexusIAPManager>.Instance.IsReady)
        {
            return;
        }

        foreach (var iapItemData in iapTable.array)
        {
            // The row's consumable flag picks Consumable or NonConsumable, and index identifies
            // the product alongside its separate Google and Apple store IDs.
            NexusSingleton<NexusIAPManager>.Instance.AddProduct(
                iapItemData.index,
                iapItemData.consumable ? NexusIAPProductType.Consumable : NexusIAPProductType.NonConsumable,
                iapItemData.product_id_google,
                iapItemData.product_id_apple);
        }

        NexusSingleton<NexusIAPManager>.Instance.ReadyPurchasing();
    }

    public void OnClickLoginToServer()
    {
        NexusHomeServer.Instance.RequestLoginForGuest(SystemInfo.deviceUniqueIdentifier, (result) =>
            {
                if(result == NexusWebResult.Ok)
                {

                }
            });
    }

    public void OnIAPReadySuccess()
    {
        foreach(var product in NexusSingleton<NexusIAPManager>.Instance.Products)
        {
            var iapProductUI = Instantiate(iapProductUIPrefab).GetComponent<TestIAPProductUI>();
            // worldPositionStays false lets the layout group place each new row.
            iapProductUI.transform.SetParent(iapProductLayoutGroup.transform, false);
            iapProductUI.product = product;
            productUIList.Add(iapProductUI);
        }

        // Refresh runs only after all rows exist, so every label matches its product's current
        // availability.
        RefreshAllProductUIs();
    }

    public void OnIAPReadyFailed()
    {

    }

    public NexusIAPPurchaseProcessingResult OnIAPProcessPurchase(NexusIAPProduct product)
    {
        RefreshAllProductUIs();
        // Labels are refreshed first so availability changes show at once; returning Complete
        // reports the purchase as fully processed to the manager.
        return NexusIAPPurchaseProcessingResult.Complete;
    }

    public void OnIAPPurchaseFailed(NexusIAPProduct product, NexusIAPPurchaseFailureReason reason)
    {

    }
    #endregion

    void RefreshAllProductUIs()
    {
        foreach(var productUI in productUIList)
        {
            productUI.Refresh();
        }
    }
}
