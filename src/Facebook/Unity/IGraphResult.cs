namespace Facebook.Unity
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Result of a Graph API call.
    /// </summary>
    public interface IGraphResult : IResult
    {
        /// <summary>
        /// Gets the result as a list. This is only set if the result was a
        /// list.
        /// </summary>
        IList<object> ResultList
        {
            // Which of ResultList and Texture is set depends on the kind of request.
            get;
        }

        /// <summary>
        /// Gets the result as a Texture2D. This is only set if the GraphRequest
        /// was dedicated to fetching an image.
        /// </summary>
        Texture2D Texture
        {
            // Expect this to be unset unless the request fetched an image.
            get;
        }
    }
}
