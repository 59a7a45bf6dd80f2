/*
 * Turns Win32 error codes into exceptions and text. The CreateOpFailedException family hands
 * codes, Win32Exception instances or the last error to HWin32ExceptionCreator, and the
 * CreateException family builds plain Win32Exception objects. The remaining members read
 * Marshal.GetLastWin32Error or compose messages through HUIExceptionCreator.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace CommonHelpers
{
  public static class HWin32Error
  {
    [CLSCompliant(false)]
    public static HOperationFailedException CreateOpFailedException(uint errorCode)
    {
      return HWin32ExceptionCreator.CreateFromErrorCode(errorCode);
    }

    public static HOperationFailedException CreateOpFailedException(int errorCode)
    {
      return HWin32ExceptionCreator.CreateFromErrorCode(errorCode);
    }

    public static HOperationFailedException CreateOpFailedException(Win32Exception error)
    {
      return HWin32ExceptionCreator.Create(error);
    }

    public static HOperationFailedException CreateOpFailedExceptionFromLastError()
    {
      return HWin32ExceptionCreator.CreateFromLastError();
    }

    public static HOperationFailedException CreateOpFailedException(string functionName)
    {
      // The last error is read during this call, so the call must come straight after the failing
      // P/Invoke; any call in between that sets the last error replaces the code.
      return HWin32ExceptionCreator.CreateWhileRetrievingWin32Error(functionName, null, Marshal.GetLastWin32Error());
    }

    public static HOperationFailedException CreateOpFailedException(string functionName,
      [HOptional] string remarkMessage)
    {
      return HWin32ExceptionCreator.CreateWhileRetrievingWin32Error(functionName, remarkMessage,
        Marshal.GetLastWin32Error());
    }

    public static HOperationFailedException CreateOpFailedExceptionWithResultCodeToken(string functionName,
      string resultCodeToken)
    {
      return HWin32ExceptionCreator.CreateWithResultCodeToken(functionName, resultCodeToken);
    }

    [CLSCompliant(false)]
    public static Win32Exception CreateException(uint errorCode)
    {
      // The cast reinterprets the bits in the default unchecked context, e.g. 0x80004005 becomes
      // -2147467259.
      return new Win32Exception((int)errorCode);
    }

    [CLSCompliant(false)]
    public static Win32Exception CreateException(uint errorCode, string message)
    {
      return new Win32Exception((int)errorCode, message);
    }

    public static Win32Exception CreateException(int errorCode)
    {
      return new Win32Exception(errorCode);
    }

    public static Win32Exception CreateException(int errorCode, string message)
    {
      return new Win32Exception(errorCode, message);
    }

    public static Win32Exception CreateException(Win32Exception error)
    {
      // Returns a new instance with the same NativeErrorCode and Message, without the original's
      // stack trace or inner exception.
      return new Win32Exception(error.NativeErrorCode, error.Message);
    }

    public static Win32Exception CreateExceptionFromLastError()
    {
      return new Win32Exception(Marshal.GetLastWin32Error());
    }

    /// <remarks>
    /// <para><see cref="Marshal.GetLastWin32Error"/>.</para>
    /// </remarks>
    [CLSCompliant(false)]
    public static uint LastErrorCode
    {
      get
      {
        // The unchecked reinterpretation keeps codes with the high bit set intact, e.g.
        // -2147024891 reads as 0x80070005 (2147942405).
        return unchecked((uint)Marshal.GetLastWin32Error());
      }
    }

    public static string LastErrorMessage
    {
      get
      {
        // Win32Exception looks up the system's text for the code, so this reads the last error at
        // the moment of access.
        return new Win32Exception(Marshal.GetLastWin32Error()).Message;
      }
    }

    public static bool HasLastError
    {
      get
      {
        // Zero is the success code, so any nonzero last error counts.
        return (0 != Marshal.GetLastWin32Error());
      }
    }

    public static string NormalizeErrorMessage(string message)
    {
      // Trim removes leading and trailing whitespace, including any CR and LF at the end of system
      // message text.
      return message.Trim();
    }

    [CLSCompliant(false)]
    public static string ErrorCodeToMessage(uint errorCode)
    {
      // Uses the same bit reinterpretation as CreateException(uint) before the lookup.
      return new Win32Exception((int)errorCode).Message;
    }

    public static string ErrorCodeToMessage(int errorCode)
    {
      return new Win32Exception(errorCode).Message;
    }

    public static string ComposeOpFailedErrorMessage(string functionName)
    {
      return HUIExceptionCreator.ComposeOpFailedErrorMessageWhileRetrievingWin32Error(functionName);
    }

    public static string ComposeOpFailedErrorMessage(string functionName, [HOptional] string remarkMessage)
    {
      return HUIExceptionCreator.ComposeOpFailedErrorMessageWhileRetrievingWin32Error(functionName, remarkMessage);
    }

    public static string ComposeOpFailedErrorMessageWithResultCodeToken(string functionName, string resultCodeToken)
    {
      return HUIExceptionCreator.ComposeOpFailedErrorMessageWithWin32ResultCodeToken(functionName, resultCodeToken);
    }
  }
}
