/*
 * These members manage one query-execution context per async flow: creation, connection opening,
 * per-call metadata and teardown. The constructor either borrows the connection of
 * HOuterConnection.Current or creates its own, remembering ownership. It then publishes itself
 * through an AsyncLocal, so static members reach it via Current. Static accessors forward to
 * private Do* instance methods on Current. Disposal clears the AsyncLocal slot, releases the
 * tracked reader and, only when owned, closes the connection. Cleanup errors are collected and
 * thrown after all steps have been tried.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DataHelpers.SQL;
using bratalio;
using System.Data.SqlClient;
using System.Data.Common;
using System.Runtime.CompilerServices;
using static bratalio.ops;


namespace DataHelpers.SQL
{
  // ■ HQueryExecContextBase
  public abstract partial class HQueryExecContextBase: DisposableSyncImpl<HQueryExecContextBase>
  {
    public HQueryExecContextBase()
        : this(false)
    {
    }
    
    /// <summary>
    /// Passing null as the procedure name means ProcedureName stays null. AppendProcNameToMessage
    /// then adds nothing.
    /// </summary>
    public HQueryExecContextBase(bool openConnection)
      : this(null, openConnection)
    {
    }


    protected HQueryExecContextBase(string procedureName)
        : this(procedureName, false)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected HQueryExecContextBase(string procedureName, bool openConnection)
    {
      // Only one context may exist per async flow. A second construction while one is current
      // fails here, before any connection is created.
      if(HasCurrentInstance)
      {
        throw new InvalidOperationException(local.T("Attempt to repeatedly create query execution context.", "Попытка повторного создания контекста исполнения запроса."));
      }

      // The accessor is read into a local once, so a concurrent change to the static cannot swap
      // it between the null check and the call.
      HConnectionStringAccessorFN csaFN = ConnectionStringAccessor;
      if(csaFN == null) throw new InvalidOperationException(local.T("Access to connection string was not provided.", "Не был обеспечен доступ к строке подключения."));
      
      string connectionString = csaFN();
      if(connectionString == null) throw new InvalidOperationException(local.T("Connection string accessor returned null.", "Средство доступа к строке подключения вернуло пустой результат."));
        
      // An outer connection wins. In that case _hasConnectionOwnership stays false, and the
      // connection-string result is only null-checked, never used.
      SqlConnection conn = HOuterConnection.Current?.Connection;
      if(conn == null)
      {
        _hasConnectionOwnership = true;
        conn = new SqlConnection(connectionString);
      }
      // openConnection is ignored for a borrowed connection. For an owned one, the flag is set
      // only after Open succeeds, so a failed Open here propagates out of the constructor with no
      // recorded attempt.
      if(openConnection && _hasConnectionOwnership)
      {
        conn.Open();
        _connectionOpenAttempt = true;
      }
      
      _fieldIndexer = new Dictionary<string, int>();
      _procedureName = procedureName;
      _connection = conn;
      
      ValidateDisposable();
      
      // Publishing is the last step, so a constructor that throws earlier leaves no half-built
      // context as Current.
      SetCurrent(this);
    }
    
    [async_local] public static void Connect() => Current.DoConnect();
    
    void DoConnect()
    {
      if(_connectionOpenAttempt) throw ConnectionError_RepeatedAttempt;
      
      DoEnsureConnected();
    }

    /// <summary>
    /// Each access builds a new exception instance, so throw sites never share one object.
    /// </summary>
    static InvalidOperationException ConnectionError_RepeatedAttempt
      => new InvalidOperationException(local.T("Attempt of repeatedly connection from \"HQueryExecContextBase\".", "Попытка повторного подключения из \"HQueryExecContextBase\"."));

    
    
    [async_local] public static void EnsureConnected() => Current.DoEnsureConnected();

    /// <summary>
    /// This mirrors DoEnsureConnected_A. Repeated calls are cheap after the first successful open:
    /// they only verify that the state is Open.
    /// </summary>
    void DoEnsureConnected()
    {
      if(!_hasConnectionOwnership) return;
      
      if(_connectionOpenAttempt)
      {
        if(_connectionException != null) throw _connectionException;
        EnsureConnected_UnexpectedConnectionState(ConnectionNN);
      }
      else
      {
        _connectionOpenAttempt = true;
          
        try
        {
          ConnectionNN.Open(); // can be slow
        }
        catch(Exception connException)
        {
          _connectionException = connException;
          throw;
        }
      }
    }
    
    
    /// <summary>
    /// The method throws when the connection's State is anything but Open, for example Closed after
    /// the server dropped it.
    /// </summary>
    internal static void EnsureConnected_UnexpectedConnectionState(SqlConnection connection)
    {
      if(connection.State != ConnectionState.Open)  
      {
        throw new InvalidOperationException(local.T("Connection state is unexpectendly not open connection state.", "Статус подключения неожиданно не является статусом открытого подключения."));
      }
    }


    
    [async_local] public static SqlConnection GetOpenConnection() => Current.DoGetOpenConnection();
    
    SqlConnection DoGetOpenConnection()
    {
      EnsureConnected();

      return ConnectionNN;
    }
    
    
    
    /// <summary>
    /// Accessing Current already throws when no live context exists. This overload performs no
    /// other check.
    /// </summary>
    [async_local] public static void VerifyContext() => VerifyContext(verifyDataReader: false);
    
    [async_local] public static void VerifyContext(bool verifyDataReader)
    {
      HQueryExecContextBase curr = Current;
      
      if(verifyDataReader && curr._dataReader == null)
      {
        throw new InvalidOperationException(local.T("Async-static query execution context is unavailable (“HQueryExecContextBase”).", "Асинхронно-статический контекст исполнения запроса для недоступен (“HQueryExecContextBase”)."));
      }
    }



    [async_local] public static string GetProcedureName() => ProcedureName;

    [async_local][strict_result]
    public static string StrictGetProcedureName() => ProcedureName ?? throw new InvalidOperationException(local.T("Stored procedure name is unavailable (because the query is not stored procedure).", "Имя хранимой процедуры недоступно (потому что запрос не является хранимой процедурой)."));


    [async_local] public static void SetParametersDescriptor(object parameters) => Current._parametersDescriptor = parameters;

    [async_local] public static void ResetParametersDescriptor() => Current._parametersDescriptor = null;

    [async_local] public static object GetParametersDescriptor() => Current._parametersDescriptor;

    [async_local] public static bool HasParametersDescriptor() => GetParametersDescriptor() != null;


    [async_local] public static void SetAdditionalInfo(object info) => Current._additionalInfo = info;

    [async_local] public static void ResetAdditionalInfo() => Current._additionalInfo = null;

    [async_local] public static object GetAdditionalInfo() => Current._additionalInfo;

    [async_local] public static bool HastAdditionalInfo() => GetAdditionalInfo() != null;

    /// <summary>
    /// Example: with message "Bad data" and procedure "p1", the English form is "Bad data\n(Stored
    /// procedure: [p1].)". With no procedure name, the message is returned unchanged.
    /// </summary>
    [async_local] public static string AppendProcNameToMessage(string message)
    {
      string pname = ProcedureName;

      return pname == null
          ? message
          : local.F("{0}\n(Stored procedure: [{1}].)", "{0}\n(Хранимая процедура: [{1}].)", message, pname);
    }
      
    
    
    // ■ tear-down
    protected override HQueryExecContextBase DisposableSelf => this;
    
    /// <summary>
    /// A null _connection marks an already-disposed instance, so a second dispose returns early.
    /// The constructor sets _connection last among the main fields.
    /// </summary>
    [async_local] protected override void OnSyncDispose()
    {
      // multishot protection
      if(_connection == null) return;
      
      // The AsyncLocal slot is cleared first, so even if cleanup throws, the flow is free to
      // create a new context.
      SetCurrent(null);
      SqlConnection conn = NullExchange(ref _connection).NN(); // assumed that if _onnection is not null then main fields are fully initialized
      SqlDataReader rdr = NullExchange(ref _dataReader);
      
      // The parameter descriptor and additional info are not cleared here; only these fields are
      // reset.
      _fieldIndexer = null;
      _procedureName = null;
      _connectionOpenAttempt = false;
      _connectionException = null;
       
      // err is shared by every TryAgain step, so each close or dispose is attempted, and any
      // exception left in err is thrown at the end.
      Exception err = null;

      if(rdr != null)
      {
          TryAgain(ref err, () => rdr.Close());
          TryAgain(ref err, () => rdr.Dispose());
      }

      
      // A borrowed outer connection is left open for its owner.
      if(_hasConnectionOwnership)
      {
        TryAgain(ref err, () => conn.Close());
        TryAgain(ref err, () => conn.Dispose());
      }
      
      if(err != null) throw err;
    } 
    
    
    
    // ■ fields
    #pragma warning disable CA1823, CS0169, CS0414
    
    private static readonly System.Threading.AsyncLocal<HQueryExecContextBase> _asyncStatic = new System.Threading.AsyncLocal<HQueryExecContextBase>();

    /// <summary>
    /// This is fixed at construction: true only when the context created its own SqlConnection.
    /// </summary>
    readonly bool _hasConnectionOwnership;
    SqlConnection _connection;
    SqlDataReader _dataReader;
    IDictionary<string,int> _fieldIndexer;
    string _procedureName;
    /// <summary>
    /// The flag becomes true once an open has been attempted on an owned connection. It is the
    /// basis for Connect refusing a second call.
    /// </summary>
    bool _connectionOpenAttempt;
    /// <summary>
    /// This holds the exception of a failed open, so it can be rethrown by later ensure calls.
    /// </summary>
    Exception _connectionException;
    object _parametersDescriptor;
    object _additionalInfo;
    
    #pragma warning restore CA1823, CS0169, CS0414


    SqlConnection ConnectionNN => _connection.NN();

    
    /// <summary>
    /// AsyncLocal values flow into awaited and child async work. A value set inside a called async
    /// method does not flow back to its caller.
    /// </summary>
    [async_local] static HQueryExecContextBase GetCurrent() => _asyncStatic.Value;
    
    [async_local] static void SetCurrent(HQueryExecContextBase instance) => _asyncStatic.Value = instance;

   
    [async_local] protected static SqlTransaction OuterTransaction => HOuterConnection.Current?.Transaction;
  }
  // ■ end
}
