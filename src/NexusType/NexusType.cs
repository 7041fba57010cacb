/*
 * Groups the state and action codes for tutorials, obstacle clearing, buildings, characters and
 * quests; each enum is numbered contiguously from zero and ends in a max one past its last real
 * member.
 */
namespace NexusType
{
    public enum TUTORIAL_STATE
    {
        progress = 0,
        skip,
        all_complete,
        max
    };

    public enum OBSTACLE_CLEAN_TYPE
    {
        none = 0,
        start = 1,
        finish = 2,
        immediate = 3,
        max
    };

    public enum BUILDING_STATE
    {
        none = 0,
        idle, //! 待機
        construnction, //! 建設中
        construnction_done, //! 建設完了
        production, //! 生産中
        production_done, //! 生産完了
        max,
    };

    /// <summary>
    /// These values do not line up with BUILDING_STATE: production is 2 here but 4 there, so
    /// convert between the two by name, not by casting the integer.
    /// </summary>
    public enum BUILDING_ACTION_TYPE
    {
        none = 0,
        construnction_done,
        production,
        production_done,
        max,
    }

    public enum CHARACTER_ACTION_TYPE
    {
        none = 0,
        production, //! 生産中
        production_done, //! 生産完了
        max,
    }

    public enum QUEST_STATE
    {
        none = 0,
        progress = 1, //! 進行中
        done = 2, //! 報酬受取可能
        max,
    }

    public enum TUTORIAL_COMPLETE_STATE
    {
        none = 0,
        progress = 1, // 進行中
        skip = 2, // スキップ完了
        finish = 3, // チュートリアル完了
        max,
    };
}
