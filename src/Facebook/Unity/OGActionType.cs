namespace Facebook.Unity
{
    /// <summary>
    /// Available ways to publish stories to facebook.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// Send to a specifc user.
        /// </summary>
        SEND,

        /// <summary>
        /// Ask for something.
        /// </summary>
        ASKFOR,

        /// <summary>
        /// Turn around and do something in a game.
        /// </summary>
        TURN,
    }
}
