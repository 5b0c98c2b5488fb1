namespace Facebook.Unity
{
    /// <summary>
    /// Result interface from group create.
    /// </summary>
    public interface IGroupCreateResult : IResult
    {
        /// <summary>
        /// Gets the id of the created group.
        /// </summary>
        string GroupId
        {
            // Read GroupId only once Error and Cancelled show success.
            get;
        }
    }
}
