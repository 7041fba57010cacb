/// <summary>
/// Hooks called as a content screen is entered and exited.
/// </summary>
public interface NxIContents
{
    void OnEnterContents();
    void OnExitContents();
}
