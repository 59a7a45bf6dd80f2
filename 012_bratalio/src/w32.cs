using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace bratalio {
	/// <summary>
	/// Implements just a utility class for a convenient attribute-enabled reference
	/// to Win32 API + exception handling
	/// </summary>
	[win32]
	public static partial class w32 {

		/// <summary>
		/// Verifies that current code is executing on Windows system.
		/// </summary>
		/// <exception cref="Win32Exception">thrown when system id is not win32</exception>
		/// <remarks>this is absolutely a throw-up guard to avoid erroneous calls onto Win32 API in a cross-platform application.
		/// Use prior to p/invoking api entries from a library that is expected to support multiple platforms</remarks>
		public static void VerifyWin32Call() {
		  // This runs before any Win32-specific formatting, so other platforms fail with a clear
		  // exception rather than a meaningless message.
		  if (!OperatingSystem.IsWindows()) {
				throw new Win32Exception(unchecked((int)0x80004002),"_win32_error.w32_is_unavailable|Win32 API cannot be called on a non-win32 system");
			}
		}
	}

	/// <summary>
	/// Generally implements a fatal handling to rely upon in the majority of our code. 
	/// </summary>
	/// <remarks>This class is about Win32 errors only. Use ESystemError to interop with .NET
	/// Marshal.GetLastWin32Error returns the raw value of the last error; while Win32Exception
	/// wraps it up and preserves as the 'NativeErrorCode' allowing for mnemonic message
	/// to be extracted</remarks>
	[win32]
	public static class w32_error {

		/// <summary>
		/// Win32 API supports a thread-specific last error code, allowing API entries to report the error. This property provides a direct access to the value.
		/// </summary>
		/// <remarks>This value is subject to frequent volatile changes with every now and then something fails. It is always recommended to clear it prior to a suite of calls on Win32 API to make sure nothing was left uncleared by prior routines.
		/// </remarks>
		public static uint LastErrorCode {
			get {
				// The value is only meaningful straight after a p/invoke declared with
				// SetLastError; any later p/invoke on the same thread may overwrite it.
				return (uint)Marshal.GetLastWin32Error();
			}
		}

		/// <summary>
		/// Text message of the last error code
		/// </summary>
		public static string LastErrorMessage {
			get { return ErrorCodeToMessage(LastErrorCode); }
		}

		/// <summary>
		/// Indicates that the last error code is not clear (not zero)
		/// </summary>
		public static bool HasLastError {
			// Reading LastErrorCode is not free of side effects with respect to later calls, so
			// check HasLastError immediately after the call of interest.
			get { return LastErrorCode!=0; }
		}

		/// <summary>
		/// Trims an error message; a missing or blank message becomes "(missing)".
		/// </summary>
		public static string NormalizeErrorMessage(string message)
		{
			// Blank system messages are replaced, so callers always get text they can append.
			if (string.IsNullOrWhiteSpace(message))
			{ return "(missing)"; }
			return message.Trim();
		}


		/// <summary>
		/// transforms a Win32 error code into the text message
		/// </summary>
		/// <param name="errorCode">Win32 error code (typically specified by i.e. GetLastWin32Error, though not fundamentally bound that way)</param>
		public static string ErrorCodeToMessage(uint errorCode) {
			w32.VerifyWin32Call();
			// Zero is handled here so a success code never produces a system "operation completed"
			// text; the interned literal is shared.
			if (errorCode==0) {
				return string.Intern("success");
			}
			// Win32Exception resolves the code to the system message text; the unchecked cast
			// keeps HRESULT-style codes above int.MaxValue, such as 0x80004005, as their negative
			// int form.
			string message=new Win32Exception(unchecked((int)errorCode)).Message;
			return NormalizeErrorMessage(message);
		}

		/// <summary>
		/// signed variant of ErrorCodeToMessage
		/// </summary>
		/// <param name="errorCode"></param>
		/// <returns></returns>
		public static string ErrorCodeToMessageS(int errorCode) {
			// The cast reinterprets the bits, so -1 becomes 0xFFFFFFFF rather than failing.
			return ErrorCodeToMessage((uint)errorCode);
		}


		public static string FuncFailedErrorMessage(string functionName) {
			return FuncFailedErrorMessage(functionName,null);
		}


		public static string FuncFailedErrorMessage(string functionName,string remarkMessage) {
			// LastErrorCode is read here, inside the helper, so call it before any other p/invoke
			// can overwrite the thread's error.
			return FuncFailedErrorMessage(LastErrorCode,functionName,remarkMessage);
		}


		public static string FuncFailedErrorMessage(uint errorCode,string functionName) {
			return FuncFailedErrorMessage(errorCode,functionName,null);
		}


		public static string FuncFailedErrorMessage(uint errorCode,string functionName,string remarkMessage) {
			// A zero code says "as no error" instead of a message, and the remark is put on its
			// own line only when it is not empty.
			return functionName+" failed "+(errorCode==0 ? "as no error" : ErrorCodeToMessage(errorCode))+(string.IsNullOrEmpty(remarkMessage) ? string.Empty : "\n"+remarkMessage);
		}


		public static string FuncFailedErrorMessageS(int errorCode,string functionName) {
			return FuncFailedErrorMessageS(errorCode,functionName,null);
		}


		public static string FuncFailedErrorMessageS(int errorCode,string functionName,string remarkMessage) {
			return FuncFailedErrorMessage((uint)errorCode,functionName,remarkMessage);
		}


		public static string FuncFailedErrorMessage_WithResultCodeToken(string functionName,string resultCodeToken) {
			return functionName+" failed with the "+resultCodeToken+" code";
		}


		/// <summary>
		/// 'SystemError' equals 'w32_error'
		/// </summary>
		public static ESystemError SystemError(uint errorCode) {
			return new ESystemError(errorCode);
		}


		public static ESystemError SystemError(uint errorCode,string message) {
			return new ESystemError(message,errorCode);
		}


		public static ESystemError SystemErrorS(int errorCode) {
			return new ESystemError((uint)errorCode);
		}


		public static ESystemError SystemErrorS(int errorCode,string message) {
			return new ESystemError(message,(uint)errorCode);
		}


		public static ESystemError SystemError(Win32Exception error) {
			w32.VerifyWin32Call();
			// NativeErrorCode is cast to uint by bit pattern, so negative HRESULT-style codes are
			// kept.
			return new ESystemError((uint)error.NativeErrorCode);
		}


		public static ESystemError LastError() {
			return new ESystemError();
		}


		public static ESystemError LastError(string message) {
			return new ESystemError(message);
		}

		public static ESystemError LastError(string messageFmt,params object[] args) {
			return LastError(str.FMT(messageFmt,args));
		}


		public static ESystemError FunctionFailed(string functionName) {
			// The last error is read once, before the message is built, and both use that code.
			uint errorCode=LastErrorCode;
			return new ESystemError(FuncFailedErrorMessage(errorCode,functionName),errorCode);
		}


		public static ESystemError FunctionFailed(string functionName,string remarkMessage) {
			uint errorCode=LastErrorCode;
			return new ESystemError(FuncFailedErrorMessage(errorCode,functionName,remarkMessage),errorCode);
		}


		public static ESystemError FunctionFailed(uint errorCode,string functionName) {
			return new ESystemError(FuncFailedErrorMessage(errorCode,functionName),errorCode);
		}


		public static ESystemError FunctionFailed(uint errorCode,string functionName,string remarkMessage) {
			return new ESystemError(FuncFailedErrorMessage(errorCode,functionName,remarkMessage),errorCode);
		}


		public static ESystemError FunctionFailedS(int errorCode,string functionName) {
			return FunctionFailedS(errorCode,functionName,null);
		}


		public static ESystemError FunctionFailedS(int errorCode,string functionName,string remarkMessage) {
			return FunctionFailed((uint)errorCode,functionName,remarkMessage);
		}


		public static ESystemError FunctionFailed_WithResultCodeToken(string functionName,string resultCodeToken) {
			return new ESystemError(FuncFailedErrorMessage_WithResultCodeToken(functionName,resultCodeToken),LastErrorCode);
		}


		/// <summary>
		/// Clears the last error code of the calling thread.
		/// </summary>
		/// <returns>always true</returns>
		[returns_true]
		public static bool ClearLastError() {
		  w32.VerifyWin32Call();
			// SetLastPInvokeError sets the value that Marshal.GetLastWin32Error returns, which is
			// the source LastErrorCode reads.
			Marshal.SetLastPInvokeError(0);
			return true;
		}

		/// <summary>
		/// Sets the last error code of the calling thread.
		/// </summary>
		/// <returns>always false</returns>
		[returns_false]
		public static bool SetLastError(uint errorCode) {
		  w32.VerifyWin32Call();
			Marshal.SetLastPInvokeError(unchecked((int)errorCode));
			// Returning false lets the call be used directly as the failing result of a bool
			// method.
			return false;
		}

	}
}
