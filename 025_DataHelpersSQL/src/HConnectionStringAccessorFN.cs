namespace DataHelpers.SQL
{
  /// <summary>
  /// Gives the connection string that HQueryExecContextBase and HOuterConnection open their
  /// connections with (set once through HQueryExecContextBase.ConnectionStringAccessor).
  /// </summary>
  [h_db_orm_type]
  public delegate string HConnectionStringAccessorFN();
}
