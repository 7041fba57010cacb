using SBRunGame;

/// <summary>
/// The runner game's system: holds the runner's game state in play.
/// </summary>
public class SBRunSystem : SBRunSystemBase<SBRunSystem>
{
    RunInfo.Game game = new RunInfo.Game();

    public SBRunCharacters characters
    {
        get { return new SBRunCharacters(game); }
    }

    public void ConvertGameData(RunInfo.Game game)
    {
        this.game = game;
    }

    public RunInfo.Game ConvertGameData()
    {
        return game;
    }
}
