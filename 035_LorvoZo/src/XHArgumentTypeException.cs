/*
 * Exception for an argument of the wrong type. The overloads that take a Type build their message
 * through PrepareMessageFor, which checks the type and then formats it into a fixed sentence.
 */
namespace LorvoZo
{
    using System ;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    [Serializable]
    public class XHArgumentTypeException : XHException
    {
        public XHArgumentTypeException() : base("Incorrect argument type.") { }
        public XHArgumentTypeException(string message) : base(message) { }
        public XHArgumentTypeException(string message, Exception innerException) : base(message, innerException) { }

        public XHArgumentTypeException(Type type) : base( PrepareMessageFor(type) ) { }
        public XHArgumentTypeException(Type type, Exception innerException) : base( PrepareMessageFor(type), innerException ) { }

        /// <summary>
        /// Public and static so it can run inside the base-constructor call. For example,
        /// typeof(int) gives: Incorrect argument type: "System.Int32".
        /// </summary>
        public static string PrepareMessageFor(Type type)
        {
		    XHArgChecking.VerifyNotNull(type);
            return string.Format("Incorrect argument type: \"{0}\".", type);
        }
        /// <summary>
        /// Forwards to the base so this [Serializable] type can be rebuilt from serialized data.
        /// </summary>
        protected XHArgumentTypeException(SerializationInfo info, StreamingContext context) : base( info, context ) { }
	}
}
