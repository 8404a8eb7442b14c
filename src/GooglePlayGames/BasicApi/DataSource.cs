namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Data source for fetching of achievements, events,
    /// and leaderboard scores.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from cache, online fetch if cache is stale.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Fetch from online source.
        /// </summary>
        ReadNetworkOnly
    };

}
