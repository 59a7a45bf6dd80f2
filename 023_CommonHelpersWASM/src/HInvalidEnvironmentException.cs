/*
 * Declares HInvalidEnvironmentException, an HException subtype whose constructors only forward to
 * the base, including the protected one used when a serialized instance is rebuilt.
 */
using System;
using System.Runtime.Serialization;


namespace CommonHelpers.WASM {
    [Serializable]
    public partial class HInvalidEnvironmentException: HException {
        public HInvalidEnvironmentException() {
            return;
        }


        public HInvalidEnvironmentException(string message): base(message) {
            return;
        }


        protected HInvalidEnvironmentException(SerializationInfo info, StreamingContext context): base(info, context) {
            return;
        }
    }
}
