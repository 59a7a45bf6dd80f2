/*
 * Defines an HException subtype for an empty set, whose default, message and serialization
 * constructors only pass through to the base.
 */
using System;
using System.Runtime.Serialization;

namespace CommonHelpers.WASM {
    [Serializable]
    public class HEmptySetException: HException {

        public HEmptySetException() {
        }

        public HEmptySetException(string message) : base(message) {
        }

        protected HEmptySetException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }
}
