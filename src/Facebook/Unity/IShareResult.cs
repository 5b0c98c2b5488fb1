namespace Facebook.Unity
{
    /// <summary>
    /// Represents the result of a share operation.
    /// </summary>
    public interface IShareResult : IResult
    {
        /// <summary>
        /// Gets the id of the post.
        /// </summary>
        string PostId
        {
            get;
        }
    }
}
