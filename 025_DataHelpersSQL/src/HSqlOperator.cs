#nullable enable
namespace DataHelpers.SQL
{
  using System.Data;
  using System.Data.SqlClient;
  using System.Diagnostics.CodeAnalysis;
  using System.Threading.Tasks;

  /// <summary>
  /// Instance-based counterpart of HDB. Every command is created on Connection and gets this
  /// instance's CommandTimeout.
  /// </summary>
  [bratalio.volatile_accessAttribute]
  public class HSqlOperator
  {
    /// <summary>Provides access to protected fields to inheritants must provide.</summary>
    public SqlConnection Connection => default!;
    /// <summary>Provides access to protected fields to inheritants must provide.</summary>
    [bratalio.def(0)]
    public int CommandTimeout { get; set; }

    #region Execute(sync)
    /// <summary>Prepares a non-query command with text <paramref name="commandText"/> and
    ///          synchrnously executes the command to update DB.</summary>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns>Number of affected records.</returns>
    public int ExecuteNonQuery(string commandText)
    {
      // The command is kept in a local variable only because HSqlCommandDispose takes it by ref.
      // That call disposes it.
      var command = PrepareCommand(commandText);
      return HSqlCommandDispose.ExecuteNonQuery(ref command);
    }

    /// <summary>Prepares a non-query command with text <paramref name="commandText"/> and
    ///          synchrnously executes the command to update DB. Connection is the same as was used
    //           at preparation.</summary>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters to be added to command after preparation.</param>
    /// <returns>Number of affected records.</returns>
    public int ExecuteNonQuery(string commandText, params SqlParameter[] sqlParams)
    {
      // The command is disposed even if execution throws.
      var command = PrepareCommand(commandText, sqlParams);
      return HSqlCommandDispose.ExecuteNonQuery(ref command);
    }

    /// <summary>Prepares a non-query command with text <paramref name="commandTextFmt"/> and
    ///          synchrnously executes the command to update DB.</summary>
    /// <param name="commandTextFmt">Command text to execute.</param>
    /// <param name="args">Command parameters to be added to command after preparation.</param>
    /// <returns>Number of affected records.</returns>
    public int ExecuteNonQueryFmt(string commandTextFmt, params object[] args)
    {
      // The format string and args go through PrepareSqlParams, the same path HDB uses.
      var command = PrepareCommandFmt(commandTextFmt, args);
      return HSqlCommandDispose.ExecuteNonQuery(ref command);
    }

    /// <summary>Prepares a non-query command with text <paramref name="commandText"/> as a part
    ///          of transaction <paramref name="transaction"/> and synchrnously executes the command
    //           to update DB.</summary>
    /// <param name="transaction">Transaction to prepare and execute command within.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns>Number of affected records.</returns>
    public int ExecuteNonQuery(SqlTransaction transaction, string commandText)
    {
      // The transaction must belong to Connection.
      var command = PrepareCommand(transaction, commandText);
      return HSqlCommandDispose.ExecuteNonQuery(ref command);
    }

    /// <summary>Prepares a non-query command with text <paramref name="commandText"/> as a part
    ///          of transaction <paramref name="transaction"/> and synchrnously executes the command
    ///          to update DB.</summary>
    /// <param name="transaction">Transaction to prepare and execute command within.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters to be added to command after preparation.</param>
    /// <returns>Number of affected records.</returns>
    public int ExecuteNonQuery(SqlTransaction transaction, string commandText, params SqlParameter[] sqlParams)
    {
      // Same as the overload without sqlParams, plus the parameters.
      var command = PrepareCommand(transaction, commandText, sqlParams);
      return HSqlCommandDispose.ExecuteNonQuery(ref command);
    }

