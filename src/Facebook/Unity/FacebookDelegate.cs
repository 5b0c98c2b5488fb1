namespace Facebook.Unity
{
    /// <summary>
    /// Delegate for handling the result of a Facebook call. Be sure to check Error
    /// and Cancelled before looking at the result.
    /// </summary>
    /// <remarks>
    /// Typically you won't need to check the IInitResult, as the success or
    /// failure of initialization will be captured by the OnInitComplete delegate given
    /// to Init.
    /// </remarks>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
