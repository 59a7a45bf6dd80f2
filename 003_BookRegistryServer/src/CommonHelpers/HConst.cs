namespace CommonHelpers
{
    /// <summary>
    /// Imported with "using static" by the server's stored-procedure classes (015 DB/*_SP.cs,
    /// DB/SPOutputBase.cs); none of them uses a member of it, so it has none.
    /// </summary>
    public static class HConst
    {
    }
}
