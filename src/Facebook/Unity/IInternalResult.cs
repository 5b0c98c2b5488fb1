namespace Facebook.Unity
{
    /// <summary>
    /// Result that carries the ID of its callback.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        /// <summary>
        /// Gets the callback ID.
        /// </summary>
        /// <value>
        /// The callback ID.
        /// </value>
        string CallbackId
        {
            // Pairs an internal result with the callback that is waiting for it.
            get;
        }
    }
}
