using System.Collections.Generic;

/// <summary>
/// The puzzle player's game state in play: it takes a whole PopInfo.Game and gives one back, with
/// the items kept as a list.
/// </summary>
public class PxUser : NexusSingleton<PxUser>
{
    /// <summary>
    /// A friend shown on a stage of the map.
    /// </summary>
    public class FriendData
    {
        public string _stage_id;
        public bool _isEquip;
        public bool _itsMe;
        public string _facebook_id;
        public string _profile_icon;
        public string _nickname;
    }

    PopInfo.Game game = new PopInfo.Game();

    public List<PopInfo.Item> items = new List<PopInfo.Item>();

    public void ConvertGameData(PopInfo.Game game)
    {
        this.game = game;
        items = game.item_list != null ? new List<PopInfo.Item>(game.item_list) : new List<PopInfo.Item>();
    }

    /// <summary>
    /// The highest stage cleared (a stage with a star), 0 when none is.
    /// </summary>
    public int GetLastClearStage()
    {
        int last = 0;
        for (int i = 0; game.stage_list != null && i < game.stage_list.Length; ++i)
        {
            if (game.stage_list[i].star > 0) last = i + 1;
        }
        return last;
    }

    public PopInfo.Game ConvertGameData()
    {
        game.item_list = items.ToArray();
        return game;
    }
}
