/// <summary>
/// DoShowRunDistance is its only value, 0.
/// </summary>
public enum uiEvent
{
	DoShowRunDistance
}
