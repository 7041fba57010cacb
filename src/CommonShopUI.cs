/// <summary>
/// Defines shop purchase result codes and item format flags that combine bitwise.
/// </summary>
public enum CommonShopPurchaseResult
{
    Ok,
    NotEnoughCurrency,
    AlreadyPurchased,
    Cancelled,
    UnknownError,
}

[System.FlagsAttribute]
public enum CommonShopItemFormat
{
    /// <summary>
    /// Zero means no flag is set; best_seller|hot yields 3.
    /// </summary>
    normal = 0,
    best_seller = 1 << 0,
    hot = 1 << 1,
    best_price = 1 << 2
}
