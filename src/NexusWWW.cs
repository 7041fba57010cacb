using UnityEngine;

/// <summary>
/// The device's network.
/// </summary>
public static class NexusWWW
{
    public static bool IsInternetReachable
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }
}
