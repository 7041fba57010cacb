/// <summary>
/// Hooks a pooled object gets on allocation and on free, plus self-release.
/// </summary>
public interface PxIPoolableObject
{
    void OnAlloc();
    void OnFree();

    void Release();
}
