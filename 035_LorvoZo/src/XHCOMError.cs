/*
 * Converts COM HRESULT codes into message text and builds XHOperationFailedException objects
 * either from codes or from the names of failed functions. UInt32 overloads reinterpret the code's
 * bits as Int32, and every code path ends in HRToMessage(Int32, IntPtr), which keeps only the
 * message of the exception that Marshal.GetExceptionForHR returns. Factories that take a function
 * name get their text from the Compose methods and pass it to XHOpFailedExceptionCreator.
 */
using System;
using System.Runtime.InteropServices;

using Win32Native;

namespace LorvoZo
{
    /// <summary>
    /// COM 函式錯誤代碼之助手。
    /// </summary>
    public static class XHCOMError
    {
        /// <summary>
        /// 取得 COM 錯誤代碼的訊息。
        /// </summary>
        /// <param name="errorCode">錯誤代碼。</param>
        [CLSCompliant(false)]
        public static String HRToMessage(UInt32 errorCode)
        {
            // The unchecked cast keeps all 32 bits, so 0xFFFFFFFF becomes -1 rather than raising
            // OverflowException under checked arithmetic.
            return HRToMessage( unchecked((Int32)errorCode) );
        }

        /// <summary>
        /// 取得 COM 錯誤代碼與例外物件的訊息。
        /// </summary>
        /// <param name="errorCode">錯誤代碼。</param>
        /// <param name="errorInfo">錯誤資訊。</param>
        [CLSCompliant(false)]
        public static String HRToMessage(UInt32 errorCode, [XHOptional] IntPtr errorInfo)
        {
            return HRToMessage(unchecked((Int32)errorCode), errorInfo);
        }

        /// <summary>
        /// 取得 COM 錯誤代碼的訊息。
        /// </summary>
        /// <param name="errorCode">錯誤代碼。</param>
        public static String HRToMessage(Int32 errorCode)
        {
            // XHIntPtr.MinusOneValue is used as the error-info pointer here, and also in the
            // UInt32 CreateOpFailedException overload, for callers that have no pointer to give.
            return HRToMessage(errorCode, XHIntPtr.MinusOneValue);
        }

        /// <summary>
        /// 取得 COM 錯誤代碼與例外物件的訊息。
        /// </summary>
        /// <param name="errorCode">錯誤代碼。</param>
        /// <param name="errorInfo">錯誤資訊。</param>
        public static String HRToMessage(Int32 errorCode, [XHOptional] IntPtr errorInfo)
        {
            // An errorInfo of -1 makes GetExceptionForHR ignore the thread's current error info
            // and build the exception from the code alone; an errorInfo of zero lets it use that
            // info.
            Exception error = Marshal.GetExceptionForHR(errorCode, errorInfo);
            // GetExceptionForHR returns null for zero or positive codes, which are not failures,
            // so HRToMessage(0) yields "Undefined COM-error.".
            return (error != null) ? error.Message : "Undefined COM-error.";
        }
        
        /// <summary>
        /// 利用函式名稱建構表示 COM-函式作業失敗的錯誤訊息。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        public static String ComposeOpFailedErrorMessage(String functionName)
        {
            return ComposeOpFailedErrorMessage(functionName, null);
        }
        /// <summary>
        /// 利用函式名稱與註記訊息建構表示 COM-函式作業失敗的錯誤訊息。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        /// <param name="remarkMessage">註記訊息。</param>
        public static String ComposeOpFailedErrorMessage(String functionName, [XHOptional] String remarkMessage)
        {
            XHArgChecking.VerifyNotNull(functionName);

            // A non-null remark goes on its own line after the failure sentence, and even an empty
            // remark still adds the newline; a null remark adds nothing.
            return XHString.FormatAsText(
                "COM-function \"{0}\" has failed.{1}"
                , functionName
                , (remarkMessage != null) ? string.Format("\n{0}", remarkMessage) : ""
                );
        }

        /// <summary>
        /// 利用函式名稱與返回碼記號建構表示 COM-函式作業失敗的錯誤訊息。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        /// <param name="returnCodeToken">返回碼記號。</param>
        public static String ComposeOpFailedErrorMessageWithReturnCodeToken(String functionName, String returnCodeToken)
        {
            // Both values are required because the token is always formatted into the remark.
            XHArgChecking.VerifyNotNulls(functionName, returnCodeToken);

            // For example, the token "0x1" gives the second line "COM Return Code = 0x1".
            return ComposeOpFailedErrorMessage(functionName
                , string.Format("COM Return Code = {0}", returnCodeToken)
                );
        }

