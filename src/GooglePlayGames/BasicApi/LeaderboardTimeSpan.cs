/*
 * Lists the time spans a leaderboard can cover, numbered one to three.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardTimeSpan
    {

        Daily = 0x1,
        Weekly = 0x2,
        AllTime = 0x3
    }
}
