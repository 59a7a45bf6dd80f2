/*
 * Turns Win32 error codes into message text and wraps that text in Win32Exception or
 * HOperationFailedException; it also composes "Win32-function failed" messages. Message text from
 * codes and from caller-given exceptions or messages goes through NormalizeErrorMessage first.
 * Last-error values come from Win32_Core.GetLastError at the moment of the call.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace CommonHelpers
{
	public static class HWin32Error
	{
		#region To-exceptions 'by error code'

		[CLSCompliant(false)]
		public static HOperationFailedException CreateOpFailedException(uint errorCode) =>
			CreateOpFailedException((int)errorCode);

		public static HOperationFailedException CreateOpFailedException(int errorCode) =>
			new HOperationFailedException(ErrorCodeToMessage(errorCode));

		#endregion

		// +

		#region To-exceptions 'by to-exceps'
		
		public static HOperationFailedException CreateOpFailedException(Win32Exception error)
		{
			HArgChecking.VerifyNotNull(error);
			// The message is normalized, but the code of the original exception is not carried
			// over.
			return new HOperationFailedException(NormalizeErrorMessage(error.Message));
		}

		/// <summary>
		/// LastErrorCode is uint, so this picks the uint overload.
		/// </summary>
		public static HOperationFailedException CreateOpFailedExceptionFromLastError() =>
			CreateOpFailedException(LastErrorCode);
		
		#endregion

		// +

		#region To-exceptions 'by error messages'

		public static HOperationFailedException CreateOpFailedException(string functionName) =>
			CreateOpFailedException(functionName, null);

		public static HOperationFailedException CreateOpFailedException(
			string functionName, [HOptional] string remarkMessage)
		{
			HArgChecking.VerifyNotNull(functionName);
			return HOpFailedExceptionCreator.Create(
				ComposeOpFailedErrorMessage(functionName, remarkMessage));
		}

		public static HOperationFailedException CreateOpFailedExceptionWithResultCodeToken(
			string functionName, string resultCodeToken)
		{
			HArgChecking.VerifyNotNulls(functionName, resultCodeToken);
			return HOpFailedExceptionCreator.Create(
				ComposeOpFailedErrorMessageWithResultCodeToken(functionName, resultCodeToken));
		}

		#endregion

		// =

		#region Error 'analysis'

		[CLSCompliant(false)]
		public static Win32Exception CreateException(uint errorCode) => CreateException((int)errorCode);

		[CLSCompliant(false)]
		public static Win32Exception CreateException(uint errorCode, string message)
		{
			HArgChecking.VerifyNotNull(message);
			// The message is checked here and normalized in the int overload.
			return CreateException((int)errorCode, message);
		}

		public static Win32Exception CreateException(int errorCode) =>
			new Win32Exception(errorCode, ErrorCodeToMessage(errorCode));

		public static Win32Exception CreateException(int errorCode, string message)
		{
			HArgChecking.VerifyNotNull(message);
			// Normalizing a caller's message adds a final period if needed.
			return new Win32Exception(errorCode, NormalizeErrorMessage(message));
		}
		
		/// <summary>
		/// Rebuilds the exception with the same native code and a normalized copy of its message.
		/// </summary>
		public static Win32Exception CreateException(Win32Exception error) =>
			CreateException(error.NativeErrorCode, error.Message);
		
		/// <summary>
		/// Reads the last error when called, so it must run before any other Win32 call that could
		/// change it.
		/// </summary>
		public static Win32Exception CreateExceptionFromLastError() => CreateException(LastErrorCode);

		// -

		[CLSCompliant(false)]
		public static uint LastErrorCode => Win32_Core.GetLastError();

		// -

		public static string LastErrorMessage => ErrorCodeToMessage(LastErrorCode);

		// -

		public static bool HasLastError => LastErrorCode != 0;

		// -

		public static string NormalizeErrorMessage(string message)
		{
			// TrimEnd drops trailing whitespace, so "Access is denied.\r\n" becomes "Access is
			// denied.".
			message = HArgChecking.NN(message).TrimEnd();
			// Empty or whitespace-only text becomes "???".
			if (message.Length == 0) return "???";
			// Any punctuation character counts as an ending: "File not found" gets a period, while
			// a text ending in "." or ")" is kept as is.
			if (!char.IsPunctuation(HString.LastChar(message))) message += ".";
			return message;
		}

		// -

		[CLSCompliant(false)]
		public static string ErrorCodeToMessage(uint errorCode) => ErrorCodeToMessage((int)errorCode);

		public static string ErrorCodeToMessage(int errorCode)
		{
			try
			{
				// Constructing Win32Exception with only a code fills its message with the system
				// text for that code; the message is then normalized.
				throw new Win32Exception(errorCode);
			}
			catch (Win32Exception e)
			{
				return NormalizeErrorMessage(e.Message);
			}
		}

		// -

		public static string ComposeOpFailedErrorMessage(string functionName) =>
			ComposeOpFailedErrorMessage(functionName, null);

		public static string ComposeOpFailedErrorMessage(
			string functionName, [HOptional] string remarkMessage)
		{
			HArgChecking.VerifyNotNull(functionName);
			// A remark goes on a new line after the sentence, and a null remark adds nothing.
			return HString.FormatAsText("Win32-function \"{0}\" has failed.{1}", functionName,
				remarkMessage != null ? string.Format("\n{0}", remarkMessage) : "");
		}

		public static string ComposeOpFailedErrorMessageWithResultCodeToken(
			string functionName, string resultCodeToken)
		{
			HArgChecking.VerifyNotNulls(functionName, resultCodeToken);
			// The remark already ends with a period, so the message ends in "result code =
			// <token>.".
			return ComposeOpFailedErrorMessage(functionName, $"Win32 result code = {resultCodeToken}.");
		}

		#endregion

		// +

		static HWin32Error()
		{
			CommonHelpers_Core.Access();
		}
	}
}
