/*
 * Creates Win32Exception and XHOperationFailedException objects from Win32 error codes, from the
 * thread's last error, from existing Win32Exception objects, or from failed function names.
 * Messages built from codes or from existing exceptions pass through NormalizeErrorMessage.
 * LastErrorCode reads the last error at the moment it is called, so the FromLastError factories
 * must run right after the failing native call.
 */
using System;
using System.ComponentModel;

using Win32Native;

namespace LorvoZo
{
    /// <summary>
    /// Win32 錯誤助手。
    /// </summary>
    public static class XHWin32Error
    {
        /// <summary>
        /// 自錯誤碼建構錯誤。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        [CLSCompliant(false)]
        public static Win32Exception CreateException(UInt32 errorCode)
        {
            // The cast reinterprets the bits, so 0xFFFFFFFF becomes -1 and the Int32 overload
            // receives the same code.
            return CreateException(unchecked((Int32)errorCode));
        }

        /// <summary>
        /// 自錯誤碼與註記訊息建構錯誤。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        /// <param name="message">註記訊息。</param>
        [CLSCompliant(false)]
        public static Win32Exception CreateException(UInt32 errorCode, String message)
        {
            XHArgChecking.VerifyNotNull(message);

            return CreateException(unchecked((Int32)errorCode), message);
        }

        /// <summary>
        /// 自錯誤碼建構錯誤。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        public static Win32Exception CreateException(Int32 errorCode)
        {
            // NativeErrorCode keeps the given code, while the message is the normalized system
            // text for that code.
            return new Win32Exception(errorCode, ErrorCodeToMessage(errorCode));
        }

        /// <summary>
        /// 自錯誤碼與註記訊息建構錯誤。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        /// <param name="message">註記訊息。</param>
        public static Win32Exception CreateException(Int32 errorCode, String message)
        {
            XHArgChecking.VerifyNotNull(message);

            // The caller's message replaces the system text; VerifyNotNull lets an empty string
            // through, but NormalizeErrorMessage then checks it with VerifyNotNullOrEmpty.
            return new Win32Exception(errorCode, NormalizeErrorMessage(message));
        }

        /// <summary>
        /// 將 <see cref="Win32Exception"/> 的物件實例轉換成另一個新的實例。
        /// </summary>
        /// <param name="error"><see cref="Win32Exception"/> 物件實例。</param>
        public static Win32Exception CreateException(Win32Exception error)
        {
            // Copies the native code and the message into a newly constructed instance, so the
            // result has no stack trace or inner exception, and its message passes through
            // NormalizeErrorMessage.
            return CreateException(error.NativeErrorCode, error.Message);
        }

        /// <summary>
        /// 建構一個錯誤物件來表示 Win32 最後的錯誤。
        /// </summary>
        public static Win32Exception CreateExceptionFromLastError()
        {
            // LastErrorCode is UInt32, so this call binds to the UInt32 overload and reads the
            // last error once.
            return CreateException(LastErrorCode);
        }

        /// <summary>
        /// 自錯誤碼建構作業失敗錯誤。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        [CLSCompliant(false)]
        public static XHOperationFailedException CreateOpFailedException(UInt32 errorCode)
        {
            return CreateOpFailedException(unchecked((Int32)errorCode));
        }

        /// <summary>
        /// 自錯誤碼建構作業失敗錯誤。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        public static XHOperationFailedException CreateOpFailedException(Int32 errorCode)
        {
            // Only the message for the code is kept; no error code is given to
            // XHOperationFailedException here.
            return new XHOperationFailedException(ErrorCodeToMessage(errorCode));
        }

        /// <summary>
        /// 將 <see cref="Win32Exception"/> 的物件實例轉換成一個表示作業失敗的新實例。
        /// </summary>
        /// <param name="error"><see cref="Win32Exception"/> 物件實例。</param>
        public static XHOperationFailedException CreateOpFailedException(Win32Exception error)
        {
            XHArgChecking.VerifyNotNull(error);

            // The existing message is normalized, not rebuilt from NativeErrorCode, so a custom
            // message is kept.
            return new XHOperationFailedException(NormalizeErrorMessage(error.Message));
        }

        /// <summary>
        /// 建構一個作業失敗錯誤物件來表示 Win32 最後的錯誤。
        /// </summary>
        public static XHOperationFailedException CreateOpFailedExceptionFromLastError()
        {
            return CreateOpFailedException(LastErrorCode);
        }

        /// <summary>
        /// 利用函式名稱建構表示 Win32-函式作業失敗之例外物件。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        public static XHOperationFailedException CreateOpFailedException(String functionName)
        {
            return CreateOpFailedException(functionName, null);
        }

        /// <summary>
        /// 利用函式名稱與註記訊息建構表示 Win32-函式作業失敗之例外物件。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        /// <param name="remarkMessage">註記訊息。</param>
        public static XHOperationFailedException CreateOpFailedException(String functionName, [XHOptional] String remarkMessage)
        {
            XHArgChecking.VerifyNotNull(functionName);

            return XHOpFailedExceptionCreator.Create( ComposeOpFailedErrorMessage(functionName, remarkMessage) );
        }

