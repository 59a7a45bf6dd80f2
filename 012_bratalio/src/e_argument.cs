/*
 * Factories for ArgumentException. New takes a message, a format with arguments or an inner
 * exception; NewWith and NewX take the same plus paramName and have identical bodies. Every result
 * passes through kernel.TX_args_ctor, and the methods are declared to return the exception rather
 * than throw it.
 */
using System;
namespace bratalio {

public static class e_argument
{
  public static ArgumentException New(string message) => kernel.TX_args_ctor(new ArgumentException(message));
  /// <summary>
  /// String.Format runs inside the factory, so a malformed format string throws FormatException
  /// here instead of yielding the ArgumentException.
  /// </summary>
  public static ArgumentException New(string messageFmt, params object[] args) => kernel.TX_args_ctor(new ArgumentException(String.Format(messageFmt,args)));
  /// <summary>
  /// Copies error.Message as the new message and keeps error as InnerException.
  /// </summary>
  public static ArgumentException New(Exception error) => kernel.TX_args_ctor(new ArgumentException(error.Message,error));


  public static ArgumentException NewWith(string paramName, string message) => kernel.TX_args_ctor(new ArgumentException(message,paramName));
  public static ArgumentException NewWith(string paramName, string messageFmt, params object[] args) => kernel.TX_args_ctor(new ArgumentException(String.Format(messageFmt,args),paramName));
  public static ArgumentException NewWith(string paramName, Exception error) => kernel.TX_args_ctor(new ArgumentException(error.Message,paramName,error));


  public static ArgumentException NewX(string paramName, string message) => kernel.TX_args_ctor(new ArgumentException(message,paramName));
  public static ArgumentException NewX(string paramName, string messageFmt, params object[] args) => kernel.TX_args_ctor(new ArgumentException(String.Format(messageFmt,args),paramName));
  public static ArgumentException NewX(string paramName, Exception error) => kernel.TX_args_ctor(new ArgumentException(error.Message,paramName,error));
} // e_argument
}
