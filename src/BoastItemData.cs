/// <summary>
/// A plain value type that bundles an item's id, lock flag, stack count and price.
/// </summary>
public struct BoastItemData {
    public bool isLocked;
    public long stack;
    public string id;
    public int price;
}
