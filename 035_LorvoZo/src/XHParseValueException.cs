using System;
using System.Runtime.Serialization;

namespace LorvoZo {
    /// <summary>
    /// Represents errors thrown when a value could not be converted to a different type.
    /// </summary>
    [Serializable]
    public class XHParseValueException : XHException {
        //
        // Initial convenience constructors
        //

        /// <summary>
        /// Initializes a new instance of this class with default value.
        /// </summary>
        public XHParseValueException():
            base(ValueParseFailedMessage){}

        /// <summary>
        /// Initializes a new instance of this class using a specified value.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public XHParseValueException(string message):
            base(message){}

        /// <summary>
        /// Initializes a new instance of this class using a specified value and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public XHParseValueException(string message, Exception innerException):
            base(message, innerException){}

        /// <summary>
        /// Initializes a new instance of this class using a specified reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public XHParseValueException(Exception innerException):
            base(ValueParseFailedMessage, innerException){}

        //
        // Private methods/properties
        //

        /// <summary>
        /// Gets the message of this exception.
        /// </summary>
        private static string ValueParseFailedMessage {
            // The property must stay static because the constructors read it inside their
            // base(...) initializers, where C# does not allow access to instance members.
            get {
                // Only the parameterless and inner-exception-only constructors use this text. A
                // null or empty message given to the string constructors goes to the base
                // unchanged, and the serialization constructor never reads this property. Changing
                // the wording changes the default message in every place those two constructors
                // are used.
                return "Value parse has failed.";
            }
        }

        //
        // Required (by API) constructor
        //

        /// <summary>
        /// Initializes a new instance of the <see cref="XHParseValueException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected XHParseValueException(SerializationInfo info, StreamingContext context):
            base(info, context){}
    }
}
