/*
 * Turns COM error codes into messages and operation-failed exceptions. HRToMessage maps a few
 * well-known HRESULT values to fixed English texts and formats any other value as an unknown error
 * in hex. The remaining methods pass function names, remarks, return-code tokens or error codes on
 * to HUIExceptionCreator and HCOMExceptionCreator, which build the actual texts and exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonHelpers
{
  /// <summary>
  /// Contains COM error utilities.
  /// </summary>
  /// <remarks>
  /// <para><see cref="Marshal.GetComErrorInfo"/>.</para>
  /// </remarks>
  public static class HCOMError
  {
    /// <summary>
    /// Retrieves COM error message for given HRESULT.
    /// </summary>
    /// <remarks>
    /// <para><see cref="Marshal.GetExceptionForHR(int)"/>.</para>
    /// </remarks>
    public static string HRToMessage(int errorCode)
    {
      // The unchecked cast reinterprets the bits so that negative int HRESULTs match the uint case
      // labels, e.g. -2147024891 becomes 0x80070005. A project-wide checked setting cannot make
      // this cast throw.
      uint errorCodeU32 = unchecked((uint)errorCode);

      // Default text for codes the switch does not list, e.g. 0x8000FFFF gives "Unknown error
      // 0x8000ffff." with eight lowercase hex digits.
      string message = String.Format("Unknown error 0x{0:x8}.", errorCodeU32);

      switch (errorCodeU32)
      {
        case 0x80080004:
          message = "Class not registered.";
          break;

        case 0x80010001:
          message = "Call failed.";
          break;

        case 0x800706BA:
          message = "The RPC server is unavailable.";
          break;

        case 0x80004001:
          message = "This function is not supported.";
          break;

        case 0x80070005:
          message = "Permission denied.";
          break;

        default:
          break;
      }

      return message;
    }

    /// <summary>
    /// Retrieves COM error message for given error information.
    /// </summary>
    /// <remarks>
    /// <para><see cref="Marshal.GetExceptionForHR(int, IntPtr)"/>.</para>
    /// </remarks>
    public static string HRToMessage(int errorCode, [HOptional] nint errorInfo)
    {
      return HRToMessage(errorCode);
    }

    /// <summary>
    /// These overloads compose message text only; the CreateOpFailedException overloads below build
    /// exceptions through HCOMExceptionCreator instead.
    /// </summary>
    public static string ComposeOpFailedErrorMessage(string functionName)
    {
      return HUIExceptionCreator.ComposeOpFailedErrorMessageWhileRetrievingCOMError(functionName);
    }

    public static string ComposeOpFailedErrorMessage(string functionName, [HOptional] string remarkMessage)
    {
      return HUIExceptionCreator.ComposeOpFailedErrorMessageWhileRetrievingCOMError(functionName, remarkMessage);
    }

    public static string ComposeOpFailedErrorMessageWithReturnCodeToken(string functionName, string returnCodeToken)
    {
      return HUIExceptionCreator.ComposeOpFailedErrorMessageWithCOMReturnCodeToken(functionName, returnCodeToken);
    }

    /// <summary>
    /// Unlike the overloads taking functionName, this one supplies the error code directly.
    /// </summary>
    public static HOperationFailedException CreateOpFailedException(int errorCode)
    {
      return HCOMExceptionCreator.Create(errorCode);
    }

    public static HOperationFailedException CreateOpFailedException(int errorCode, [HOptional] nint errorInfo)
    {
      return HCOMExceptionCreator.Create(errorCode, errorInfo);
    }

    public static HOperationFailedException CreateOpFailedException(string functionName)
    {
      return HCOMExceptionCreator.CreateWhileRetrievingCOMError(functionName);
    }

    public static HOperationFailedException CreateOpFailedException(string functionName,
      [HOptional] string remarkMessage)
    {
      return HCOMExceptionCreator.CreateWhileRetrievingCOMError(functionName, remarkMessage);
    }

    public static HOperationFailedException CreateOpFailedExceptionWithReturnCodeToken(
      string functionName, string returnCodeToken)
    {
      return HCOMExceptionCreator.CreateWithCOMReturnCodeToken(functionName, returnCodeToken);
    }

    public static HOperationFailedException CreateOpFailedException_CantObtainInterface(string interfaceName,
      int hResult)
    {
      // Builds the text "Can't obtain interface [name]." with no remark, and passes hResult
      // reinterpreted as uint so that a negative HRESULT keeps its bit pattern.
      return HCOMExceptionCreator.CreateWhileRetrievingCOMError($"Can't obtain interface [{interfaceName}].", null,
        unchecked((uint)hResult));
    }
  }
}
