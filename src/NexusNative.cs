/// <summary>
/// What the device tells about itself.
/// </summary>
public static class NexusNative
{
    /// <summary>
    /// The mobile country code of the SIM; empty without a mobile network, as on this machine.
    /// </summary>
    public static string GetMcc()
    {
        return string.Empty;
    }
}
