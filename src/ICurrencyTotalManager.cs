/*
 * Declares currency operations (assign, add, subtract) and currency kinds, with None as zero.
 */
#region ENUM

public enum CurrencyOperator
{
    Assign,
    Add,
    Subtract,
}

public enum CurrencyType
{
    None = 0,
    Diamond,
    Coin,
    Key,
    PopCoin,
    PopHeart
}

#endregion
