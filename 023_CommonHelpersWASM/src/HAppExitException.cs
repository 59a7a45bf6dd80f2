/*
 * Exception type derived from HEscapeException that exposes a nullable ExitCode and an
 * AssociatedData object. Sixteen constructors accept combinations of a message, an inner
 * exception, an exit code and associated data.
 */
namespace CommonHelpers.WASM
{
    using System;
    using HArrays;

    public class HAppExitException : HEscapeException
    {
#region Explicitly defined
        public HAppExitException() { }
        public HAppExitException(string message) { }
        public HAppExitException(string message, Exception innerException) { }
        public HAppExitException(string message, int exitCode) { }
        public HAppExitException(string message, Exception innerException, int exitCode) { }
        public HAppExitException(int exitCode) { }
        public HAppExitException(Exception innerException) { }
        public HAppExitException(Exception innerException, int exitCode) { }

        public HAppExitException(object associatedData) { }
        public HAppExitException(string message, object associatedData) { }
        public HAppExitException(string message, Exception innerException, object associatedData) { }
        public HAppExitException(string message, int exitCode, object associatedData) { }
        /// <summary>
        /// This is the only constructor that takes the exit code as int?. A caller can pass null
        /// here explicitly while still supplying the message, the inner exception and the data.
        /// </summary>
        public HAppExitException(string message, Exception innerException, int? exitCode, object associatedData) { }
        public HAppExitException(int exitCode, object associatedData) { }
        public HAppExitException(Exception innerException, object associatedData) { }
        public HAppExitException(Exception innerException, int exitCode, object associatedData) { }
#endregion

        /// <summary>
        /// Nullable, so code that reads it must handle a null value before treating it as a process
        /// exit code.
        /// </summary>
        public int? ExitCode { get => throw null; }
        public object AssociatedData { get => throw null; }
    }
}
