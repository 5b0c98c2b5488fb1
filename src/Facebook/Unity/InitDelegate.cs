namespace Facebook.Unity
{
    /// <summary>
    /// Delegate for handling SDK initizlization.
    /// </summary>
    public delegate void InitDelegate();
}
