namespace Facebook.Unity
{
    /// <summary>
    /// Result of an access token refresh call.
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        AccessToken AccessToken
        {
            // Read this only after checking Error and Cancelled on the base IResult.
            get;
        }
    }
}
