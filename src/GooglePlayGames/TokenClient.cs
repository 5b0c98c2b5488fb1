using System;
using GooglePlayGames.OurUtils;
using UnityEngine;

namespace GooglePlayGames
{
    /// <summary>
    /// Callback that is used to report progress on retriving access tokens.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);

    /// <summary>
    /// Client for getting access tokens from google play services.  Due to the async nature of
    /// the access tokens API, all methods take a callback.
    /// </summary>
    /// <remarks> This is being used as an abstraction over an android or ObjC implementation of the API.</remarks>
    internal interface TokenClient
    {
        /// <summary>
        /// Synchronously get the email from the indicated account.
        /// </summary>
        string GetEmail();

        /// <summary>
        /// Synchonously get the access token for the indicated account.
        /// </summary>
        string GetAccessToken();

        /// <summary>
        /// Asynchronously get the id token for the credentials (account + scopes).  When complete, the
        /// callback will be invoked with the status and the results.
        /// </summary>
        /// <param name="serverClientId">The server client id.</param>
        /// <param name="idTokenCallback">ID Token callback.</param>
        void GetIdToken(
            string serverClientId,
            System.Action<string> idTokenCallback);

        /// <summary>
        /// Set the rationale displayed if the player must grant consent.
        /// </summary>
        /// <param name="rationale">Rationale to display</param>
        void SetRationale(string rationale);
    }
}
