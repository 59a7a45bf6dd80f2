namespace CommonHelpers
{
    /// <summary>
    /// Imported with "using static" by 003 StartupData.cs and XControllerBase.cs; neither uses a member
    /// of it, so it has none.
    /// </summary>
    public static class HVerify
    {
    }
}
