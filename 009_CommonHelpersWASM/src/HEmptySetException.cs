/*
 * Signals an operation on a set with no elements; without a message it uses a default text, and
 * the protected constructor supports deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace CommonHelpers.WASM
{
    [Serializable]
    public class HEmptySetException : HException
    {
        public HEmptySetException() : base("The set is empty.")
        {

        }

        public HEmptySetException(string message) : base(message)
        {

        }

        protected HEmptySetException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
