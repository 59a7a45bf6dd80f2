/*
 * Exception raised by the parsing helpers when text cannot be turned into a value. Constructors
 * without a message fall back to a fixed default text. The protected constructor rebuilds an
 * instance from serialized data, which the Serializable attribute relies on.
 */
using System;
using System.Runtime.Serialization;

namespace CommonHelpers
{
    #region Class HParseValueException

    [Serializable]
    public partial class HParseValueException : HException
    {
        #region Constructors, destructors

        public HParseValueException()
            : base(ValueParseFailedMessage)
        {
            // Empty
        }

        public HParseValueException(String message)
            : base(message)
        {
            // Empty
        }

        public HParseValueException(String message, Exception innerException)
            : base(message, innerException)
        {
            // Empty
        }

        public HParseValueException(Exception innerException)
            : base(ValueParseFailedMessage, innerException)
        {
            // Empty
        }

        /// <summary>
        /// Default message shared by the parameterless constructor and the one that takes only an
        /// inner exception.
        /// </summary>
        private static String ValueParseFailedMessage { get { return "Value parse has failed."; } }

        #endregion

        #region Protected constructors, destructors

        protected HParseValueException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Empty
        }

        #endregion
    }

    #endregion
}
