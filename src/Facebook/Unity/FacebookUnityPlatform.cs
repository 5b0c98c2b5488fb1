namespace Facebook.Unity
{
    /// <summary>
    /// Available platforms at runtime.
    /// </summary>
    public enum FacebookUnityPlatform
    {
        /// <summary>
        /// The platform is Unknown.
        /// </summary>
        Unknown,
        /// <summary>
        /// Android platform.
        /// </summary>
        Android,
        /// <summary>
        /// iOS platform.
        /// </summary>
        IOS,
        /// <summary>
        /// WebGL platform.
        /// </summary>
        WebGL,
        /// <summary>
        /// WebPlayer platform.
        /// </summary>
        WebPlayer,
    }
}
