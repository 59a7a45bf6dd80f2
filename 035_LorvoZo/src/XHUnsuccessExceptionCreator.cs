/*
 * Turns a format string and arguments, or another exception's message, into an
 * XHUnsuccessException, with the inputs first passed to XHArgChecking.VerifyNotNulls.
 */
using System;

namespace LorvoZo
{
    public static class XHUnsuccessExceptionCreator
    {
        public static XHUnsuccessException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);

            return new XHUnsuccessException(string.Format(messageFmt, parameters));
        }
        public static XHUnsuccessException Create(Exception error)
        {
            XHArgChecking.VerifyNotNulls(error);

            return new XHUnsuccessException(XHException.GetErrorMessage(error));
        }

        /// <summary>
        /// LorvoZo_Core.Access is called once, before this class is first used.
        /// </summary>
        static XHUnsuccessExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
