using System;

namespace LorvoZo
{
    public static class XHArgumentExceptionCreator
    {
        public static ArgumentException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);
            return (new ArgumentException(XHString.FormatAsText(messageFmt, parameters)));
        }

        /// <summary>
        /// Runs once, before the first use of any member, so every use goes through
        /// LorvoZo_Core.Access first.
        /// </summary>
        static XHArgumentExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
