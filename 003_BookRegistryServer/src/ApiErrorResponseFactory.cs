namespace BookRegistry.Server
{
    /// <summary>
    /// Imported with "using static" by the argument and response classes (015 AuthorizeUser_Args.cs,
    /// RefreshTokens_Args.cs, RemoveBook_Args.cs, ...); none of them uses a member of it, so it has none.
    /// </summary>
    public static class ApiErrorResponseFactory
    {
    }
}
