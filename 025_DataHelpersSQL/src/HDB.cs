#nullable enable
namespace DataHelpers.SQL
{
  using JetBrains.Annotations;
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;
  using System.Data.SqlClient;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using System.Threading.Tasks;
  using static ____Utilities;
  using static HDatabaseException;

  /// <summary>
  /// All members are static, and the only state is the shared command timeout.
  /// </summary>
  [SuppressMessage("ReSharper", "ArrangeStaticMemberQualifier")]
  /// <summary>Set of univirsal static Database Access Helpers.</summary>
  public static class HDB
  {
    #region Data Reading Tools
    /// <summary>Reads all <paramref name="dataReader"/> result set and transform it to <see cref="List<RSet_Item>"/>.</summary>
    /// <typeparam name="RSet_Item">Record type of <paramref name="dataReader"/> result set.</typeparam>
    /// <param name="dataReader">DB query result sourcr.</param>
    /// <returns>List that accumulate records from source result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static List<RSet_Item> RSetToList<RSet_Item>(SqlDataReader dataReader, bool closeReader = false)
      where RSet_Item : HIFromDataReaderItem, new()
    {
      // The reader advances only inside the current result set. NextResult is never called here,
      // so any later result sets remain unread.
      var list =  new List<RSet_Item>();
      // A single instance is created and FromDataReader is called on it for every row. An
      // implementation must therefore return a new object per row; if it returns itself, every
      // list entry is the same object holding the last row.
      var item =  new RSet_Item();
      while (dataReader.Read())
        list.Add(item.FromDataReader(dataReader));
      // The reader stays open unless closeReader is true, and the caller then owns closing it.
      if ( closeReader )
        dataReader.Close();
      return list;
    }//RSetToList

    /// <summary>Does <paramref name="command"/> and results transformed to <see cref="List<RSet_Item>"/>.</summary>
    /// <typeparam name="RSet_Item">Record type of <paramref name="command"/> result set.</typeparam>
    /// <param name="command">DB query to be executed.</param>
    /// <returns>List that accumulate records from result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static List<RSet_Item> DoReaderCommand<RSet_Item>(
      [bratalio.req]
      ref SqlCommand command
      ) where RSet_Item : HIFromDataReaderItem, new()
    {
      // The command is disposed when this block exits, even on exceptions. All rows are read into
      // the list before that happens.
      using (command!)
        return RSetToList<RSet_Item>(command!.ExecuteReader(), true);
    }//DoReaderCommand

    /// <summary>Does <paramref name="commandText"/> and results transformed to <see cref="List<RSet_Item>"/>.</summary>
    /// <typeparam name="RSet_Item">Record type of <paramref name="commandText"/> result set.</typeparam>
    /// <param name="connection"><see cref="SqlConnection"/> to be used for command executing.</param>
    /// <param name="commandText">DB query to be executed.</param>
    /// <returns>List that accumulate records from result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static List<RSet_Item> DoReaderCommand<RSet_Item>(SqlConnection connection, string commandText)
      where RSet_Item : HIFromDataReaderItem, new()
    {
      // commandText is used as given. No placeholders are expanded and no parameters are added.
      var command = CreateSPCommand(connection, commandText);
      return DoReaderCommand<RSet_Item>(ref command);
    }//DoReaderCommand

