namespace DataHelpers.SQL
{
  /// <summary>
  /// How a stored procedure call result stands: Invalid until the call's result parameters (return
  /// value, status, message) have been taken in; Available afterwards. The HSPCommandResult*
  /// accessors read only an Available result.
  /// </summary>
  [h_db_orm_type]
  public enum HSPResultStateForm : int
  {
    Invalid = 0,
    Available
  }
}
