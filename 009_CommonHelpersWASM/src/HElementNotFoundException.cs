/*
 * Signals that a lookup found no matching element; the parameterless constructor supplies a
 * default message, and the protected constructor rebuilds the exception during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace CommonHelpers.WASM
{
    [Serializable]
    public class HElementNotFoundException : HException
    {
        public HElementNotFoundException() : base("Element was not found in collection.")
        {

        }

        public HElementNotFoundException(string message) : base(message)
        {

        }

        protected HElementNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
