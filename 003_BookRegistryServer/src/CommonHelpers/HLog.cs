namespace CommonHelpers
{
    /// <summary>
    /// Logs faults that the caller tolerates (015 GeneralApiResponse.Items.cs: "only logs a null Items list;
    /// it does not throw"), as errors of the trace output.
    /// </summary>
    public static class HLog
    {
        /// <summary>Logs that the named argument or member is null.</summary>
        public static void ArgNull(string argumentName) =>
            HTrace.PrintError(HLocal.TEXT("Argument is null: \"{0}\".", "Аргумент равен null: \"{0}\"."), argumentName);
    }
}
