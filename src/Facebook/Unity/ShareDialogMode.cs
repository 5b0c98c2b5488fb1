namespace Facebook.Unity
{
    /// <summary>
    /// The modes available for the Share Dialog.
    /// </summary>
    public enum ShareDialogMode
    {
        /// <summary>
        /// The mode is un-specified and good judgment will be used to pick the mode.
        /// </summary>
        AUTOMATIC,

        /// <summary>
        /// The dialog will use the native dialog.
        /// </summary>
        NATIVE,

        /// <summary>
        /// The dialog will use the web dialog.
        /// </summary>
        WEB,

        /// <summary>
        /// The dialog will use feed dialog.
        /// </summary>
        FEED,
    }
}
