/*
 * Defines the exception raised when a looked-up element is absent, with the usual constructors
 * including the serialization one, plus a static creator that builds it from a composite format
 * string and its arguments, or from another exception.
 */
using System;
using System.Runtime.Serialization;

namespace CommonHelpers.WASM {
    [Serializable]
    public class HElementNotFoundException: HException {

        public HElementNotFoundException() {
        }

        public HElementNotFoundException(string message) : base(message) {
        }

        protected HElementNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }

    public static class HElementNotFoundExceptionCreator {

        public static HElementNotFoundException Create(string messageFmt, params object[] parameters) {
            return new HElementNotFoundException(string.Format(messageFmt, parameters));
        }

        public static HElementNotFoundException Create(Exception error) {
            // Only the message is carried over; the given exception is not attached as the inner
            // exception.
            return new HElementNotFoundException(error.Message);
        }
    }
}
