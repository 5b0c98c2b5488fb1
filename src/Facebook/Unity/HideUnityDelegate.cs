namespace Facebook.Unity
{
    /// <summary>
    /// Delegate for pausing and unpausing the game.
    /// </summary>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
