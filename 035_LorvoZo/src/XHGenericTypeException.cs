/*
 * Exception for an unsuitable generic type argument. The overloads that take a Type build their
 * message through PrepareMessageFor, which checks the type before formatting it.
 */
namespace LorvoZo
{
    using System ;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    [Serializable]
    public class XHGenericTypeException : XHException
    {
        public XHGenericTypeException() : base("Incorrect generic type.") { }
        public XHGenericTypeException(string message) : base(message) { }
        public XHGenericTypeException(string message, Exception innerException) : base(message, innerException) { }

        public XHGenericTypeException(Type type) : base( PrepareMessageFor(type) ) { }
        public XHGenericTypeException(Type type, Exception innerException) : base( PrepareMessageFor(type), innerException ) { }

        /// <summary>
        /// Formatting relies on Type.ToString, so typeof(List&lt;int&gt;) gives: Incorrect generic
        /// type: "System.Collections.Generic.List`1[System.Int32]".
        /// </summary>
        public static string PrepareMessageFor(Type type)
        {
		    XHArgChecking.VerifyNotNull(type);
            return string.Format("Incorrect generic type: \"{0}\".", type);
        }
        protected XHGenericTypeException(SerializationInfo info, StreamingContext context) : base( info, context ) { }
	}
}