    /// <summary>Prepares a non-query command with text <paramref name="commandText"/> as a part
    ///          of transaction <paramref name="transaction"/> and synchrnously executes the command
    ///          to update DB.</summary>
    /// <param name="transaction">Transaction to prepare and execute command within.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="args">Command parameters to be added to command after preparation.</param>
    /// <returns>Number of affected records.</returns>
    public int ExecuteNonQueryFmt(SqlTransaction transaction, string commandText, params object[] args)
    {
      // The transaction is attached after the command has been built from the format string.
      var command = PrepareCommandFmt(transaction, commandText, args);
      return HSqlCommandDispose.ExecuteNonQuery(ref command);
    }
    #endregion

    #region Execute(async.)
    /// <summary>Prepares a non-query command with text <paramref name="commandText"/> and
    ///          asynchrnously executes the command to update DB.</summary>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns>Number of affected records.</returns>
    public Task<int> ExecuteNonQuery_A(string commandText) => HSqlCommandDispose.ExecuteNonQuery_A(PrepareCommand(commandText));

    /// <summary>Prepares a non-query command with text <paramref name="commandText"/> and
    ///          asynchrnously executes the command to update DB. Connection is the same as was used
    //           at preparation.</summary>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters to be added to command after preparation.</param>
    /// <returns>Number of affected records.</returns>
    public Task<int> ExecuteNonQuery_A(string commandText, params SqlParameter[] sqlParams) => HSqlCommandDispose.ExecuteNonQuery_A(PrepareCommand(commandText, sqlParams));

    /// <summary>Prepares a non-query command with text <paramref name="commandTextFmt"/> and
    ///          asynchrnously executes the command to update DB.</summary>
    /// <param name="commandTextFmt">Command text to execute.</param>
    /// <param name="args">Command parameters to be added to command after preparation.</param>
    /// <returns>Number of affected records.</returns>
    public Task<int> ExecuteNonQueryFmt_A(string commandTextFmt, params object[] args) => HSqlCommandDispose.ExecuteNonQuery_A(PrepareCommandFmt(commandTextFmt, args));

    /// <summary>Prepares a non-query command with text <paramref name="commandText"/> as a part
    ///          of transaction <paramref name="transaction"/> and asynchrnously executes the command
    //           to update DB.</summary>
    /// <param name="transaction">Transaction to prepare and execute command within.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns>Number of affected records.</returns>
    public async Task<int> ExecuteNonQuery_A(SqlTransaction transaction, string commandText) => await HSqlCommandDispose.ExecuteNonQuery_A(PrepareCommand(transaction, commandText));

    /// <summary>Prepares a non-query command with text <paramref name="commandText"/> as a part
    ///          of transaction <paramref name="transaction"/> and asynchrnously executes the command
    ///          to update DB.</summary>
    /// <param name="transaction">Transaction to prepare and execute command within.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters to be added to command after preparation.</param>
    /// <returns>Number of affected records.</returns>
    public async Task<int> ExecuteNonQuery_A(SqlTransaction transaction, string commandText, params SqlParameter[] sqlParams) => await HSqlCommandDispose.ExecuteNonQuery_A(PrepareCommand(transaction, commandText, sqlParams));

    /// <summary>Prepares a non-query command with text <paramref name="commandTextFmt"/> as a part
    ///          of transaction <paramref name="transaction"/> and asynchrnously executes the command
    ///          to update DB.</summary>
    /// <param name="transaction">Transaction to prepare and execute command within.</param>
    /// <param name="commandTextFmt">Command text to execute.</param>
    /// <param name="args">Command parameters to be added to command after preparation.</param>
    /// <returns>Number of affected records.</returns>
    public Task<int> ExecuteNonQueryFmt_A(SqlTransaction transaction, string commandTextFmt, params object[] args) => HSqlCommandDispose.ExecuteNonQuery_A(PrepareCommandFmt(transaction, commandTextFmt, args));
    #endregion

