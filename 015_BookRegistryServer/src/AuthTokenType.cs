namespace BookRegistry.Server
{
    /// <summary>
    /// Represents access token type.
    /// </summary>
    internal enum AuthTokenType
    {
        /// <summary>
        /// Short-lived token used to authorise requests.
        /// </summary>
        Access,
        Refresh
    }
}
