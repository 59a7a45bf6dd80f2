/*
 * An escape exception that wraps its exit code and attached object in a new AppExitData and hands
 * it to the XHEscapeException base, so the base holds one wrapper whichever overload is used.
 * ExitCode and AssociatedData unwrap it by casting base.AssociatedData back to AppExitData.
 */
namespace LorvoZo
{
    public class XHAppExitException : XHEscapeException
    {
        /// <summary>
        /// The string cast on null selects the base overload whose first parameter is a message
        /// rather than an exception.
        /// </summary>
        public XHAppExitException() : base((string)null, new AppExitData()) {}

        public XHAppExitException(string message) : base(message, new AppExitData()) {}

        public XHAppExitException(string message, System.Exception innerException) : base(message, innerException, new AppExitData()) {}

        /// <summary>
        /// An int argument binds here and becomes ExitCode. A value typed as object binds to the
        /// associatedData overloads instead, so calling with a string and a boxed number sets no
        /// exit code.
        /// </summary>
        public XHAppExitException(string message, int exitCode) : base(message, new AppExitData(exitCode)) {}

        public XHAppExitException(string message, System.Exception innerException, int exitCode) : base(message, innerException, new AppExitData(exitCode)) {}

        public XHAppExitException(int exitCode) : base(new AppExitData(exitCode)) {}

        public XHAppExitException(System.Exception innerException) : base(innerException, new AppExitData()) {}

        public XHAppExitException(System.Exception innerException, int exitCode) : base(innerException, new AppExitData(exitCode)) {}

        public XHAppExitException(object associatedData) : base((string)null, new AppExitData(associatedData)) {}

        public XHAppExitException(string message, object associatedData) : base(message, new AppExitData(associatedData)) {}

        public XHAppExitException(string message, System.Exception innerException, object associatedData) : base(message, innerException, new AppExitData(associatedData)) {}

        public XHAppExitException(string message, int exitCode, object associatedData) : base(message, new AppExitData(exitCode, associatedData)) {}

        /// <summary>
        /// This is the only overload taking int?, so a null exit code can be passed together with
        /// data.
        /// </summary>
        public XHAppExitException(string message, System.Exception innerException, int? exitCode, object associatedData) : base(message, innerException, new AppExitData(exitCode, associatedData)) {}

        public XHAppExitException(int exitCode, object associatedData) : base(new AppExitData(exitCode, associatedData)) {}

        public XHAppExitException(System.Exception innerException, object associatedData) : base(innerException, new AppExitData(associatedData)) {}

        public XHAppExitException(System.Exception innerException, int exitCode, object associatedData) : base(innerException, new AppExitData(exitCode, associatedData)) {}

        public int? ExitCode
        {
            get { return ((AppExitData)base.AssociatedData).ExitCode; }
        }

        /// <summary>
        /// Hides the base property with new. Through an XHEscapeException reference callers get the
        /// AppExitData wrapper, and through this type they get the object inside it.
        /// </summary>
        public new object AssociatedData
        {
            get { return ((AppExitData)base.AssociatedData).AssociatedData; }
        }
    }
}
