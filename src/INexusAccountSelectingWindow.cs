/// <summary>
/// A window contract whose Init takes source and target account nicknames, diamond and coin values,
/// and a result callback.
/// </summary>
public interface INexusAccountSelectingWindow
{
    NexusWindow Window { get; }

    void Init(
        string sourceNickname,
        long sourceDiamond,
        long sourceCoin,
        string targetLastPlayingTime,
        string targetNickname,
        long targetDiamond,
        long targetCoin,
        System.Action<NexusAccountSelectingResult> resultCallback
    );
}
