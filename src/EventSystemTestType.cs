/// <summary>
/// A two-member enum whose values are Foo (0) and Bar (1).
/// </summary>
public enum EventSystemTestType
{
    Foo,
    Bar
}
