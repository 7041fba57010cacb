/// <summary>
/// String helpers. ToCommaValue parses an int and formats it with culture group separators, giving
/// "0" when parsing fails; the others wrap string.IsNullOrEmpty.
/// </summary>
public static class NexusStringExtensions
{
    public static string ToCommaValue(this string str)
    {
        int value;
        int.TryParse(str, out value);
        return string.Format("{0:n0}", value);
    }

    public static bool isNullOrEmpty(this string str)
    {
        return string.IsNullOrEmpty(str);
    }

    public static bool isNOTNullOrEmpty(this string str)
    {
        return !string.IsNullOrEmpty(str);
    }
}
