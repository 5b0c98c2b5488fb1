namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the result of an app link get operation.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the url.
        /// </summary>
        string Url
        {
            // Check Error and Cancelled on IResult before reading any of these properties.
            get;
        }

        /// <summary>
        /// Gets the target URL.
        /// </summary>
        string TargetUrl
        {
            get;
        }

        /// <summary>
        /// Gets the application ref.
        /// </summary>
        string Ref
        {
            get;
        }

        /// <summary>
        /// Gets the extras.
        /// </summary>
        IDictionary<string, object> Extras
        {
            // The values are untyped objects, so callers cast them to the expected type.
            get;
        }
    }
}
