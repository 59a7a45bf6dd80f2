/*
 * Defines an abstract exception base for code that leaves the normal processing path. It adds no
 * members of its own, and every constructor just passes its arguments to an HException
 * constructor.
 */
using System;

namespace CommonHelpers.WASM
{
    /// <summary>
    /// Base for a exceptions that break standard processing path position in code.
    /// 
    /// </summary>
    public abstract class HEscapeException : HException
    {
        public HEscapeException() { }
        public HEscapeException(string message) : base(message) { }
        /// <summary>
        /// The cast to object makes overload resolution choose a base constructor whose parameter
        /// is object, not one taking Exception.
        /// </summary>
        public HEscapeException(Exception innerException) : base((object)innerException) { }
        public HEscapeException(string message, Exception innerException) : base(message, innerException) { }
        public HEscapeException(object associatedData) : base(associatedData) { }
        public HEscapeException(string message, object associatedData) : base(message, associatedData) { }
        public HEscapeException(Exception innerException, object associatedData) : base(innerException, associatedData) { }
        public HEscapeException(string message, Exception innerException, object associatedData) : base(message, innerException, associatedData) { }
    }
}
