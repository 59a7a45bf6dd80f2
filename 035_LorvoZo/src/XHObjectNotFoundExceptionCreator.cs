/*
 * Builds an XHObjectNotFoundException from a format string and arguments combined by
 * string.Format, or from the message XHException.GetErrorMessage returns for another exception.
 */
using System;

namespace LorvoZo
{
    public static class XHObjectNotFoundExceptionCreator
    {
        public static XHObjectNotFoundException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);

            return new XHObjectNotFoundException(string.Format(messageFmt, parameters));
        }
        public static XHObjectNotFoundException Create(Exception error)
        {
            XHArgChecking.VerifyNotNulls(error);

            return new XHObjectNotFoundException(XHException.GetErrorMessage(error));
        }

        /// <summary>
        /// LorvoZo_Core.Access runs once here, before this class is first used.
        /// </summary>
        static XHObjectNotFoundExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
