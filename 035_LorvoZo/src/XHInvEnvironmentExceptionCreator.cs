/*
 * Builds XHInvalidEnvironmentException objects from a composite format string and its arguments,
 * or from another exception's message text, and checks the arguments before doing so.
 */
using System;

namespace LorvoZo
{
    /// <summary>
    /// 製作 <see cref="XHInvalidEnvironmentException"/>。
    /// </summary>
    public static class XHInvEnvironmentExceptionCreator
    {
        /// <summary>
        /// 自錯誤訊息格式化字串與零至多個陣列作為格式化引數來製作一個物件。
        /// </summary>
        /// <param name="messageFmt">錯誤訊息格式化字串。</param>
        /// <param name="parameters">零至多個陣列作為格式化引數。</param>
        public static XHInvalidEnvironmentException Create(string messageFmt, params object[] parameters)
        {
            // The format and the argument array are both checked before string.Format runs, and
            // each placeholder in the format needs a matching argument.
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);
            return new XHInvalidEnvironmentException(string.Format(messageFmt, parameters));
        }

        /// <summary>
        /// 自錯誤來製作一個物件。
        /// </summary>
        /// <param name="error">錯誤來源。</param>
        public static XHInvalidEnvironmentException Create(Exception error)
        {
            // Only the message of error, as XHException.GetErrorMessage renders it, is kept; error
            // itself is not attached to the new exception.
            XHArgChecking.VerifyNotNulls(error);
            return new XHInvalidEnvironmentException(XHException.GetErrorMessage(error));
        }

        static XHInvEnvironmentExceptionCreator()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }
}
