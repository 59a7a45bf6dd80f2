/*
 * Builds an XHAssertionFailedException, either from a format string and its arguments run through
 * string.Format or from another exception's message read with XHException.GetErrorMessage.
 */
using System;

namespace LorvoZo
{
    public static class XHAssertionFailedExceptionCreator
    {
        public static XHAssertionFailedException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);

            return new XHAssertionFailedException(string.Format(messageFmt, parameters));
        }
        public static XHAssertionFailedException Create(Exception error)
        {
            XHArgChecking.VerifyNotNulls(error);

            return new XHAssertionFailedException(XHException.GetErrorMessage(error));
        }

        /// <summary>
        /// Calls LorvoZo_Core.Access once, before this class is first used.
        /// </summary>
        static XHAssertionFailedExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
