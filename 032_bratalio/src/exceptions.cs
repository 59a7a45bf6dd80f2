using System;
using System.ComponentModel;

namespace bratalio
{
  /// <summary>
  /// Result type of members that never return normally (fatal.RaiseError, assertion.FAIL,
  /// thread.Hang, …): it lets a caller write <c>throw fatal.RaiseError(…)</c> where the compiler
  /// wants a value or a throw.
  /// </summary>
  public class EFake : Exception
  {
    public EFake() : base("This code must never be reached.") { }

    /// <summary>The null instance a never-returning member "returns".</summary>
    public static EFake N => null;

    public static EFake New() => new EFake();
  }

  /// <summary>
  /// A system (Win32) error with its code; w32_error builds it. Without a code the calling
  /// thread's last error code is taken.
  /// </summary>
  public class ESystemError : Exception
  {
    public ESystemError() : this(w32_error.LastErrorCode) { }

    public ESystemError(string message) : this(message, w32_error.LastErrorCode) { }

    public ESystemError(uint errorCode) : this(CodeMessage(errorCode), errorCode) { }

    public ESystemError(string message, uint errorCode) : base(message.TXT())
    {
      ErrorCode = errorCode;
      HResult = unchecked((int)errorCode);
    }

    public uint ErrorCode { get; }

    public SystemErrorKind Kind => SystemErrorKind.Win32;

    private static string CodeMessage(uint errorCode) =>
      errorCode == 0 ? "success"
        : w32_error.NormalizeErrorMessage(new Win32Exception(unchecked((int)errorCode)).Message);
  }

  /// <summary>Builds the exception for a value that fails to parse.</summary>
  public static class e_parse_value
  {
    public static FormatException New(string messageFmt, params object[] args) =>
      e_impl<FormatException>.New(messageFmt, args);

    public static FormatException New(Exception error) => e_impl<FormatException>.New(error);
  }
}

namespace bratalio
{
  /// <summary>An operation that could not be carried out.</summary>
  public class EOperationFailed : Exception
  {
    public EOperationFailed() : base("Operation has failed.") { }
    public EOperationFailed(string message) : base(message.TXT()) { }
    public EOperationFailed(string message, Exception innerException) : base(message.TXT(), innerException) { }
  }

  /// <summary>A state the code does not expect.</summary>
  public class EUnexpected : Exception
  {
    public EUnexpected() : base("Unexpected state.") { }
    public EUnexpected(string message) : base(message.TXT()) { }
    public EUnexpected(string message, Exception innerException) : base(message.TXT(), innerException) { }
  }

  /// <summary>Something looked up by name or path was not found.</summary>
  public class ENotFound : Exception
  {
    public ENotFound() : base("Not found.") { }
    public ENotFound(string message) : base(message.TXT()) { }
    public ENotFound(string message, Exception innerException) : base(message.TXT(), innerException) { }
  }

  public static class e_operation_failed
  {
    public static EOperationFailed New(string messageFmt, params object[] args) =>
      e_impl<EOperationFailed>.New(messageFmt, args);

    public static EOperationFailed New(Exception error) => e_impl<EOperationFailed>.New(error);
  }

  public static class e_unexpected
  {
    public static EUnexpected New(string messageFmt, params object[] args) =>
      e_impl<EUnexpected>.New(messageFmt, args);

    public static EUnexpected New(Exception error) => e_impl<EUnexpected>.New(error);
  }
}
