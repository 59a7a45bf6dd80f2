/*
 * Exception whose message constructors normalize line breaks through HString.ConvertAsText: each
 * \n becomes Environment.NewLine and every \r is dropped.
 */
using System;
using CommonHelpers;

namespace SqlToCsvExport
{

public class OperationFailedException : Exception
{
  public OperationFailedException() { }


  public OperationFailedException(string message)
      : base(HString.ConvertAsText(message))
    { }


  public OperationFailedException(string message, Exception innerException)
    : base(HString.ConvertAsText(message), innerException)
    { }
}

}
