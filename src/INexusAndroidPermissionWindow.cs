/// <summary>
/// A window contract whose Init takes dangerous permissions and a close callback.
/// </summary>
public interface INexusAndroidPermissionWindow {
    NexusWindow Window { get; }

    void Init(
        NexusAndroidPermission.DangerousPermission[] dangerousPermissions,
        System.Action closeCallback
    );
}
