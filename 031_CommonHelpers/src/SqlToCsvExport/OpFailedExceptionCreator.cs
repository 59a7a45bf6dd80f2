using System;
using CommonHelpers;

namespace SqlToCsvExport
{

public static class OpFailedExceptionCreator
{
  // NOTE: messageFmt - строка формата для String.Format()
  public static OperationFailedException Create(string messageFmt, params object[] parameters)
  {
    HArgChecking.VerifyNotNulls(messageFmt, parameters);
    // The placeholders in messageFmt must match the parameters, or String.Format throws a
    // FormatException.
    return new OperationFailedException(String.Format(messageFmt, parameters));
  }


  // NOTE: перегруженная версия, полезная при последующем пробросе исключения
  public static OperationFailedException Create(Exception error)
  {
    HArgChecking.VerifyNotNull(error);
    return new OperationFailedException(HException.GetErrorMessage(error));
  }


  // NOTE: перегруженная версия, для обобщённой реализации последующего проброса исключения
  public static void Do(Action action)
  {
    HArgChecking.VerifyNotNull(action);
    // Any exception from the action is rethrown as OperationFailedException carrying only its
    // message; the original exception is not attached as the inner exception.
    try { action.Invoke(); }
    catch (Exception err)  { throw Create(err); }
  }
}

}
