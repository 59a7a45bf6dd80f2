/*
 * Builds InvalidOperationException from a format or an inner exception. The Do family runs a
 * delegate through kernel.Catch or kernel.Catch_A, with New(Exception) as the wrap argument.
 */
using System;
using System.Threading.Tasks;

namespace bratalio {

public static class e_invalid_operation 
{
  public static InvalidOperationException New(string messageFmt, params object[] args) => kernel.TX_args_ctor(new InvalidOperationException(String.Format(messageFmt,args),null));
  /// <summary>
  /// Takes the inner exception's message as its own and keeps the original as InnerException.
  /// </summary>
  public static InvalidOperationException New(Exception error) => kernel.TX_args_ctor(new InvalidOperationException(error.Message,error));
  public static void Do(Action action) => kernel.Catch(action,wrap: e_invalid_operation.New);
  public static R Do<R>(Func<R> function) => kernel.Catch(function,wrap: e_invalid_operation.New);
  public static Task Do_A(Func<Task> actionA) => kernel.Catch_A(actionA,wrap: e_invalid_operation.New);
  public static Task<R> Do_A<R>(Func<Task<R>> functionA) => kernel.Catch_A(functionA,wrap: e_invalid_operation.New);

} // e_invalid_operation
}
