/// <summary>
/// Where the home town's prefabs are under Resources.
/// </summary>
public static class NexusHomeConstants
{
    public const string NEXUS_PREFAB_PATH = "Home/Prefabs/";
    public const string NEXUS_PREFAB_SLOT_PATH = NEXUS_PREFAB_PATH + "Slot/";
}
