/// <summary>
/// Three mail kinds; normal is the zero value that an unset field holds.
/// </summary>
public enum CommonMailType
{
    normal,
    heart,
    heart_ask
}
