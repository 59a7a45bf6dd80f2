/*
 * Generic HDatabaseException subclass whose type argument appears nowhere in its body; its
 * constructors forward a message and inner exception, or nulls, to the base.
 */
#nullable enable
namespace DataHelpers.SQL
{
  using System;
  public class HDatabaseException<T> : HDatabaseException
  {
    public HDatabaseException() : base(null, null) { }
    public HDatabaseException(string message) : base(message, null) { }
    public HDatabaseException(string message, Exception innerException) : base(message, innerException) { }
  }//class HDatabaseException<T>
}