    #region ExecuteReader(sync)
    /// <summary>Prepares a command with text <paramref name="commandText"/> and synchrnously executes the command. Connection is the same as was used
    ///          at preparation.</summary>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReader(string commandText)
    {
      // The command is disposed before the reader is returned. The caller must close the reader.
      var command = PrepareCommand(commandText);
      return HSqlCommandDispose.ExecuteReader(ref command);
    }
    /// <summary>Prepares a command with text <paramref name="commandText"/> and synchrnously executes the command. Connection is the same as was used
    ///          at preparation.</summary>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters to be added to command after preparation.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReader(string commandText, params SqlParameter[] sqlParams)
    {
      // sqlParams become attached to the command, so they cannot be reused while another command
      // still holds them.
      var command = PrepareCommand(commandText, sqlParams);
      return HSqlCommandDispose.ExecuteReader(ref command);
    }
    /// <summary>Prepares a command with text <paramref name="commandTextFmt"/> and synchrnously executes the command. Connection is the same as was used
    ///          at preparation.</summary>
    /// <param name="commandTextFmt">Command text to execute.</param>
    /// <param name="args">Command parameters to be added to command after preparation.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReaderFmt(string commandTextFmt, params object[] args)
    {
      // The caller owns the returned reader.
      var command = PrepareCommandFmt(commandTextFmt, args);
      return HSqlCommandDispose.ExecuteReader(ref command);
    }

    /// <summary>Prepares a command with text <paramref name="commandText"/> as a part of transaction
    ///          <paramref name="transaction"/> and synchrnously executes the command. </summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReader(SqlTransaction transaction, string commandText)
    {
      // The reader runs inside the transaction, and the transaction cannot be committed while this
      // reader is still open on the connection.
      var command = PrepareCommand(transaction, commandText);
      return HSqlCommandDispose.ExecuteReader(ref command);
    }
    /// <summary>Prepares a command with text <paramref name="commandText"/> as a part of transaction
    ///          <paramref name="transaction"/> and synchrnously executes the command.</summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReader(SqlTransaction transaction, string commandText, params SqlParameter[] sqlParams)
    {
      // Same as the overload above, plus the parameters.
      var command = PrepareCommand(transaction, commandText, sqlParams);
      return HSqlCommandDispose.ExecuteReader(ref command);
    }
    /// <summary>Prepares a command with text <paramref name="commandText"/> as a part of transaction
    ///          <paramref name="transaction"/> and synchrnously executes the command.</summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="args">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReaderFmt(SqlTransaction transaction, string commandText, params object[] args)
    {
      // The Fmt form with a transaction; the caller closes the reader.
      var command = PrepareCommandFmt(transaction, commandText, args);
      return HSqlCommandDispose.ExecuteReader(ref command);
    }

    /// <summary>Prepares a command with text <paramref name="commandText"/> with SQL reader behaviour <paramref name="behaviour"/> 
    ///          and synchrnously executes the command.</summary>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReader([bratalio.opt] CommandBehavior behaviour, string commandText)
    {
      // Behaviour flags such as CloseConnection take effect when the caller closes the reader.
      var command = PrepareCommand(commandText);
      return HSqlCommandDispose.ExecuteReader(ref command, behaviour);
    }
    /// <summary>Prepares a command with text <paramref name="commandText"/> with SQL reader behaviour <paramref name="behaviour"/> 
    ///          and synchrnously executes the command.</summary>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReader([bratalio.opt] CommandBehavior behaviour, string commandText, params SqlParameter[] sqlParams)
    {
      // The behaviour is applied at execution, not when the command is prepared.
      var command = PrepareCommand(commandText, sqlParams);
      return HSqlCommandDispose.ExecuteReader(ref command, behaviour);
    }
    /// <summary>Prepares a command with text <paramref name="commandTextFmt"/> with SQL reader behaviour <paramref name="behaviour"/> 
    ///          and synchrnously executes the command.</summary>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandTextFmt">Command text to execute.</param>
    /// <param name="args">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReaderFmt([bratalio.opt] CommandBehavior behaviour, string commandTextFmt, params object[] args)
    {
      // The format string, behaviour and args are combined as in the other Fmt overloads.
      var command = PrepareCommandFmt(commandTextFmt, args);
      return HSqlCommandDispose.ExecuteReader(ref command, behaviour);
    }

