/*
 * Same factory pattern as e_argument, here for ArgumentNullException, with each result routed
 * through kernel.TX_args_ctor and returned to the caller.
 */
using System;
namespace bratalio {

public static class e_argument_null
{
  /// <summary>
  /// ArgumentNullException's two-string constructor takes the parameter name first and the message
  /// second, the reverse of ArgumentException. The null here means no parameter name.
  /// </summary>
  public static ArgumentNullException New(string message) => kernel.TX_args_ctor(new ArgumentNullException(null,message));
  public static ArgumentNullException New(string messageFmt, params object[] args) => kernel.TX_args_ctor(new ArgumentNullException(null,String.Format(messageFmt,args)));
  /// <summary>
  /// With an Exception, the (message, innerException) constructor is used: error's text becomes the
  /// message and error becomes the inner exception.
  /// </summary>
  public static ArgumentNullException New(Exception error) => kernel.TX_args_ctor(new ArgumentNullException(error.Message,error));


  public static ArgumentNullException NewWith(string paramName, string message) => kernel.TX_args_ctor(new ArgumentNullException(paramName,message));
  public static ArgumentNullException NewWith(string paramName, string messageFmt, params object[] args) => kernel.TX_args_ctor(new ArgumentNullException(paramName,String.Format(messageFmt,args)));
  public static ArgumentNullException NewWith(string paramName, Exception error) => kernel.TX_args_ctor(new ArgumentNullException(error.Message,error));


  public static ArgumentNullException NewX(string paramName, string message) => kernel.TX_args_ctor(new ArgumentNullException(paramName,message));
  public static ArgumentNullException NewX(string paramName, string messageFmt, params object[] args) => kernel.TX_args_ctor(new ArgumentNullException(paramName,String.Format(messageFmt,args)));
  public static ArgumentNullException NewX(string paramName, Exception error) => kernel.TX_args_ctor(new ArgumentNullException(error.Message,error));
} // e_argument_null
}
