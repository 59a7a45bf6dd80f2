/*
 * Builds EZeroValue from a format string with arguments, or from an inner exception whose message
 * becomes the new message.
 */
using System;
namespace bratalio {

public static class e_zero_value
{
  public static EZeroValue New(string messageFmt, params object[] args) => kernel.TX_args_ctor(new EZeroValue(String.Format(messageFmt,args),null));
  public static EZeroValue New(Exception error) => kernel.TX_args_ctor(new EZeroValue(error.Message,error));
} // e_zero_value

}
