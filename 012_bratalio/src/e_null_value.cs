/*
 * Builds ENullValue from a format string or an inner exception; not_null throws these when a
 * reference, IntPtr or Nullable holds nothing.
 */
using System;
namespace bratalio {

public static class e_null_value
{
  public static ENullValue New(string messageFmt, params object[] args) => kernel.TX_args_ctor(new ENullValue(String.Format(messageFmt,args),null));
  public static ENullValue New(Exception error) => kernel.TX_args_ctor(new ENullValue(error.Message,error));
} // e_null_value

}
