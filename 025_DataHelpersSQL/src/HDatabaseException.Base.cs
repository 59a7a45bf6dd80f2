namespace DataHelpers.SQL
{
  /// <summary>
  /// A database error of the library: the error that HDBExceptions, HDBExceptionsSP(Auto),
  /// HDbQuery.VerifyRSet and HDBExceptionCreator build (the latter through bratalio's e_impl, which
  /// creates it from a message, or from a message and the inner exception), and the base of
  /// HDatabaseException&lt;T&gt;.
  /// </summary>
  public class HDatabaseException : Exception
  {
    public HDatabaseException(string message) : base(message) { }
    public HDatabaseException(string message, Exception innerException) : base(message, innerException) { }
  }

  /// <summary>
  /// A stored procedure call that HSP found failed or inconsistent (no parameters, an error status,
  /// an error return value, a missing result set or output). The message is a format with its
  /// arguments, as HSP passes them.
  /// </summary>
  public class HSPCallException : HDatabaseException
  {
    public HSPCallException(string messageFmt, params object[] args) : base(str.FMT(messageFmt, args)) { }
  }
}
