namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// Source to use when asking for data: local cache or network.
  /// </summary>
  public enum DataSource
  {
    /// <summary>
    /// Read from cache if possible, going to the network only if the cache doesn't have the
    /// data.
    /// </summary>
    ReadCacheOrNetwork,

    /// <summary>
    /// Read only from the network.
    /// </summary>
    ReadNetworkOnly,
  }
}