    /// <summary>Does <paramref name="commandText"/> and results transformed to <see cref="List<RSet_Item>"/>.</summary>
    /// <typeparam name="RSet_Item">Record type of <paramref name="commandText"/> result set.</typeparam>
    /// <param name="connection"><see cref="SqlConnection"/> to be used for command executing.</param>
    /// <param name="commandText">DB query to be executed.</param>
    /// <param name="sqlParams">SQL params for <paramref name="commandText"/> executing.</param>
    /// <returns>List that accumulate records from result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static List<RSet_Item> DoReaderCommand<RSet_Item>(SqlConnection connection,
      string commandText, params SqlParameter[] sqlParams)
    where RSet_Item : HIFromDataReaderItem, new()
    {
      var command = CreateSPCommand(connection, commandText, sqlParams);
      return DoReaderCommand<RSet_Item>(ref command);
    }//DoReaderCommand

    /// <summary>Does <paramref name="commandTextFmt"/> and results transformed to <see cref="List<RSet_Item>"/>.</summary>
    /// <typeparam name="RSet_Item">Record type of <paramref name="commandTextFmt"/> result set.</typeparam>
    /// <param name="connection"><see cref="SqlConnection"/> to be used for command executing.</param>
    /// <param name="commandTextFmt">DB query to be executed.</param>
    /// <returns>List that accumulate records from result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    /// <param name="commandTextFmt">DB query or SP call.
    ///          If <paramref name="commandTextFmt"/> contains no one space, it is considered as stored procedure name to be
    ///          called as: <code>EXEC stored-procedure-name [parameter,[parameter. ... parameter]].
    ///          Thus format string is prepared and required number of parameter placeholders will be added.</code>
    ///          Otherwice, the format string will be used as is.</param>
    /// <param name="args">DB query or SP call params.</param>
    /// <returns>List that accumulate records from result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static List<RSet_Item> DoReaderCommandFmt<RSet_Item>(SqlConnection connection, string commandTextFmt, params object[] args)
      where RSet_Item : HIFromDataReaderItem, new()
    {
      // The parameters built from args depend on the shape of the format string; see
      // CreateSPCommandFmt.
      var command = CreateSPCommandFmt(connection, commandTextFmt, args);
      return DoReaderCommand<RSet_Item>(ref command);
    }//DoReaderCommand

    /// <summary>Reads all <paramref name="dataReader"/> result set and transform it to <see cref="List<RSet_Item>"/>.</summary>
    /// <typeparam name="RSet_Item">Record type of <paramref name="dataReader"/> result set.</typeparam>
    /// <param name="dataReader">DB query result sourcr.</param>
    /// <returns>List that accumulate records from source result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static async Task<List<RSet_Item>> RSetToList_A<RSet_Item>(SqlDataReader dataReader, bool closeReader = false)
      where RSet_Item : HIFromDataReaderItem, new()
    {
      var list  =  new List<RSet_Item>();
      var item  =  new RSet_Item();
      // This is the asynchronous counterpart of RSetToList, with the same per-row rule for
      // FromDataReader and the same handling of closeReader.
      while (await dataReader.ReadAsync())
        list.Add(item.FromDataReader(dataReader));
      if ( closeReader )
        dataReader.Close();
      return list;
    }//RSetToList

    /// <summary>Does <paramref name="command"/> and results transformed to <see cref="List<RSet_Item>"/>.</summary>
    /// <typeparam name="RSet_Item">Record type of <paramref name="command"/> result set.</typeparam>
    /// <param name="command">DB query to be executed.</param>
    /// <returns>List that accumulate records from result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(SqlCommand command)
      where RSet_Item : HIFromDataReaderItem, new()
    {
      // ExecuteReader_A disposes the command once the reader has been obtained. The rows are read
      // only after that, and the reader is closed once they have been read.
      return await RSetToList_A<RSet_Item>(await HSqlCommandDispose.ExecuteReader_A(command), true);
    }//DoReaderCommand

    /// <summary>Does <paramref name="commandText"/> and results transformed to <see cref="List<RSet_Item>"/>.</summary>
    /// <typeparam name="RSet_Item">Record type of <paramref name="commandText"/> result set.</typeparam>
    /// <param name="connection"><see cref="SqlConnection"/> to be used for command executing.</param>
    /// <param name="commandText">DB query to be executed.</param>
    /// <returns>List that accumulate records from result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(SqlConnection connection, string commandText)
      where RSet_Item : HIFromDataReaderItem, new()
    {
      // If the command is created but its execution throws, disposal is still done by
      // ExecuteReader_A.
      var command = CreateSPCommand(connection, commandText);
      return await DoReaderCommand_A<RSet_Item>(command);
    }//DoReaderCommand

    /// <summary>Does <paramref name="commandText"/> and results transformed to <see cref="List<RSet_Item>"/>.</summary>
    /// <typeparam name="RSet_Item">Record type of <paramref name="commandText"/> result set.</typeparam>
    /// <param name="connection"><see cref="SqlConnection"/> to be used for command executing.</param>
    /// <param name="commandText">DB query to be executed.</param>
    /// <param name="sqlParams">SQL params for <paramref name="commandText"/> executing.</param>
    /// <returns>List that accumulate records from result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(SqlConnection connection,
      string commandText,
      params SqlParameter[] sqlParams
      ) where RSet_Item : HIFromDataReaderItem, new()
    {
      var command = CreateSPCommand(connection, commandText, sqlParams);
      return await DoReaderCommand_A<RSet_Item>(command);
    }//DoReaderCommand

    /// <summary>Does <paramref name="commandTextFmt"/> and results transformed to <see cref="List<RSet_Item>"/>.</summary>
    /// <typeparam name="RSet_Item">Record type of <paramref name="commandTextFmt"/> result set.</typeparam>
    /// <param name="connection"><see cref="SqlConnection"/> to be used for command executing.</param>
    /// <param name="commandTextFmt">DB query to be executed.</param>
    /// <returns>List that accumulate records from result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    /// <param name="commandTextFmt">DB query or SP call.
    ///          If <paramref name="commandTextFmt"/> contains no one space, it is considered as stored procedure name to be
    ///          called as: <code>EXEC stored-procedure-name [parameter,[parameter. ... parameter]].
    ///          Thus format string is prepared and required number of parameter placeholders will be added.</code>
    ///          Otherwice, the format string will be used as is.</param>
    /// <param name="args">DB query or SP call params.</param>
    /// <returns>List that accumulate records from result set. If received result set is empty,
    ///          an empty list will be returned.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static async Task<List<RSet_Item>> DoReaderCommandFmt_A<RSet_Item>(SqlConnection connection, string commandTextFmt, params object[] args)
      where RSet_Item : HIFromDataReaderItem, new()
    {
      var command = CreateSPCommandFmt(connection, commandTextFmt, args);
      return await DoReaderCommand_A<RSet_Item>(command);
    }//DoReaderCommandFmt
    #endregion

    #region DirectValue access helpers
    /// <summary>Helper that takes field value from <paramref name="dataReader"/> for field <paramref name="fieldName"/>
    ///          describing field index and associating field indexes <paramref name="fieldIndexer"/>.</summary>
    /// <typeparam name="T">Type of field to get</typeparam>
    /// <param name="dataReader">Source data reader.</param>
    /// <param name="fieldName">Source field name.</param>
    /// <param name="fieldIndexer">Source field indexer.</param>
    /// <param name="treatNullAsDefaultValue">
    /// If set <see langword="true"/>, <see langword="null"/> value will be processed
    /// as <see langword="default"/>(<typeparamref name="T"/>) as in to return value.
    /// Otherwice, <see langword="null"/> value will cause <see cref="GetFieldValue{T}(string, SqlDataReader, string, IDictionary{string, int})"/>
    /// to throw an exception.</param>
    /// <returns>Field value.</returns>
    [bratalio.opt_result]
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    public static T? GetFieldValue<T>
    (
    SqlDataReader dataReader,
    string fieldName, IDictionary<string, int> fieldIndexer,
    bool treatNullAsDefaultValue = false
    )
    {
      // The column value is wrapped in a throwaway SqlParameter so the same cast and DBNull
      // handling as output parameters applies. An empty procedure name means error data carries no
      // procedure.
      return GetOutputParameterValue<T>(string.Empty, new SqlParameter(fieldName, dataReader.GetValue(GetFieldIndex(dataReader, fieldName, fieldIndexer))), treatNullAsDefaultValue);
    }//GetFieldValue

    /// <summary>Get a field index for field <paramref name="fieldName"/> on data reader <paramref name="dataReader"/>
    ///          based on association <paramref name="fieldIndexer"/> of field name with its index.</summary>
    /// <param name="dataReader">Data reader to find field index for.</param>
    /// <param name="fieldName">The name of field to get index of field.</param>
    /// <param name="fieldIndexer">Association of fields names with field indexes.</param>
    /// <param name="throwIfNotFound">If set <c>true</c> and a field named <paramref name="fieldName"/> is not found on <paramref name="dataReader"/>
    //          then <see cref="GetFieldIndex(string, SqlDataReader, string, IDictionary{string, int}, bool)"/>
    //          will throw <see cref="IndexOutOfRangeException"/>; otherwice <see cref="GetFieldIndex(string, SqlDataReader, string, IDictionary{string, int}, bool)"/>
    //          will return -1.</param>
    /// <returns>Field index.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    [bratalio.opt_result, bratalio.opt_through_minus_1]
    public static int GetFieldIndex
    (
    SqlDataReader dataReader,
    string fieldName, IDictionary<string, int> fieldIndexer,
    bool throwIfNotFound = false
    )
    {
      // The field is found only through the fieldIndexer dictionary, so the dictionary's key
      // comparer decides whether names are case-sensitive.
      return GetFieldIndex(string.Empty, dataReader, fieldName, fieldIndexer, throwIfNotFound);
    }//GetFieldIndex

    /// <summary>
    /// The reader itself is never consulted; fieldIndexer must have been built for this exact
    /// result set. With throwIfNotFound left false, a missing name returns -1 rather than throwing.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    [bratalio.opt_result, bratalio.opt_through_minus_1]
    public static int GetFieldIndex
    (
    string procedureName,
    SqlDataReader dataReader,
    string fieldName, IDictionary<string, int> fieldIndexer,
    bool throwIfNotFound = false
    )
    {
      // An empty name is replaced so the error text below always has something to print.
      procedureName = procedureName.RV(string.Empty);
      if ( fieldIndexer.TryGetValue(fieldName, out var index) )
        return index;
      if ( !throwIfNotFound )
        return -1;
      // The exception carries fieldName and procedureName in Data, so handlers can read them
      // without parsing the message.
      throw HDBExceptionCreator
      .New("Failed to find field (column) named [%s] in the resultset of SP [%s].",
      fieldName.V('?'), procedureName.V('?')).WTTS()
      .WithData("fieldName", fieldName).WithData("procedureName", procedureName);
    }//GetFieldIndex

    /// <summary>Helper that takes return value from <paramref name="returnValueParam"/> for SP <paramref name="procedureName"/>.</summary>
    /// <param name="procedureName">Source SP name</param>
    /// <param name="returnValueParam">SP return value parameter.</param>
    /// <returns>SP return value.</returns>
    [UsedImplicitly, MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    [bratalio.opt_result]
    public static int GetSPReturnValue(string procedureName, SqlParameter returnValueParam)
    {
      // SqlClient fills a ReturnValue parameter with an int, so the unboxing cast to int matches
      // it.
      return GetOutputParameterValue<int>(procedureName, returnValueParam);
    }//GetSPReturnValue

    /// <summary>Helper that takes field value from <paramref name="dataReader"/> for field <paramref name="fieldName"/>
    ///          describing field index and associating field indexes <paramref name="fieldIndexer"/>.</summary>
    /// <typeparam name="T">Type of field to get</typeparam>
    /// <param name="procedureName">Name of SP that produced data reader for context reporting.</param>
    /// <param name="dataReader">Source data reader.</param>
    /// <param name="fieldName">Source field name.</param>
    /// <param name="fieldIndexer">Source field indexer.</param>
    /// <param name="treatNullAsDefaultValue">
    /// If set <see langword="true"/>, <see langword="null"/> value will be processed
    /// as <see langword="default"/>(<typeparamref name="T"/>) as in to return value.
    /// Otherwice, <see langword="null"/> value will cause <see cref="GetFieldValue{T}(string, SqlDataReader, string, IDictionary{string, int})"/>
    /// to throw an exception.</param>
    /// <returns>Field value.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    [bratalio.opt_result]
    public static T? GetFieldValue<T>
    (
    string procedureName,
    SqlDataReader dataReader,
    string fieldName, IDictionary<string, int> fieldIndexer,
    bool treatNullAsDefaultValue = false
    )
    {
      // procedureName is passed to both the index lookup and the cast, so either failure reports
      // which procedure produced the reader.
      return GetOutputParameterValue<T>(procedureName, new SqlParameter(fieldName, dataReader.GetValue(GetFieldIndex(procedureName, dataReader, fieldName, fieldIndexer))), treatNullAsDefaultValue);
    }//GetFieldValue

    /// <summary>Helper that takes output parameter <paramref name="parameter"/> value for SP <paramref name="procedureName"/>.</summary>
    /// <typeparam name="T">Type of parameter value to get</typeparam>
    /// <param name="procedureName">Source SP name</param>
    /// <param name="parameter">Target output parameter.</param>
    /// <param name="treatNullAsDefaultValue">
    /// If set <see langword="true"/>, <see langword="null"/> value will be processed
    /// as <see langword="default"/>(<typeparamref name="T"/>) as in to return value.
    /// Otherwice, <see langword="null"/> value will cause <see cref="GetOutputParameterValue{T}(string, SqlParameter, bool)"/>
    /// to throw an exception.</param>
    /// <returns>Field value.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    [bratalio.opt_result]
    public static T? GetOutputParameterValue<T>(
    string procedureName,
    SqlParameter parameter,
    bool treatNullAsDefaultValue = false
    )
    {
      // Null and DBNull are both treated as missing here. Without the flag, a DBNull value reaches
      // the cast below and fails.
      if ( treatNullAsDefaultValue && /*parameter.Value is null or DBNull */ parameter.Value.ADBNull() )
        return default;
      
      try
      {
        // This is an unboxing cast, so the stored type must match T exactly. For example, a boxed
        // long read as int throws InvalidCastException, and DBNull cannot be cast to int or to
        // string.
        return (T?)parameter.Value;
      }
      catch ( Exception error )
      {
        // Any cast failure is rethrown as HDatabaseException, with the original error inside it
        // and the procedure name in Data.
        throw HDBExceptionCreator.New(error).WithData("procedureName", procedureName);
      }
    }//GetOutputParameterValue<T>

    /// <summary>Helper that takes return value from <paramref name="returnValueParam"/> for SP <paramref name="procedureName"/>.</summary>
    /// <typeparam name="T">Type of value to return</typeparam>
    /// <param name="procedureName">Source SP name</param>
    /// <param name="returnValueParam">SP return value parameter.</param>
    /// <returns>SP return value.</returns>
    [MethodImpl(MethodImplOptions.AggressiveOptimization | MethodImplOptions.AggressiveInlining)]
    [bratalio.opt_result]
    public static T? GetSPReturnValue<T>(string procedureName, SqlParameter returnValueParam)
    {
      return GetOutputParameterValue<T>(procedureName, returnValueParam);
    }//GetSPReturnValue  
    #endregion

    #region Sql command helpers
    /// <summary>
    /// A single process-wide value, shared by every command created through this class and on every
    /// thread.
    /// </summary>
    private static int __CommandTimeout;
    /// <summary>
    /// Zero is the default. In SqlCommand, a timeout of zero means the command waits without limit.
    /// </summary>
    [UsedImplicitly, bratalio.def(0), bratalio.not_negative]
    public static int CommandTimeout
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.AggressiveOptimization)]
      get => __CommandTimeout;
      // Negative values are rejected and leave the previous value in place.
      set => __CommandTimeout = value >= 0 ? value : throw new ArgumentOutOfRangeException(nameof(CommandTimeout));
    }

    #region Non-Transactional
    /// <summary>Create SQL command with command text <paramref name="commandText"/>.</summary>
    /// <param name="connection">Connection to create a command for.</param>
    /// <param name="commandText">SQL command text.</param>
    /// <returns>Created SQL command.</returns>
    public static SqlCommand CreateSPCommand(SqlConnection connection, string commandText)
    {
        // Only the text and connection are set here, so CommandType keeps the SqlCommand default.
        var command       =  new SqlCommand(commandText, connection);
#pragma warning disable CA1416 // Validate platform compatibility
        // The timeout is read when the command is created; changing the static value later does
        // not affect commands that already exist.
        command.CommandTimeout  =  __CommandTimeout;
#pragma warning restore CA1416 // Validate platform compatibility
       return command;
    }//CreateSPCommand

    /// <summary>Create SQL command with command text <paramref name="commandText"/> and SQL parameters
    ///          <paramref name="sqlParams"/>.</summary>
    /// <param name="connection">Connection to create a command for.</param>
    /// <param name="commandText">SQL command text.</param>
    /// <param name="sqlParams">SQL command parameters.</param>
    /// <returns>Created SQL command.</returns>
    public static SqlCommand CreateSPCommand(SqlConnection connection, string commandText, params SqlParameter[] sqlParams)
    {
      // The same SqlParameter instance cannot belong to two commands at once, so the parameter
      // array cannot be reused while an earlier command still holds it.
      var command      =  CreateSPCommand(connection, commandText);
      command.Parameters.AddRange(sqlParams);
      return command;
    }//CreateSPCommand

    /// <summary>Create SQL command from format string <paramref name="commandTextFmt"/> and SQL parameters
    ///          <paramref name="args"/>.</summary>
    /// <param name="connection">Connection to create a command for.
    /// <param name="commandTextFmt">Format string to produce SQL command text.
    ///          If <paramref name="commandTextFmt"/> contains no one space, it is considered as stored procedure name to be called.
    ///          Thus format string is prepared and required number of parameter placeholders will be added.
    ///          Otherwice, the format string will be used as is.</param>
    /// <param name="args">SQL command parameters.</param>
    /// <returns>Created SQL command.</returns>
    public static SqlCommand CreateSPCommandFmt(SqlConnection connection, string commandTextFmt, params object[] args)
    {
      // PrepareSqlParams decides, from the format string, both the text handling and the
      // parameters that come from args.
      return CreateSPCommand(connection, commandTextFmt, SqlCommandHelpers.PrepareSqlParams(commandTextFmt, args));
    }//CreateSPCommandFmt
    #endregion

    #region With a transaction
    /// <summary>Create SQL command with command text <paramref name="commandText"/> as a part of transaction
    ///          <paramref name="transaction"/>.</summary>
    /// <param name="connection">Connection to create a command for.</param>
    /// <param name="transaction">Transaction to create a command for.</param>
    /// <param name="commandText">SQL command text.</param>
    /// <returns>Created SQL command.</returns>
    public static SqlCommand CreateSPCommandEx(SqlConnection connection, SqlTransaction transaction, string commandText)
    {
      // The transaction must belong to the same connection. SqlClient rejects the command at
      // execution time otherwise.
      var command         =  CreateSPCommand(connection, commandText);
      command.Transaction =  transaction;
      return command;
    }//CreateSPCommandEx

    /// <summary>Create SQL command with command text <paramref name="commandText"/> and SQL parameters
    ///          <paramref name="sqlParams"/> as a part of transaction
    ///          <paramref name="transaction"/>.</summary>
    /// <param name="connection">Connection to create a command for.</param>
    /// <param name="transaction">Transaction to create a command for.</param>
    /// <param name="commandText">SQL command text.</param>
    /// <param name="sqlParams">SQL command parameters.</param>
    /// <returns>Created SQL command.</returns>
    public static SqlCommand CreateSPCommandEx(SqlConnection connection,  SqlTransaction transaction, string commandText,
                                               params SqlParameter[] sqlParams)
    {
      // The parameters are added before the transaction is set; the order of these two steps has
      // no effect.
      var command      =  CreateSPCommand(connection, commandText, sqlParams);
      command.Transaction =  transaction;
      return command;
    }//CreateSPCommandEx

    /// <summary>Create SQL command with from format string <paramref name="commandTextFmt"/> and SQL parameters
    ///          <paramref name="args"/> as a part of transaction
    ///          <paramref name="transaction"/>.</summary>
    /// <param name="connection">Connection to create a command for.
    /// <param name="transaction">Transaction to create a command for.</param>
    /// <param name="commandTextFmt">Format string to produce SQL command text.
    ///          If <paramref name="commandTextFmt"/> contains no one space, it is considered as stored procedure name to be called.
    ///          Thus format string is prepared and required number of parameter placeholders will be added.
    ///          Otherwice, the format string will be used as is.</param>
    /// <param name="args">SQL command parameters.</param>
    /// <returns>Created SQL command.</returns>
    public static SqlCommand CreateSPCommandExFmt(SqlConnection connection, SqlTransaction transaction, string commandTextFmt,
                                                  params object[] args)
    {
      // Same as CreateSPCommandFmt, with the transaction attached afterward.
      var command      =  CreateSPCommandFmt(connection, commandTextFmt, args);
      command.Transaction =  transaction;
      return command;
    }//CreateSPCommandEx
    #endregion
    #endregion
  }// HDB
}
