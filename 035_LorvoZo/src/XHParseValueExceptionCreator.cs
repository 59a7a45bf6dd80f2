/*
 * Builds XHParseValueException instances either from a composite format string with arguments or
 * from another exception's message taken through XHException.GetErrorMessage.
 */
using System;

namespace LorvoZo
{
    public static class XHParseValueExceptionCreator
    {
        public static XHParseValueException Create(String messageFmt, params Object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(
                messageFmt, parameters);
            // String.Format throws FormatException if messageFmt names an index past the
            // arguments, e.g. "{1}" with one argument.
            return new XHParseValueException(
                String.Format(messageFmt, parameters));
        }

        public static XHParseValueException Create(Exception error)
        {
            XHArgChecking.VerifyNotNulls(error);
            return new XHParseValueException(
                XHException.GetErrorMessage(error));
        }

        static XHParseValueExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
