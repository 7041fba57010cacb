/// <summary>
/// The interface is spelled NxIConetns, and every reference must use that spelling.
/// </summary>
public interface NxIConetns
{
    void OnEnterContents();
    void OnExitContents();
}
