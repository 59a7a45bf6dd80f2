/*
 * Exception for an empty set. The parameterless constructor supplies a default message, and the
 * protected constructor rebuilds a serialized instance.
 */
namespace LorvoZo
{
    using System ;
    using System.Runtime.Serialization ;

    [Serializable]
    public class XHEmptySetException : XHException
    {
        public XHEmptySetException() : base("The set is empty.") { }
        public XHEmptySetException(string message) : base(message) { }
        protected XHEmptySetException(SerializationInfo info, StreamingContext context) : base( info, context ) { }
    }
}
