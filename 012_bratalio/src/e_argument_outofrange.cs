/*
 * Same factory pattern as e_argument, here for ArgumentOutOfRangeException, with each result
 * routed through kernel.TX_args_ctor. arg_check_errors builds its zero, sign, range and bound
 * failures through NewWith.
 */
using System;
namespace bratalio {

public static class e_argument_outofrange
{
  /// <summary>
  /// As with ArgumentNullException, the two-string constructor is (paramName, message), so New
  /// passes null as the name.
  /// </summary>
  public static ArgumentOutOfRangeException New(string message) => kernel.TX_args_ctor(new ArgumentOutOfRangeException(null,message));
  public static ArgumentOutOfRangeException New(string messageFmt, params object[] args) => kernel.TX_args_ctor(new ArgumentOutOfRangeException(null,String.Format(messageFmt,args)));
  public static ArgumentOutOfRangeException New(Exception error) => kernel.TX_args_ctor(new ArgumentOutOfRangeException(error.Message,error));


  /// <summary>
  /// For example, NewWith("n", "{0}A positive number was expected", "[n] ") formats the text "[n] A
  /// positive number was expected" and sets ParamName to "n".
  /// </summary>
  public static ArgumentOutOfRangeException NewWith(string paramName, string message) => kernel.TX_args_ctor(new ArgumentOutOfRangeException(paramName,message));
  public static ArgumentOutOfRangeException NewWith(string paramName, string messageFmt, params object[] args) => kernel.TX_args_ctor(new ArgumentOutOfRangeException(paramName,String.Format(messageFmt,args)));
  public static ArgumentOutOfRangeException NewWith(string paramName, Exception error) => kernel.TX_args_ctor(new ArgumentOutOfRangeException(error.Message,error));


  public static ArgumentOutOfRangeException NewX(string paramName, string message) => kernel.TX_args_ctor(new ArgumentOutOfRangeException(paramName,message));
  public static ArgumentOutOfRangeException NewX(string paramName, string messageFmt, params object[] args) => kernel.TX_args_ctor(new ArgumentOutOfRangeException(paramName,String.Format(messageFmt,args)));
  public static ArgumentOutOfRangeException NewX(string paramName, Exception error) => kernel.TX_args_ctor(new ArgumentOutOfRangeException(error.Message,error));
} // e_argument_outofrange
}
