/// <summary>
/// Three bottom UI variants; Default is the zero value, so unset fields take it.
/// </summary>
public enum CommonBottomUIType
{
    Default,
    CenterButtonOnly,
    CenterAndBackButton
}