    /// <summary>Prepares a command with text <paramref name="commandText"/> as a part of transaction <paramref name="transaction"/>
    ///          with SQL reader behaviour <paramref name="behaviour"/> and synchrnously executes the command.</summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReader(SqlTransaction transaction, [bratalio.opt] CommandBehavior behaviour, string commandText)
    {
      // The transaction is attached during preparation, and the behaviour is supplied at
      // execution.
      var command = PrepareCommand(transaction, commandText);
      return HSqlCommandDispose.ExecuteReader(ref command, behaviour);
    }
    /// <summary>Prepares a command with text <paramref name="commandText"/> as a part of transaction <paramref name="transaction"/>
    ///          with SQL reader behaviour <paramref name="behaviour"/> and synchrnously executes the command.</summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReader(SqlTransaction transaction, [bratalio.opt] CommandBehavior behaviour, string commandText, params SqlParameter[] sqlParams)
    {
      // The parameters are added before the transaction is attached.
      var command = PrepareCommand(transaction, commandText, sqlParams);
      return HSqlCommandDispose.ExecuteReader(ref command, behaviour);
    }
    /// <summary>Prepares a command with text <paramref name="commandTextFmt"/> as a part of transaction <paramref name="transaction"/>
    ///          with SQL reader behaviour <paramref name="behaviour"/> and synchrnously executes the command.</summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandTextFmt">Command text to execute.</param>
    /// <param name="args">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public SqlDataReader ExecuteReaderFmt(SqlTransaction transaction, [bratalio.opt] CommandBehavior behaviour, string commandTextFmt, params object[] args)
    {
      // The command is disposed after the reader is created.
      var command = PrepareCommandFmt(transaction, commandTextFmt, args);
      return HSqlCommandDispose.ExecuteReader(ref command, behaviour);
    }
    #endregion

    #region PrepareCommand
    /// <summary>Prepares a command with text <paramref name="commandText"/> on <see cref="Connection"/>
    ///          with timeout <see cref="CommandTimeout"/>.</summary>
    /// <param name="commandText">Command text.</param>
    /// <returns>Prepared command.</returns>
    public SqlCommand PrepareCommand(string commandText)
    {
      // HDB sets the static timeout first. The next line replaces it, so only this instance's
      // CommandTimeout takes effect.
      var command             =  HDB.CreateSPCommand(Connection, commandText);
      command.CommandTimeout  =  CommandTimeout;
      return command;
    }
    /// <summary>Prepares a command with text <paramref name="commandText"/> and parameters <paramref name="sqlParams"/>.</summary>
    /// <param name="commandText">Command text.</param>
    /// <param name="sqlParams">Command parameters.</param>
    /// <returns>Prepared command.</returns>
    public SqlCommand PrepareCommand(string commandText, params SqlParameter[] sqlParams)
    {
      // The timeout is set in the called overload before the parameters are added.
      var command = PrepareCommand(commandText);
      HSqlCommand.AddParameters(command, sqlParams);
      return command;
    }
    /// <summary>Prepares a command from format string <paramref name="commandTextFmt"/> and parameters <paramref name="args"/>.</summary>
    /// <param name="commandTextFmt">Format string to produce command text.</param>
    /// <param name="args">Command parameters.</param>
    /// <returns>Prepared command.</returns>
    public SqlCommand PrepareCommandFmt(string commandTextFmt, params object[] args)
    {
      // The command text passed on is the format string itself; only the parameters are derived
      // from args.
      return PrepareCommand(commandTextFmt, SqlCommandHelpers.PrepareSqlParams(commandTextFmt, args));
    }
    /// <summary>Prepares a command with text <paramref name="commandText"/> as a part of transaction <paramref name="transaction"/>.</summary>
    /// <param name="transaction">Transaction to prepare command within.</param>
    /// <param name="commandText">Command text.</param>
    /// <returns>Prepared command.</returns>
    public SqlCommand PrepareCommand(SqlTransaction transaction, string commandText)
    {
      // Every transactional overload sets the transaction last, after the text, timeout and
      // parameters are in place.
      var command         =  PrepareCommand(commandText);
      command.Transaction =  transaction;
      return command;
    }
    /// <summary>Prepares a command with text <paramref name="commandText"/> and parameters <paramref name="sqlParams"/>
    ///          as a part of transaction <paramref name="transaction"/>.</summary>
    /// <param name="transaction">Transaction to prepare command within.</param>
    /// <param name="commandText">Command text.</param>
    /// <param name="sqlParams">Command parameters.</param>
    /// <returns>Prepared command.</returns>
    public SqlCommand PrepareCommand(SqlTransaction transaction, string commandText, params SqlParameter[] sqlParams)
    {
      // The transaction must belong to Connection.
      var command         =  PrepareCommand(commandText, sqlParams);
      command.Transaction =  transaction;
      return command;
    }
    /// <summary>Prepares a command from format string <paramref name="commandTextFmt"/> and parameters <paramref name="args"/>
    ///          as a part of transaction <paramref name="transaction"/>.</summary>
    /// <param name="transaction">Transaction to prepare command within.</param>
    /// <param name="commandTextFmt">Format string to produce command text.</param>
    /// <param name="args">Command parameters.</param>
    /// <returns>Prepared command.</returns>
    public SqlCommand PrepareCommandFmt(SqlTransaction transaction, string commandTextFmt, params object[] args)
    {
      // The transaction is attached to the command built from the format string.
      var command         =  PrepareCommandFmt(commandTextFmt, args);
      command.Transaction =  transaction;
      return command;
    }
    #endregion

