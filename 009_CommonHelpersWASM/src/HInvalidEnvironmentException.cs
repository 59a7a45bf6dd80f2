/*
 * An HException subtype signalling that an operation cannot run in the current environment, built
 * with a default or custom message.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace CommonHelpers.WASM {
    [Serializable]
    public class HInvalidEnvironmentException : HException {
        public HInvalidEnvironmentException() : base("Operation can not be performed under current environment.") { }
        public HInvalidEnvironmentException(string message) : base(message) { }
        /// <summary>
        /// Rebuilds the exception from serialized data, passing it unchanged to the HException
        /// constructor.
        /// </summary>
        protected HInvalidEnvironmentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
