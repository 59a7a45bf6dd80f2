#nullable enable
namespace DataHelpers.SQL
{
  using System.Data;
  using System.Data.SqlClient;
  using System.Threading.Tasks;

  /// <summary>
  /// Every method here owns the command it receives and disposes it when the method exits, whether
  /// it returns normally or throws.
  /// </summary>
  public static class HSqlCommandDispose
  {
    /// <summary>Executes SQL command <paramref name="command"/> and dispose it to release allocated resources.</summary>
    /// <param name="command">Commend to be executed.
    ///        The command will be disposed and will be completelly broken afterwards</param>
    /// <returns><see cref="SqlDataReader"/> for available result set.</returns>
    /// <seealso cref="SqlCommand.ExecuteReader()"/>
    public static SqlDataReader ExecuteReader([bratalio.reqAttribute] ref SqlCommand command) 
    {
      // Disposing the command after ExecuteReader returns leaves the reader open. Only the reader
      // then needs closing, which is the caller's job.
      using ( command )
        return command.ExecuteReader();
    }//ExecuteReader

    /// <summary>Executes SQL command with behavior <paramref name="behaviour"/> and dispose it
    ///          to release allocated resources.</summary>
    /// <param name="command">Commend to be executed.
    ///        The command will be disposed and will be completelly broken afterwards.</param>
    /// <param name="behaviour">Command behavior during execution.</param>
    /// <returns><see cref="SqlDataReader"/> for available result set.</returns>
    /// <seealso cref="SqlCommand.ExecuteReader(CommandBehavior)"/>
    public static SqlDataReader ExecuteReader([bratalio.reqAttribute, bratalio.reset_dispose] ref SqlCommand command, [bratalio.opt] CommandBehavior behaviour)
    {
      // Flags such as CommandBehavior.CloseConnection apply when the returned reader is closed,
      // not when the command is disposed.
      using ( command )
        return command.ExecuteReader(behaviour);
    }//ExecuteReader

    /// <summary>Executes <paramref name="command"/> and dispose it to release allocated resources.</summary>
    /// <param name="command">SQL command to be executed.
    ///              It will be disposed while current method exits either normally or throwing any exception.</param>
    /// <returns>Number of affected records.</returns>
    /// <seealso cref="SqlCommand.ExecuteNonQuery()"/>
    public static int ExecuteNonQuery([bratalio.reqAttribute, bratalio.reset_dispose] ref SqlCommand command)
    {
      // The caller's variable still refers to the disposed command after this call.
      using ( command )
        return command.ExecuteNonQuery();
    }//ExecuteNonQuery

    /// <summary>Executes <paramref name="command"/> and dispose it to release allocated resources.</summary>
    /// <param name="command">SQL command to be executed.</param>
    /// <returns><see cref="SqlDataReader"/> for result set.</returns>
    [System.Diagnostics.DebuggerStepThrough]
    public static async Task<SqlDataReader> ExecuteReader_A(SqlCommand command)
    {
      // The command is disposed only after the awaited execution finishes, so it stays alive while
      // the call is in flight.
      using ( command )
        return await command.ExecuteReaderAsync();
    }//ExecuteReader

    /// <summary>Executes <paramref name="command"/> and dispose it to release allocated resources.</summary>
    /// <param name="command">SQL command to be executed.</param>
    /// <param name="behaviour">Command behaviour while command executing.</param>
    /// <returns><see cref="SqlDataReader"/> for result set.</returns>
    [System.Diagnostics.DebuggerStepThrough]
    public static async Task<SqlDataReader> ExecuteReader_A([bratalio.for_dispose] SqlCommand command, [bratalio.opt] CommandBehavior behaviour)
    {
      // The behaviour is passed through unchanged to ExecuteReaderAsync.
      using ( command )
        return await command.ExecuteReaderAsync(behaviour);
    }//ExecuteReader

    /// <summary>Executes <paramref name="command"/> and dispose it to release allocated resources.</summary>
    /// <param name="command">SQL command to be executed.
    ///              It will be disposed while current method exits either normally or throwing any exception.</param>
    /// <returns>Number of affected records.</returns>
    /// <seealso cref="SqlCommand.ExecuteNonQueryAsync()"/>
    [System.Diagnostics.DebuggerStepThrough]
    public static async Task<int> ExecuteNonQuery_A([bratalio.for_dispose] SqlCommand command)
    {
      // The returned count comes from ExecuteNonQueryAsync.
      using ( command )
        return await command.ExecuteNonQueryAsync();
    }//ExecuteNonQueryAsync
  }// HSqlCommandDispose
}
