/*
 * Builds EGenericType from a format string or an inner exception; gtype_check_errors and bitwise's
 * generic dispatch use it to reject an unsupported type.
 */
using System;
namespace bratalio {

public static class e_generic_type
{
  public static EGenericType New(string messageFmt, params object[] args) => kernel.TX_args_ctor(new EGenericType(String.Format(messageFmt,args),null));
  public static EGenericType New(Exception error) => kernel.TX_args_ctor(new EGenericType(error.Message,error));
} // e_generic_type
}
