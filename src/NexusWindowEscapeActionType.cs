/// <summary>
/// Window escape handling modes, plus window group layers from Top to Background.
/// </summary>
public enum NexusWindowEscapeActionType
{
    BlockingWithCustomAction,
    Blocking,
    Ignored,
}

public enum NexusWindowGroupType
{
    Top,
    Foreground,
    Base,
    Background,
}
