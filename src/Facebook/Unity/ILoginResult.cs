namespace Facebook.Unity
{
    /// <summary>
    /// Result of a login call.
    /// </summary>
    public interface ILoginResult : IResult
    {
        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        AccessToken AccessToken
        {
            // Check Error and Cancelled before using this token.
            get;
        }
    }
}
