/// <summary>
/// The puzzle game's info as last loaded or synced.
/// </summary>
public class SBPGameDataDefine : NexusSingleton<SBPGameDataDefine>
{
    public PopInfo.Game PopGameInfo { get; set; }
}
