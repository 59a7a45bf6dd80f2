/*
 * A thin subclass of XHAppExitException that adds no state or behaviour of its own. Each
 * constructor passes its arguments unchanged to the base constructor with the same parameter list.
 * Any mix of message, inner exception, exit code and associated data that the base accepts can
 * therefore be used to raise this more specific failure type.
 */
namespace LorvoZo
{
    using System ;

    /// <summary>
    /// Because this derives from XHAppExitException, a handler for the base type also catches these
    /// failures.
    /// </summary>
    public class XHAppFailureException : XHAppExitException
    {
        //  ----    constructors    ----    //

        public XHAppFailureException() : base() { }
        public XHAppFailureException(string message) : base(message) { }
        public XHAppFailureException(string message, Exception innerException) : base(message, innerException) { }
        public XHAppFailureException(string message, int exitCode) : base(message, exitCode) { }
        public XHAppFailureException(string message, Exception innerException, int exitCode) : base( message, innerException, exitCode ) { }

        public XHAppFailureException(int exitCode) : base(exitCode) { }
        public XHAppFailureException(Exception innerException) : base(innerException) { }
        public XHAppFailureException(Exception innerException, int exitCode) : base(innerException, exitCode) { }

        public XHAppFailureException(object associatedData) : base(associatedData) { }
        public XHAppFailureException(string message, object associatedData) : base(message, associatedData) { }
        public XHAppFailureException(string message, Exception innerException, object associatedData) : base(message, innerException, associatedData) { }
        public XHAppFailureException(string message, int exitCode, object associatedData) : base(message, exitCode, associatedData) { }
        /// <summary>
        /// Only this overload takes the exit code as int?, so a caller can pass null here and have
        /// it forwarded to the base constructor as is.
        /// </summary>
        public XHAppFailureException(string message, Exception innerException, int? exitCode, object associatedData) : base(message, innerException, exitCode, associatedData) { }

        public XHAppFailureException(int exitCode, object associatedData) : base(exitCode, associatedData) { }
        public XHAppFailureException(Exception innerException, object associatedData) : base(innerException, associatedData) { }
        public XHAppFailureException(Exception innerException, int exitCode, object associatedData) : base(innerException, exitCode, associatedData) { }
    }
}
