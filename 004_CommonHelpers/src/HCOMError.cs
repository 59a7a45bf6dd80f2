/*
 * Turns COM HRESULT codes into message text and builds HOperationFailedException objects from
 * either that text or a composed "COM-function failed" message. The composition methods check for
 * null names and supply the text that the exception factories pass to HOpFailedExceptionCreator.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace CommonHelpers
{
	public static class HCOMError
	{
		#region Error -> Error message

		public static string HRToMessage(int errorCode)
		{
			return HRToMessage(errorCode, HIntPtr.MinusOneValue);
		}

		public static string HRToMessage(int errorCode, [HOptional] IntPtr errorInfo)
		{
			// When GetExceptionForHR gives no exception (null), the fixed text is returned
			// instead.
			return Marshal.GetExceptionForHR(errorCode, errorInfo)?.Message ?? "Undefined COM-error.";
		}

		#endregion

		// =

		#region Error messages composition

		public static string ComposeOpFailedErrorMessage(string functionName)
		{
			return ComposeOpFailedErrorMessage(functionName, null);
		}

		public static string ComposeOpFailedErrorMessage(
			string functionName, [HOptional] string remarkMessage)
		{
			HArgChecking.VerifyNotNull(functionName);
			// A remark goes on its own line after the sentence: for "Foo" and "bad" the result is
			// "COM-function \"Foo\" has failed.\nbad". A null remark adds nothing.
			return HString.FormatAsText("COM-function \"{0}\" has failed.{1}", functionName,
				remarkMessage != null ? string.Format("\n{0}", remarkMessage) : "");
		}

		public static string ComposeOpFailedErrorMessageWithReturnCodeToken(
			string functionName, string returnCodeToken)
		{
			HArgChecking.VerifyNotNulls(functionName, returnCodeToken);
			// The token is inserted verbatim after "COM Return Code = " and becomes the remark
			// line.
			return ComposeOpFailedErrorMessage(functionName, $"COM Return Code = {returnCodeToken}");
		}

		#endregion

		// +

		#region Exceptions by error & Exceptions by error messages

		public static HOperationFailedException CreateOpFailedException(int errorCode) =>
			new HOperationFailedException(HRToMessage(errorCode));

		/// <summary>
		/// Passes errorInfo through to GetExceptionForHR, unlike the one-argument overload, which
		/// uses HIntPtr.MinusOneValue.
		/// </summary>
		public static HOperationFailedException CreateOpFailedException(
			int errorCode, [HOptional] IntPtr errorInfo) =>
			new HOperationFailedException(HRToMessage(errorCode, errorInfo));

		public static HOperationFailedException CreateOpFailedException(string functionName)
		{
			return CreateOpFailedException(functionName, null);
		}

		public static HOperationFailedException CreateOpFailedException(
			string functionName, [HOptional] string remarkMessage)
		{
			HArgChecking.VerifyNotNull(functionName);
			// The name is checked here and checked again inside ComposeOpFailedErrorMessage.
			return HOpFailedExceptionCreator.Create(ComposeOpFailedErrorMessage(functionName, remarkMessage));
		}

		public static HOperationFailedException CreateOpFailedExceptionWithReturnCodeToken(
			string functionName, string returnCodeToken)
		{
			HArgChecking.VerifyNotNulls(functionName, returnCodeToken);
			return HOpFailedExceptionCreator.Create(ComposeOpFailedErrorMessageWithReturnCodeToken(
				functionName, returnCodeToken));
		}

		public static HOperationFailedException CreateOpFailedException_CantObtainInterface(
			string interfaceName, int hResult)
		{
			HArgChecking.VerifyNotNull(interfaceName);
			// The second line is the HRESULT message from HRToMessage, followed by a period.
			return HOpFailedExceptionCreator.Create(
				"Can not obtain COM-interface \"{0}\".\n{1}.", interfaceName, HRToMessage(hResult));
		}

		#endregion

		// +

		static HCOMError()
		{
			CommonHelpers_Core.Access();
		}
	}
}