        /// <summary>
        /// 利用函式名稱與結果碼記號建構表示 Win32-函式作業失敗之例外物件。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        /// <param name="resultCodeToken">結果碼記號。</param>
        public static XHOperationFailedException CreateOpFailedExceptionWithResultCodeToken(String functionName, String resultCodeToken)
        {
            XHArgChecking.VerifyNotNulls(functionName, resultCodeToken);

            return XHOpFailedExceptionCreator.Create(
                ComposeOpFailedErrorMessageWithResultCodeToken(functionName, resultCodeToken) );
        }

        //======================================================================

        /// <summary>
        /// 取得最後錯誤碼。
        /// </summary>
        [CLSCompliant(false)]
        public static UInt32 LastErrorCode
        {
            get
            {
                try
                {
                    // The parameterless Win32Exception constructor captures
                    // Marshal.GetLastWin32Error for this thread; throwing and catching the
                    // exception does not change that value.
                    throw new Win32Exception();
                }
                catch(Win32Exception ex)
                {
                    // NativeErrorCode is Int32, and the unchecked cast maps it to UInt32 without
                    // an overflow check, e.g. -1 becomes 0xFFFFFFFF.
                    return unchecked((UInt32)ex.NativeErrorCode);
                }
            }
        }

        /// <summary>
        /// 取得最後錯誤的訊息。
        /// </summary>
        public static String LastErrorMessage
        {
            get
            {
                // Each access reads the last error again, so reading this after other native calls
                // can describe a different error.
                return ErrorCodeToMessage(LastErrorCode);
            }
        }

        /// <summary>
        /// 取得是否發生錯誤。
        /// </summary>
        public static bool HasLastError
        {
            get
            {
                // Like LastErrorMessage, this reads the last error on each access, so checking
                // HasLastError and then LastErrorMessage makes two separate reads.
                return LastErrorCode != Win32API.ERROR_SUCCESS;
            }
        }

        /// <summary>
        /// 正規化錯誤訊息。
        /// </summary>
        /// <param name="message">錯誤訊息。</param>
        public static String NormalizeErrorMessage(String message)
        {
            XHStringArgChecking.VerifyNotNullOrEmpty(message);

            // Trailing whitespace such as a final line break is removed first; e.g. "Access is
            // denied\r\n" becomes "Access is denied".
            message = message.TrimEnd();
            // The empty check covers input made only of whitespace, which trimming reduced to "",
            // and avoids indexing at -1; otherwise a period is added only when the last character
            // isn't punctuation, so "Access is denied" gains one and "Failed!" stays as it is.
            if(message != "" && !Char.IsPunctuation(message[message.Length - 1]))
                message += ".";
            return message;
        }

        /// <summary>
        /// 取得錯誤碼的訊息。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        [CLSCompliant(false)]
        public static String ErrorCodeToMessage(UInt32 errorCode)
        {
            return ErrorCodeToMessage(unchecked((Int32)errorCode));
        }

        /// <summary>
        /// 取得錯誤碼的訊息。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        public static String ErrorCodeToMessage(Int32 errorCode)
        {
            try
            {
                // Win32Exception(int) looks up the system message for the code, and the catch
                // block normalizes that message.
                throw new Win32Exception(errorCode);
            }
            catch(Win32Exception ex)
            {
                return NormalizeErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// 利用函式名稱建構表示 Win32-函式作業失敗的錯誤訊息。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        public static String ComposeOpFailedErrorMessage(String functionName)
        {
            return ComposeOpFailedErrorMessage(functionName, null);
        }

        /// <summary>
        /// 利用函式名稱與註記訊息建構表示 Win32-函式作業失敗的錯誤訊息。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        /// <param name="remarkMessage">註記訊息。</param>
        public static String ComposeOpFailedErrorMessage(String functionName, [XHOptional] String remarkMessage)
        {
            XHArgChecking.VerifyNotNull(functionName);

            // Uses the same template as the COM helper but with "Win32-function"; any non-null
            // remark, even an empty one, goes on a new line.
            return XHString.FormatAsText(
                "Win32-function \"{0}\" has failed.{1}"
                , functionName
                , (remarkMessage != null) ? string.Format("\n{0}", remarkMessage) : ""
                );
        }

        /// <summary>
        /// 利用函式名稱與結果碼記號建構表示 Win32-函式作業失敗的錯誤訊息。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        /// <param name="resultCodeToken">結果碼記號。</param>
        public static String ComposeOpFailedErrorMessageWithResultCodeToken(String functionName, String resultCodeToken)
        {
            XHArgChecking.VerifyNotNulls(functionName, resultCodeToken);

            // For example, the token "5" gives the second line "Win32 Result Code = 5".
            return ComposeOpFailedErrorMessage( functionName
                , string.Format("Win32 Result Code = {0}", resultCodeToken) );
        }

        static XHWin32Error()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }
}
