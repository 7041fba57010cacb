/*
 * One product row in the IAP test: its button starts a purchase of the assigned product, and
 * Refresh switches the button label by whether the product is available to purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestIAPProductUI : NexusMonoBehaviour {

    public Text titleText;
    public Text purchaseButtonText;

    public NexusIAPProduct product;

    public void Refresh()
    {
        // product must be assigned before Refresh; the IAP scene assigns it when it creates the
        // row.
        purchaseButtonText.text = product.availableToPurchase ? "구매하기" : "소비하기";
    }

    public void OnClickPurchase()
    {
        NexusSingleton<NexusIAPManager>.Instance.Purchase(product);
    }
}
