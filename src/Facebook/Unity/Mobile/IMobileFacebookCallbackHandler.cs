namespace Facebook.Unity.Mobile
{
    using UnityEngine;

    /// <summary>
    ///  Mobile specifc callbacks.
    /// </summary>
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        /// <summary>
        /// Called when the app invites complete, will call into the app with 
        /// the message (which may include call results).
        /// </summary>
        /// <param name="message">The result of the app invite call.</param>
        void OnAppInviteComplete(string message);

        /// <summary>
        /// Called when the fetch deferred app link complete operation has completed.
        /// </summary>
        /// <param name="message">The result of the fetch deferred app link operation.</param>
        void OnFetchDeferredAppLinkComplete(string message);

        /// <summary>
        /// Called when the refresh current access token operation has completed.
        /// </summary>
        /// <param name="message">The result of the refresh current access token call.</param>
        void OnRefreshCurrentAccessTokenComplete(string message);
    }
}
