using System;
using System.Reflection;
using CommonHelpers;

namespace TELRENEX
{
  /// <summary>
  /// Thrown by the ESC-checks of the circuit when an escape has been requested: it leaves the
  /// running circuit body, and UCircuit turns it into the result code -1.
  /// </summary>
  public class UEscapeException : HEscapeException
  {
    public string MethodTypeName { get; }
    public string MethodNameOrSignature { get; }

    public UEscapeException(MethodBase method)
      : this(method.DeclaringType?.Name ?? "?", method.Name) { }

    public UEscapeException(Type methodType, string methodNameOrSignature)
      : this(methodType.Name, methodNameOrSignature) { }

    protected UEscapeException(string methodTypeName, string methodNameOrSignature)
      : base($"Escape from: [{methodTypeName}] {methodNameOrSignature}.")
    {
      MethodTypeName = methodTypeName;
      MethodNameOrSignature = methodNameOrSignature;
    }
  }

  /// <summary>
  /// The escape exception of a method known by its type name only.
  /// </summary>
  public class UEscapeExceptionTN : UEscapeException
  {
    public UEscapeExceptionTN(string methodTypeName, string methodNameOrSignature)
      : base(methodTypeName, methodNameOrSignature) { }
  }
}