    #region ExecuteReader(async.)
    /// <summary>Prepares a command with text <paramref name="commandText"/> and asynchrnously executes the command. Connection is the same as was used
    ///          at preparation.</summary>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public Task<SqlDataReader> ExecuteReader_A(string commandText) => HSqlCommandDispose.ExecuteReader_A(PrepareCommand(commandText));
    /// <summary>Prepares a command with text <paramref name="commandText"/> and asynchrnously executes the command. Connection is the same as was used
    ///          at preparation.</summary>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters to be added to command after preparation.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public Task<SqlDataReader> ExecuteReader_A(string commandText, params SqlParameter[] sqlParams) => HSqlCommandDispose.ExecuteReader_A(PrepareCommand(commandText, sqlParams));
    /// <summary>Prepares a command with text <paramref name="commandTextFmt"/> and asynchrnously executes the command. Connection is the same as was used
    ///          at preparation.</summary>
    /// <param name="commandTextFmt">Command text to execute.</param>
    /// <param name="args">Command parameters to be added to command after preparation.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.></returns>
    public Task<SqlDataReader> ExecuteReaderFmt_A(string commandTextFmt, params object[] args) => HSqlCommandDispose.ExecuteReader_A(PrepareCommandFmt(commandTextFmt, args));

    /// <summary>Prepares a command with text <paramref name="commandText"/> as a part of transaction
    ///          <paramref name="transaction"/> and asynchrnously executes the command. </summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public Task<SqlDataReader> ExecuteReader_A(SqlTransaction transaction, string commandText) => HSqlCommandDispose.ExecuteReader_A(PrepareCommand(transaction, commandText));
    /// <summary>Prepares a command with text <paramref name="commandText"/> as a part of transaction
    ///          <paramref name="transaction"/> and asynchrnously executes the command.</summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.></returns>
    public Task<SqlDataReader> ExecuteReader_A(SqlTransaction transaction, string commandText, params SqlParameter[] sqlParams) => HSqlCommandDispose.ExecuteReader_A(PrepareCommand(transaction, commandText, sqlParams));
    /// <summary>Prepares a command with text <paramref name="commandTextFmt"/> as a part of transaction
    ///          <paramref name="transaction"/> and asynchrnously executes the command.</summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="commandTextFmt">Command text to execute.</param>
    /// <param name="args">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.></returns>
    public Task<SqlDataReader> ExecuteReaderFmt_A(SqlTransaction transaction, string commandTextFmt, params object[] args) => HSqlCommandDispose.ExecuteReader_A(PrepareCommandFmt(transaction, commandTextFmt, args));
    
