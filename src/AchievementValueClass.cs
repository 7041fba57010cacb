/// <summary>
/// Groups compile-time string constants that name achievement identifiers and one leaderboard
/// identifier.
/// </summary>
public static class AchievementValueClass
{
    public const string achievement_2000000_score = "ACHIEVEMENT_ID_2000000_SCORE";
    public const string achievement_5000000_score = "ACHIEVEMENT_ID_5000000_SCORE";
    public const string achievement_run_once = "ACHIEVEMENT_ID_RUN_ONCE";
    public const string achievement_500_magnets = "ACHIEVEMENT_ID_500_MAGNETS";
    public const string achievement_100_king_coins = "ACHIEVEMENT_ID_100_KING_COINS";
    /// <summary>
    /// This is the only constant whose name marks it as a leaderboard id.
    /// </summary>
    public const string apple_leaderboard_id = "LEADERBOARD_ID";
}
