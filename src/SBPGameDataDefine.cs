/// <summary>
/// The puzzle game's info as last loaded or synced, and where its art is.
/// </summary>
public class SBPGameDataDefine : NexusSingleton<SBPGameDataDefine>
{
    public const string WorldMapThumbnailPath = "Pop/Textures/WorldMap/Thumbnail/";

    public const string CharacterPrefabRoot = "Pop/Prefabs/Charecter/";

    public PopInfo.Game PopGameInfo { get; set; }
}
