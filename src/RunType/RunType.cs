/*
 * Holds Run game codes for attendance, missions, glass bottles, ranking leagues, tutorials and
 * bonus time; most start with none at zero, and every enum ends with a max.
 */
namespace RunType
{
    public enum ATTENDANDCE_TYPE
    {
        none = 0,
        daliy = 1,
        /// <summary>
        /// Value 2 is skipped, so max becomes 4, not 3.
        /// </summary>
        daliy_cycle = 3,
        max
    }

    public enum MISSION_CATEGORY
    {
        day,
        week,
        max,
    }

    public enum MISSION_STATE
    {
        /// <summary>
        /// There is no none member, so the default value of this type is doing.
        /// </summary>
        doing = 0,
        complete,
        complete_reward,
        max
    };

    public enum MISSION_TYPE
    {
        clear = 0,
        play_game,
        in_game,
        ad_view,
        open_glass_bottle,
        max
    };

    public enum GLASS_BOTTLE_STATE
    {
        none = 0,
        doing, //! 進行
        complete, //! 完了
        max
    };

    public enum RANKING_LEAGUE
    {
        none = 0,
        green = 1,
        wood = 2,
        bronze = 3,
        silver = 4,
        gold = 5,
        diamond = 6,
        max,
    };

    public enum TUTORIAL_COMPLETE_STATE
    {
        none = 0,
        progress = 1, // 進行中
        skip = 2, // スキップ完了
        finish = 3, // チュートリアル完了
        max,
    };

    public enum BONUS_TIME
    {
        none = 0,
        /// <summary>
        /// b through e take the values 1 through 9 in order, so max is 10.
        /// </summary>
        b,
        o,
        n,
        u,
        s,
        t,
        i,
        m,
        e,
        max
    };
}
