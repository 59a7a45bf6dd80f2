/*
 * Produces an XHIncorrectValueException from formatted text, where a placeholder beyond the
 * supplied arguments makes string.Format throw FormatException, or from another exception's
 * message.
 */
using System;

namespace LorvoZo
{
    public static class XHIncorrectValueExceptionCreator
    {
        public static XHIncorrectValueException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);

            return new XHIncorrectValueException(string.Format(messageFmt, parameters));
        }
        public static XHIncorrectValueException Create(Exception error)
        {
            XHArgChecking.VerifyNotNulls(error);

            return new XHIncorrectValueException(XHException.GetErrorMessage(error));
        }

        /// <summary>
        /// Triggers LorvoZo_Core.Access once before this class is first used.
        /// </summary>
        static XHIncorrectValueExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
