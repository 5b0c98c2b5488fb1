namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collections.
    /// </summary>
    public enum LeaderboardCollection {
        /// <summary>
        /// The public collection.
        /// </summary>
        Public = 0x1,

        /// <summary>
        /// The social collection.
        /// </summary>
        Social = 0x2
    }
}
