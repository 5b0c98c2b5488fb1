namespace Facebook.Unity
{
    /// <summary>
    /// Available Http methods currently supported by Facebook.Unity.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// The verbs on offer; they are numbered 0 to 2 in declaration order.
        /// </summary>
        GET,
        POST,
        DELETE,
    }
}
