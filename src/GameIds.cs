/// <summary>
/// Holds the string ids sent to the social platform: leaderboard ids as static fields and
/// achievement ids as constants in the nested Achievements class. The strings are passed on
/// unchanged by Social.ReportProgress or PlayGamesPlatform.IncrementAchievement, so each must match
/// an id the service knows for this game.
/// </summary>
public class GameIds {

    /// <summary>
    /// These leaderboard ids are static but not readonly, so code can reassign them at run time,
    /// unlike the const achievement ids.
    /// </summary>
    public static string LeaderboardIdEasy = "LEADERBOARD_ID_EASY";
    public static string LeaderboardId = "LEADERBOARD_ID";
    public static string LeaderboardIdHard = "LEADERBOARD_ID_HARD";
    public static string LeaderboardIdMelody = "LEADERBOARD_ID_MELODY";
    public static string LeaderboardIdSlidoPro = "LEADERBOARD_ID_SLIDO_PRO";

    /// <summary>
    /// Catcher passes Catch10Energy and Catch10Shield one step per pickup to
    /// GooglePlayGamesManager.IncrementAchievement; the names state goals, but no thresholds are
    /// counted in this class.
    /// </summary>
    public class Achievements
    {
        public const string Collect500Points = "ACHIEVEMENT_ID_COLLECT_500_POINTS";
        public const string Collect2000Points = "ACHIEVEMENT_ID_COLLECT_2000_POINTS";
        public const string Collect5000Points = "ACHIEVEMENT_ID_COLLECT_5000_POINTS";
        public const string Collect9001Points = "ACHIEVEMENT_ID_COLLECT_9001_POINTS";
        public const string Collect20000Points = "ACHIEVEMENT_ID_COLLECT_20000_POINTS";
        public const string Catch50BlocksWithoutMistake = "ACHIEVEMENT_ID_CATCH_50_BLOCKS_WITHOUT_MISTAKE";
        public const string Catch100BlocksWithoutMistake = "ACHIEVEMENT_ID_CATCH_100_BLOCKS_WITHOUT_MISTAKE";
        public const string Catch200BlocksWithoutMistake = "ACHIEVEMENT_ID_CATCH_200_BLOCKS_WITHOUT_MISTAKE";
        public const string PlayFor1hr37m7s = "ACHIEVEMENT_ID_PLAY_FOR_1HR_37M_7S";
        public const string Play10games = "ACHIEVEMENT_ID_PLAY_10_GAMES";
        public const string Play100games = "ACHIEVEMENT_ID_PLAY_100_GAMES";
        public const string Play500games = "ACHIEVEMENT_ID_PLAY_500_GAMES";
        public const string Play1000games = "ACHIEVEMENT_ID_PLAY_1000_GAMES";
        public const string Collect3000PointsRed = "ACHIEVEMENT_ID_COLLECT_3000_POINTS_RED";
        public const string Collect3000PointsGreen = "ACHIEVEMENT_ID_COLLECT_3000_POINTS_GREEN";
        public const string Collect3000PointsBlue = "ACHIEVEMENT_ID_COLLECT_3000_POINTS_BLUE";
        public const string Collect1500PointsNoMistake = "ACHIEVEMENT_ID_COLLECT_1500_POINTS_NO_MISTAKE";
        public const string Collect3000PointsNoMistake = "ACHIEVEMENT_ID_COLLECT_3000_POINTS_NO_MISTAKE";
        public const string Catch10Energy = "ACHIEVEMENT_ID_CATCH_10_ENERGY";
        public const string Catch10Shield = "ACHIEVEMENT_ID_CATCH_10_SHIELD";
    }
}
