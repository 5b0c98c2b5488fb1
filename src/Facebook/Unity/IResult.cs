namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// The base interface for all results from a Facebook Call.
    /// </summary>
    /// <remarks>
    /// The basic flow for handling an IResult object is:
    /// <code>
    ///   (error, cancelled, response) => {
    ///     if (error != null) { /* handle error */ }
    ///     else if (cancelled)  { /* handle cancellation */ }
    ///     else { /* handle success */ }
    ///   }
    /// </code>
    /// </remarks>
    public interface IResult
    {
        /// <summary>
        /// Gets the error. Null or empty implies success.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        string Error
        {
            // Null and empty both mean success, so test the value with string.IsNullOrEmpty.
            get;
        }

        /// <summary>
        /// Gets the result as a dictionary. This is only set if the result was
        /// a dictionary.
        /// </summary>
        IDictionary<string, object> ResultDictionary
        {
            // Unset unless the response was a dictionary; RawResult is the other way to read it.
            get;
        }

        /// <summary>
        /// Gets the raw result.
        /// </summary>
        string RawResult
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the call was cancelled by the user.
        /// </summary>
        /// <value>
        /// <c>true</c> if cancelled; otherwise, <c>false</c>.
        /// </value>
        bool Cancelled
        {
            // Check this after Error and before any result, following the flow in the remarks.
            get;
        }
    }
}
