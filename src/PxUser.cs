using System.Collections.Generic;

/// <summary>
/// The puzzle player's game state in play: it takes a whole PopInfo.Game and gives one back, with
/// the items kept as a list.
/// </summary>
public class PxUser : NexusSingleton<PxUser>
{
    PopInfo.Game game = new PopInfo.Game();

    public List<PopInfo.Item> items = new List<PopInfo.Item>();

    public void ConvertGameData(PopInfo.Game game)
    {
        this.game = game;
        items = game.item_list != null ? new List<PopInfo.Item>(game.item_list) : new List<PopInfo.Item>();
    }

    public PopInfo.Game ConvertGameData()
    {
        game.item_list = items.ToArray();
        return game;
    }
}
