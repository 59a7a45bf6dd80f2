/*
 * Creates XHEmptyValueException objects from a composite format string and arguments, or from the
 * message XHException.GetErrorMessage extracts from another exception.
 */
using System;

namespace LorvoZo
{
    public static class XHEmptyValueExceptionCreator
    {
        public static XHEmptyValueException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);

            return new XHEmptyValueException(string.Format(messageFmt, parameters));
        }
        public static XHEmptyValueException Create(Exception error)
        {
            XHArgChecking.VerifyNotNulls(error);

            return new XHEmptyValueException(XHException.GetErrorMessage(error));
        }

        /// <summary>
        /// Runs LorvoZo_Core.Access once, ahead of the first use of this class.
        /// </summary>
        static XHEmptyValueExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
