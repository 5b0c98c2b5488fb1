namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the result of a call to Mobile.appRequest.
    /// </summary>
    /// <remarks>
    /// Other values are accessible through the ResultDictionary.
    /// </remarks>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the request ID.
        /// </summary>
        string RequestID
        {
            // Other request fields are read through ResultDictionary.
            get;
        }

        /// <summary>
        /// Gets the recipients of the request.
        /// </summary>
        IEnumerable<string> To
        {
            // Typed only as IEnumerable, so counting or indexing requires enumerating it.
            get;
        }
    }
}