        /// <summary>
        /// Runs once before the first use of any member, so the core access call comes before every
        /// helper in this class.
        /// </summary>
        static XHCOMError()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }

        //======================================================================

        /// <summary>
        /// 建構表示 COM-函式作業失敗之例外物件。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        public static XHOperationFailedException CreateOpFailedException(Int32 errorCode)
        {
            // A signed code passes through the UInt32 overload, and HRToMessage turns it back into
            // Int32; the round trip loses nothing, e.g. -1 to 0xFFFFFFFF to -1.
            return CreateOpFailedException(unchecked((UInt32)errorCode));
        }
        /// <summary>
        /// 建構表示 COM-函式作業失敗之例外物件。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        /// <param name="errorInfo">錯誤資訊。</param>
        public static XHOperationFailedException CreateOpFailedException(Int32 errorCode, [XHOptional] IntPtr errorInfo)
        {
            return CreateOpFailedException(unchecked((UInt32)errorCode), errorInfo);
        }

        /// <summary>
        /// 利用函式名稱建構表示 COM-函式作業失敗的例外物件。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        public static XHOperationFailedException CreateOpFailedException(String functionName)
        {
            return CreateOpFailedException(functionName, null);
        }
        /// <summary>
        /// 利用函式名稱與註記訊息建構表示 COM-函式作業失敗的例外物件。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        /// <param name="remarkMessage">註記訊息。</param>
        public static XHOperationFailedException CreateOpFailedException(String functionName, [XHOptional] String remarkMessage)
        {
            XHArgChecking.VerifyNotNull(functionName);

            // Unlike the overloads that take a code, this one hands the composed text to
            // XHOpFailedExceptionCreator instead of calling the constructor.
            return XHOpFailedExceptionCreator.Create(ComposeOpFailedErrorMessage(functionName, remarkMessage));
        }

        /// <summary>
        /// 利用函式名稱與返回碼記號建構表示 COM-函式作業失敗的錯誤訊息。
        /// </summary>
        /// <param name="functionName">函式名稱。</param>
        /// <param name="returnCodeToken">返回碼記號。</param>
        public static XHOperationFailedException CreateOpFailedExceptionWithReturnCodeToken(String functionName, String returnCodeToken)
        {
            XHArgChecking.VerifyNotNulls(functionName, returnCodeToken);

            // The exception text matches what ComposeOpFailedErrorMessageWithReturnCodeToken
            // returns for the same arguments.
            return XHOpFailedExceptionCreator.Create(ComposeOpFailedErrorMessageWithReturnCodeToken(functionName, returnCodeToken));
        }

        /// <summary>
        /// 建構表示 COM-函式作業失敗之例外物件。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        [CLSCompliant(false)]
        public static XHOperationFailedException CreateOpFailedException(UInt32 errorCode)
        {
            return CreateOpFailedException(errorCode, XHIntPtr.MinusOneValue);
        }
        /// <summary>
        /// 建構表示 COM-函式作業失敗之例外物件。
        /// </summary>
        /// <param name="errorCode">錯誤碼。</param>
        /// <param name="errorInfo">錯誤資訊。</param>
        [CLSCompliant(false)]
        public static XHOperationFailedException CreateOpFailedException(UInt32 errorCode, [XHOptional] IntPtr errorInfo)
        {
            // The Int32 reinterpretation happens inside HRToMessage; for a non-failure code the
            // exception carries "Undefined COM-error.".
            return new XHOperationFailedException( HRToMessage(errorCode, errorInfo) );
        }

        /// <summary>
        /// 建構表示無法取得 COM-函式介面之例外物件。
        /// </summary>
        /// <param name="interfaceName">介面名稱。</param>
        /// <param name="hResult">HRESULT。</param>
        [CLSCompliant(false)]
        public static XHOperationFailedException CreateOpFailedException_CantObtainInterface(String interfaceName, UInt32 hResult)
        {
            XHArgChecking.VerifyNotNull(interfaceName);

            // The interface name fills the first line and the HRESULT's message text fills the
            // second, with a period appended after that text.
            return XHOpFailedExceptionCreator.Create(
                "Can not obtain COM-interface \"{0}\".\n{1}."
                , interfaceName
                , XHCOMError.HRToMessage(hResult)
                );
        }
    }
}
