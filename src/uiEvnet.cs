/// <summary>
/// The type is spelled uiEvnet; DoShowRunDistance is its only value, 0.
/// </summary>
public enum uiEvnet
{
	DoShowRunDistance
}
