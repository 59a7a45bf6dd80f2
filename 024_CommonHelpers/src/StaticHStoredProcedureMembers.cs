namespace CommonHelpers
{
    /// <summary>
    /// Imported with "using static" by MyFlat's stored-procedure classes (013 DB/*.SP.cs); none of
    /// them uses a member of it yet, so it has none.
    /// </summary>
    public static class StaticHStoredProcedureMembers
    {
    }
}
