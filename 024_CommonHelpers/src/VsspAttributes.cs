namespace CommonHelpers
{
    /// <summary>
    /// Imported with "using static" by 006 HSPResultN_3.cs and HSPResultRVN_3.cs; those files use no
    /// member of it (their attributes are the library's own HDbOrmType, HOptional, ...), so it has none.
    /// </summary>
    public static class VsspAttributes
    {
    }
}
