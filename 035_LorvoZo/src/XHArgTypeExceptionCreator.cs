/*
 * Wraps messages in XHArgumentTypeException, either formatted from a template with String.Format
 * or taken from another exception through XHException.GetErrorMessage. All inputs first go through
 * XHArgChecking.VerifyNotNulls.
 */
using System;

namespace LorvoZo
{
    public static class XHArgTypeExceptionCreator
    {
        public static XHArgumentTypeException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);
            return (new XHArgumentTypeException(String.Format(messageFmt, parameters)));
        }

        public static XHArgumentTypeException Create(Exception error)
        {
            XHArgChecking.VerifyNotNulls(error);
            return (new XHArgumentTypeException(XHException.GetErrorMessage(error)));
        }

        static XHArgTypeExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
