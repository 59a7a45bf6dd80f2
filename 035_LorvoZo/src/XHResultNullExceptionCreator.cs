/*
 * Creates XHResultNullException either from a String.Format template and its arguments or from
 * another exception's message through XHException.GetErrorMessage. Every input goes through
 * XHArgChecking.VerifyNotNulls first.
 */
using System;

namespace LorvoZo
{
    public static class XHResultNullExceptionCreator
    {
        public static XHResultNullException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);
            return (new XHResultNullException(String.Format(messageFmt, parameters)));
        }

        public static XHResultNullException Create(Exception error)
        {
            XHArgChecking.VerifyNotNulls(error);
            return (new XHResultNullException(XHException.GetErrorMessage(error)));
        }

        static XHResultNullExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