    /// <summary>Prepares a command with text <paramref name="commandText"/> with SQL reader behaviour <paramref name="behaviour"/> 
    ///          and asynchrnously executes the command.</summary>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public Task<SqlDataReader> ExecuteReader_A([bratalio.opt] CommandBehavior behaviour, string commandText) => HSqlCommandDispose.ExecuteReader_A(PrepareCommand(commandText), behaviour);
    /// <summary>Prepares a command with text <paramref name="commandText"/> with SQL reader behaviour <paramref name="behaviour"/> 
    ///          and asynchrnously executes the command.</summary>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.></returns>
    public Task<SqlDataReader> ExecuteReader_A([bratalio.opt] CommandBehavior behaviour, string commandText, params SqlParameter[] sqlParams) => HSqlCommandDispose.ExecuteReader_A(PrepareCommand(commandText, sqlParams), behaviour);
    /// <summary>Prepares a command with text <paramref name="commandTextFmt"/> with SQL reader behaviour <paramref name="behaviour"/> 
    ///          and asynchrnously executes the command.</summary>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandTextFmt">Command text to execute.</param>
    /// <param name="args">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.></returns>
    public Task<SqlDataReader> ExecuteReaderFmt_A([bratalio.opt] CommandBehavior behaviour, string commandTextFmt, params object[] args) => HSqlCommandDispose.ExecuteReader_A(PrepareCommandFmt(commandTextFmt, args), behaviour);

    /// <summary>Prepares a command with text <paramref name="commandText"/> as a part of transaction <paramref name="transaction"/>
    ///          with SQL reader behaviour <paramref name="behaviour"/> and asynchrnously executes the command.</summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    [System.Diagnostics.DebuggerStepThrough]
    public async Task<SqlDataReader> ExecuteReader_A(SqlTransaction transaction, [bratalio.opt] CommandBehavior behaviour, string commandText) => await HSqlCommandDispose.ExecuteReader_A(PrepareCommand(transaction, commandText), behaviour);
    /// <summary>Prepares a command with text <paramref name="commandText"/> as a part of transaction <paramref name="transaction"/>
    ///          with SQL reader behaviour <paramref name="behaviour"/> and asynchrnously executes the command.</summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandText">Command text to execute.</param>
    /// <param name="sqlParams">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    [System.Diagnostics.DebuggerStepThrough]
    public async Task<SqlDataReader> ExecuteReader_A(SqlTransaction transaction, [bratalio.opt] CommandBehavior behaviour, string commandText, params SqlParameter[] sqlParams) => await HSqlCommandDispose.ExecuteReader_A(PrepareCommand(transaction, commandText, sqlParams), behaviour);
    /// <summary>Prepares a command with text <paramref name="commandTextFmt"/> as a part of transaction <paramref name="transaction"/>
    ///          with SQL reader behaviour <paramref name="behaviour"/> and asynchrnously executes the command.</summary>
    /// <param name="transaction">Transaction to execute command within.</param>
    /// <param name="behaviour">SQL reader behaviour.</param>
    /// <param name="commandTextFmt">Command text to execute.</param>
    /// <param name="args">Command parameters.</param>
    /// <returns><see cref="SqlDataReader"/> for executed command result set.</returns>
    public Task<SqlDataReader> ExecuteReaderFmt_A(SqlTransaction transaction, [bratalio.opt] CommandBehavior behaviour, string commandTextFmt, params object[] args) => HSqlCommandDispose.ExecuteReader_A(PrepareCommandFmt(transaction, commandTextFmt, args), behaviour);
    #endregion 
  }// HSqlOperator
}
