/*
 * Builds EAssertionFailed from a format string and arguments, or from an inner exception whose
 * message it reuses. The ops and val Strict lookups throw these on a miss.
 */
using System;
namespace bratalio {

public static class e_assertion_failed
{
  public static EAssertionFailed New(string messageFmt, params object[] args) => kernel.TX_args_ctor(new EAssertionFailed(String.Format(messageFmt,args),null));
  public static EAssertionFailed New(Exception error) => kernel.TX_args_ctor(new EAssertionFailed(error.Message,error));
} // e_assertion_failed
}
