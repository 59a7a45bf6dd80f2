/*
 * Creates an ArgumentNullException whose message XHString.FormatAsText builds from a template and
 * its arguments, after both pass XHArgChecking.VerifyNotNulls.
 */
using System;

namespace LorvoZo
{
    public static class XHArgumentNullExceptionCreator
    {
        public static ArgumentNullException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);
            return (new ArgumentNullException(XHString.FormatAsText(messageFmt, parameters)));
        }

        static XHArgumentNullExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
