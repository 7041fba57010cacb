/// <summary>
/// Defines the callbacks a listener gets from in-app purchasing: store ready or failed, per-product
/// processing that must return Complete or Pending, and purchase failure with a reason code.
/// </summary>
public enum NexusIAPPurchaseProcessingResult
{
    Complete,
    Pending,
}

public enum NexusIAPPurchaseFailureReason
{
    PurchasingUnavailable,
    ExistingPurchasePending,
    ProductUnavailable,
    SignatureInvalid,
    UserCancelled,
    PaymentDeclined, // We had a problem authorizing your payment method
    Unknown,
}

public interface INexusIAPListener
{
    void OnIAPReadySuccess();
    void OnIAPReadyFailed();

    NexusIAPPurchaseProcessingResult OnIAPProcessPurchase(NexusIAPProduct product);
    void OnIAPPurchaseFailed(NexusIAPProduct product, NexusIAPPurchaseFailureReason reason);
}
