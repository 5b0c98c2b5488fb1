using System.Security.Cryptography.X509Certificates;

using GooglePlayGames.BasicApi;

using UnityEngine;

using Logger = GooglePlayGames.OurUtils.Logger;

using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    /// <summary>
    /// This is the interface for creating platform configuration objects and the token client.
    /// </summary>
    /// <remarks>
    /// This is used so both the native and java implementations can be tested, or as a facade
    /// for platforms other than android (e.g. Iphone)
    /// </remarks>
    internal interface IClientImpl
    {
        /// <summary>
        /// Lets native and Java clients be swapped or tested behind one factory.
        /// </summary>
        PlatformConfiguration CreatePlatformConfiguration();

        /// <summary>
        /// reset is handed to the implementation, and its meaning is decided there.
        /// </summary>
        TokenClient CreateTokenClient(bool reset);
    }
}
