/*
 * Creates XHNullValueException objects from a format string plus arguments via string.Format, or
 * from another exception's message obtained through XHException.GetErrorMessage.
 */
using System;

namespace LorvoZo
{
    public static class XHNullValueExceptionCreator
    {
        public static XHNullValueException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);

            return new XHNullValueException(string.Format(messageFmt, parameters));
        }
        public static XHNullValueException Create(Exception error)
        {
            XHArgChecking.VerifyNotNulls(error);

            return new XHNullValueException(XHException.GetErrorMessage(error));
        }

        /// <summary>
        /// Runs LorvoZo_Core.Access once, before this class is first touched.
        /// </summary>
        static XHNullValueExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
