/*
 * The static query helpers run against the current async-flow context. Each one ensures the
 * context's owned connection is open, obtains a SqlDataReader from a SqlCommand or from command
 * text via HSqlOperator, and scans it into a list. One new RSet_Item is added per row read. During
 * a scan, the reader is stored in the context's _dataReader, so DataReader is readable by code
 * running meanwhile, and it is cleared afterwards. Synchronous and _A async variants follow the
 * same sequence, differing only in Open/Read versus their Async forms. The remaining members
 * expose the shared connection-string accessor and the per-context fields through Current, which
 * throws when no live context exists.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using bratalio;
using static bratalio.arg_check;
using static bratalio.ops;

namespace DataHelpers.SQL
{
  // ■ HQueryExecContextBase
  [h_db_orm_type]
  [async_local]
  [sync_only_disposable]
  public abstract partial class HQueryExecContextBase: DisposableSyncImpl<HQueryExecContextBase>
  {

  // ■ value retrieval service

    [async_local] public static List<RSet_Item> RSetToList<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new()
      => RSetToListX<RSet_Item>(null, dataReader, closeReader);
    
    [async_local] public static List<RSet_Item> RSetToList<RSet_Item>([positive] int resultSetNo, SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new()
      => RSetToListX<RSet_Item>(resultSetNo, dataReader, closeReader);

    /// <summary>
    /// resultSetNo only affects validation and the error message. Null means the caller gave no
    /// number.
    /// </summary>
    [async_local] public static List<RSet_Item> RSetToListX<RSet_Item>([positive] int? resultSetNo, SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new()
    {                       
      if(resultSetNo != null) Positive(resultSetNo.Value, nameof(resultSetNo)); 

      // The reader came in from outside, so this call is the only point that opens an owned
      // connection that is still unopened.
      EnsureConnected(); // because DataReader is specified (and not Connection or Command)

      void closeReaderIfRequested()
      {
        if(!closeReader) return;
        dataReader.Close();
        dataReader.Dispose();
      }
      
      List<RSet_Item> rset;
      // Current is read once, so the finally block clears _dataReader on the same context even if
      // the async-local slot changes during the scan.
      HQueryExecContextBase curr = Current;
      curr._dataReader = dataReader;
      try
      {
        // A reader with zero fields fails here with ArgumentException. Compare RSetToListOrNull,
        // which returns null in that case.
        VerifyFieldCountX(resultSetNo, dataReader);
        
        rset = new List<RSet_Item>();
         
        while(dataReader.Read()) rset.Add(new RSet_Item());
      }
      catch
      {
        // The reader is closed on failure only when requested, and the close is wrapped in Try
        // before the original exception is rethrown.
        Try(closeReaderIfRequested);
        throw;
      }
      finally
      {
        curr._dataReader = null;
      }
      // On success, the close happens after _dataReader was already reset. If closing throws, the
      // built list is lost and the exception propagates.
      closeReaderIfRequested();
      return rset;
    }

    /// <summary>
    /// The result is null when the reader has no fields. A result set with columns but no rows
    /// yields an empty list instead.
    /// </summary>
    [async_local] public static List<RSet_Item> RSetToListOrNull<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new()
    {
      EnsureConnected(); // because dataReader is specified (and not connection or command)
      
      void closeReaderIfRequested()
      {
        if(!closeReader) return;
        dataReader.Close();
        dataReader.Dispose();
      }
      
      List<RSet_Item> rset = null;
      HQueryExecContextBase curr = Current;
      curr._dataReader = dataReader;
      try
      {
        if( dataReader.FieldCount > 0 )
        {
          rset = new List<RSet_Item>();
          while( dataReader.Read() ) rset.Add(new RSet_Item());
        }
      }
      catch
      {
        Try(closeReaderIfRequested);
        throw;
      }
      finally
      {
        curr._dataReader = null;
      }
      closeReaderIfRequested();
      return rset;
    }


    
    [async_local] public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>([req] ref SqlCommand command) where RSet_Item: new() 
      => NakedDoReaderCommandX<RSet_Item>(null, ref command);

    [async_local] public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>(string commandText) where RSet_Item: new()
      => NakedDoReaderCommandX<RSet_Item>(null, commandText);

    [async_local] public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item: new()
      => NakedDoReaderCommandX<RSet_Item>(null, commandText, sqlParams);
      
    [async_local] public static List<RSet_Item> NakedDoReaderCommandFmt<RSet_Item>(string commandTextFmt, params object[] args) where RSet_Item: new()
      => NakedDoReaderCommandFmtX<RSet_Item>(null, commandTextFmt, args);
      
    
    /// <summary>
    /// The reader is closed after the scan because closeReader is true. beforeScan runs after
    /// execution and before the first row is read.
    /// </summary>
    [async_local] public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>(Action beforeScan, [req] ref SqlCommand command) where RSet_Item: new()
    {
      // This null check runs before EnsureConnected, so a null command fails without opening the
      // connection.
      arg_check.NN(command, nameof(command));
      
      EnsureConnected();
      
      // The command is passed by reference to HSqlCommandDispose.ExecuteReader, which may change
      // the caller's variable.
      SqlDataReader rdr = HSqlCommandDispose.ExecuteReader(ref command);
      beforeScan?.Invoke();

      return RSetToListOrNull<RSet_Item>(rdr, closeReader: true);
    }

    [async_local] public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>(Action beforeScan, string commandText) where RSet_Item: new()
    {
      EnsureConnected();
      
      // Text-based overloads build the command on the context's connection and enlist it in the
      // outer transaction when HOuterConnection.Current supplies one. Otherwise the transaction
      // argument is null.
      SqlDataReader rdr = new HSqlOperator(Connection).ExecuteReader(OuterTransaction, commandText);
      beforeScan?.Invoke();

      return RSetToListOrNull<RSet_Item>(rdr, closeReader: true);
    }

    [async_local] public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>(Action beforeScan, string commandText, params SqlParameter[] sqlParams) where RSet_Item: new()
    {
      EnsureConnected();
      
      SqlDataReader rdr = new HSqlOperator(Connection).ExecuteReader(OuterTransaction, commandText, sqlParams);
      beforeScan?.Invoke();

      return RSetToListOrNull<RSet_Item>(rdr, closeReader: true);
    }
      
    [async_local] public static List<RSet_Item> NakedDoReaderCommandFmtX<RSet_Item>(Action beforeScan, string commandTextFmt, params object[] args) where RSet_Item: new()
    {
      EnsureConnected();
      
      SqlDataReader rdr = new HSqlOperator(Connection).ExecuteReaderFmt(OuterTransaction, commandTextFmt, args);
      beforeScan?.Invoke();

      return RSetToListOrNull<RSet_Item>(rdr, closeReader: true);
    }


    public static void VerifyFieldCount(SqlDataReader dataReader) => VerifyFieldCountX(null, dataReader);

    public static void VerifyFieldCount([positive] int resultSetNo, SqlDataReader dataReader) => VerifyFieldCountX(resultSetNo, dataReader);

    /// <summary>
    /// Example: number 2 with a zero-field reader throws "Result-set is not found or is invalid
    /// (#2).", plus the procedure line when a name is set.
    /// </summary>
    public static void VerifyFieldCountX([positive] int? resultSetNo, SqlDataReader dataReader)
    {
      // When a number is given it must be positive. The Positive check runs before FieldCount is
      // read.
      if(resultSetNo != null) Positive(resultSetNo.Value, nameof(resultSetNo)); 
      
      if(dataReader.FieldCount <= 0)
      {
        // A null resultSetNo makes this comparison false, so the message without a number is
        // chosen.
        if(resultSetNo > 0)
          throw new ArgumentException(AppendProcNameToMessage(local.T($"Result-set is not found or is invalid (#{resultSetNo}).", $"Резалт-сет не обнаружен либо является недействительным (#{resultSetNo}).")));
        else
          throw new ArgumentException(AppendProcNameToMessage(local.T("Result-set is not found or is invalid.", "Резалт-сет не обнаружен либо является недействительным.")));
      }  
    }
    
    
    
    [async_local] public static Task<List<RSet_Item>> RSetToList_A<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new()
      => RSetToListX_A<RSet_Item>(null, dataReader, closeReader);

    [async_local] public static Task<List<RSet_Item>> RSetToList_A<RSet_Item>([positive] int resultSetNo, SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new()
      => RSetToListX_A<RSet_Item>(resultSetNo, dataReader, closeReader);

    /// <summary>
    /// This is identical to RSetToListX except that opening and row reads are awaited. The context
    /// and reader are captured before the first await that reads rows.
    /// </summary>
    [async_local] public static async Task<List<RSet_Item>> RSetToListX_A<RSet_Item>([positive] int? resultSetNo, SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new()
    {
      if(resultSetNo != null) Positive(resultSetNo.Value, nameof(resultSetNo)); 
      
      await EnsureConnected_A().ConfigureAwait(false); // because dataReader is specified (and not connection or command)
      
      void closeReaderIfRequested()
      {
        if(!closeReader) return;
        dataReader.Close();
        dataReader.Dispose();
      }
      
      List<RSet_Item> rset;
      HQueryExecContextBase curr = Current;
      curr._dataReader = dataReader;
      try
      {
        VerifyFieldCountX(resultSetNo, dataReader);
        
        rset = new List<RSet_Item>();
         
        while(await dataReader.ReadAsync().ConfigureAwait(false)) rset.Add(new RSet_Item());
      }
      catch
      {
        Try(closeReaderIfRequested);
        throw;
      }
      finally
      {
        curr._dataReader = null;
      }
      closeReaderIfRequested();
      return rset;
    }
    
    /// <summary>
    /// Like RSetToListOrNull, this returns null for a zero-field reader. FieldCount is checked
    /// synchronously before any awaited read.
    /// </summary>
    [async_local] public static async Task<List<RSet_Item>> RSetToListOrNull_A<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new()
    {
      await EnsureConnected_A().ConfigureAwait(false); // because dataReader is specified (and not connection or command)
      
      void closeReaderIfRequested()
      {
        if(!closeReader) return;
        dataReader.Close();
        dataReader.Dispose();
      }
      
      List<RSet_Item> rset = null;
      HQueryExecContextBase curr = Current;
      curr._dataReader = dataReader;
      try
      {
        if( dataReader.FieldCount > 0 )
        {
          rset = new List<RSet_Item>();
          while( await dataReader.ReadAsync().ConfigureAwait(false) ) rset.Add(new RSet_Item());
        }
      }
      catch
      {
        Try(closeReaderIfRequested);
        throw;
      }
      finally
      {
        curr._dataReader = null;
      }
      closeReaderIfRequested();
      return rset;
    }
    
    
    
    
    [async_local] public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(SqlCommand command)
        where RSet_Item: new() 
      => NakedDoReaderCommandX_A<RSet_Item>(null, command);

    [async_local] public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(string commandText)
        where RSet_Item: new()
      => NakedDoReaderCommandX_A<RSet_Item>(null, commandText);

    [async_local] public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams)
        where RSet_Item: new()
      => NakedDoReaderCommandX_A<RSet_Item>(null, commandText, sqlParams);
      
    [async_local] public static Task<List<RSet_Item>> NakedDoReaderCommandFmt_A<RSet_Item>(string commandTextFmt, params object[] args)
        where RSet_Item: new()
      => NakedDoReaderCommandFmtX_A<RSet_Item>(null, commandTextFmt, args);
    

    /// <summary>
    /// Unlike the synchronous overload, the command is taken by value, with no null check before
    /// use.
    /// </summary>
    [async_local] public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>(Action beforeScan, SqlCommand command)
        where RSet_Item: new()
    {
      await EnsureConnected_A().ConfigureAwait(false);
      
      SqlDataReader rdr = await HSqlCommandDispose.ExecuteReader_A(command).ConfigureAwait(false);
      beforeScan?.Invoke();

      return await RSetToListOrNull_A<RSet_Item>(rdr, closeReader: true).ConfigureAwait(false);
    }

    [async_local] public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>(Action beforeScan, string commandText)
        where RSet_Item: new()
    {
      await EnsureConnected_A().ConfigureAwait(false);
      
      SqlDataReader rdr = await new HSqlOperator(Connection).ExecuteReader_A(OuterTransaction, commandText).ConfigureAwait(false);
      beforeScan?.Invoke();

      return await RSetToListOrNull_A<RSet_Item>(rdr, closeReader: true).ConfigureAwait(false);
    }
    
    [async_local] public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>(Action beforeScan, string commandText, params SqlParameter[] sqlParams)
        where RSet_Item: new()
    {
      await EnsureConnected_A().ConfigureAwait(false);
      
      SqlDataReader rdr = await new HSqlOperator(Connection).ExecuteReader_A(OuterTransaction, commandText, sqlParams).ConfigureAwait(false);
      beforeScan?.Invoke();

      return await RSetToListOrNull_A<RSet_Item>(rdr, closeReader: true).ConfigureAwait(false);
    }
      
    [async_local] public static async Task<List<RSet_Item>> NakedDoReaderCommandFmtX_A<RSet_Item>(Action beforeScan, string commandTextFmt, params object[] args)
        where RSet_Item: new()
    {
      await EnsureConnected_A().ConfigureAwait(false);
      
      SqlDataReader rdr = await new HSqlOperator(Connection).ExecuteReaderFmt_A(OuterTransaction, commandTextFmt, args).ConfigureAwait(false);
      beforeScan?.Invoke();

      return await RSetToListOrNull_A<RSet_Item>(rdr, closeReader: true).ConfigureAwait(false);
    }
    

    // ■ main context accessor
    [volatile_access] public static HConnectionStringAccessorFN ConnectionStringAccessor
    {
        // The getter and setter give plain access to a volatile static. One accessor is shared by
        // every thread and context, and is read in each context constructor.
        get => _connectionStringAccessor;
        set => _connectionStringAccessor = value;
    }
    volatile static HConnectionStringAccessorFN _connectionStringAccessor;

    
    /// <summary>
    /// This is true while any context object sits in this flow's slot, disposed or not. The
    /// constructor relies on it to refuse a second context.
    /// </summary>
    [async_local] public static bool HasCurrentInstance => GetCurrent() != null;
    
    [async_local][strict_result] protected static HQueryExecContextBase Current
    {
      get
      {
        // The stored instance passes through VerifyNotDisposed before use. An empty slot yields
        // null and the exception below.
        HQueryExecContextBase curr = GetCurrent()?.VerifyNotDisposed();

        if(curr == null)
        {
          throw new InvalidOperationException(local.T("Query execution context is absent (“HQueryExecContextBase”).", "Отсутствует контекст исполнения запроса (“HQueryExecContextBase”)."));
        }

        return curr;
      }
    }
    
    
    
    [async_local] protected static IDictionary<string,int> FieldIndexer => Current._fieldIndexer;
    [async_local] protected static string ProcedureName => Current._procedureName;
    
    
    /// <summary>
    /// Outside an RSetToList or RSetToListOrNull scan, _dataReader is null and this getter throws.
    /// </summary>
    [async_local] public static SqlDataReader DataReader
    {
      get
      {
        VerifyContext(verifyDataReader: true);
        
        return not_null._(Current._dataReader);
      }
    } 

    [async_local] public static bool HasDataReader => Current._dataReader != null;
    
    /// <summary>
    /// The returned connection is not guaranteed to be open. GetOpenConnection ensures that first.
    /// </summary>
    [async_local] public static SqlConnection Connection => Current.ConnectionNN;
   
    [async_local] public static bool ConnectionOpenAttempt => Current._connectionOpenAttempt;
   
    [async_local] public static Exception ConnectionException => Current._connectionException;

    [async_local] public static bool HasConnectionOwnership => Current._hasConnectionOwnership;


    /// <summary>
    /// This throws when no descriptor is set, whereas GetParametersDescriptor returns null.
    /// </summary>
    [async_local] public static object ParametersDescriptor
    {
      get
      {
        object ctx = Current._parametersDescriptor;
        
        if(ctx == null)
        {
          throw new InvalidOperationException(local.T("Async-static parameters descriptor is not specified (“HQueryExecContextBase”).", "Асинхронно-статический дескриптор параметров не задан (“HQueryExecContextBase”)."));
        }

        return ctx;
      }
    }


    /// <summary>
    /// This follows the same pattern as ParametersDescriptor, and throws rather than returning a
    /// null additional info.
    /// </summary>
    [async_local] public static object AdditionalInfo
    {
      get
      {
        object ctx = Current._additionalInfo;
        
        if(ctx == null)
        {
          throw new InvalidOperationException(local.T("Async-static additional info is not specified (“HQueryExecContextBase”).", "Асинхронно-статическая дополнительная информация не задана (“HQueryExecContextBase”)."));
        }

        return ctx;
      }
    }
        
  }
  // ■ end of HQueryExecContextBase
}
