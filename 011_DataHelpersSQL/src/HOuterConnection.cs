/*
 * Wraps one SqlConnection, with an optional SqlTransaction, and shares it as the current outer
 * connection of an async flow through an AsyncLocal slot. The static Open and OpenTransaction
 * methods build the instance, open the connection, optionally begin a transaction, and then
 * publish it. The constructor refuses to run while the flow already reports a connected instance.
 * Current and CurrentNN read the slot back. Transactions are begun, committed and rolled back on
 * the instance itself, and disposal clears the slot and closes the connection.
 */
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

namespace DataHelpers.SQL {
  [h_db_orm_type, sync_only_disposable]
  public partial class HOuterConnection: DisposableSyncImpl<HOuterConnection> {
    private SqlConnection? _connection;
    private SqlTransaction? _transaction;
    [async_local] public static bool HasCurrentInstance => Current is not null;
    [async_local] public static HOuterConnection? Current => GetCurrent();
    [async_local, strict_result] public static HOuterConnection CurrentNN =>
      GetCurrent() ?? 
      throw new InvalidOperationException(local.T(@"Outer connection instance is absent (“HOuterConnection”).", @"Отсутствует экземпляр обрамляющего подключения (“HOuterConnection”)."));

    /// <summary>
    /// The nullable field is passed to prop_check.Initialized together with the class type. The
    /// field is null before opening finishes and again after disposal.
    /// </summary>
    public SqlConnection Connection => prop_check.Initialized(_connection, GetType());
    /// <summary>
    /// Read once in the constructor from HQueryExecContextBase.ConnectionStringAccessor and never
    /// changed afterwards.
    /// </summary>
    public string ConnectionString { get; }
    public bool IsInTransaction => Transaction is not null;
    public SqlTransaction? Transaction => _transaction;
    [strict_result] public SqlTransaction TransactionNN => Transaction ?? throw OpenTransactionWasExpected_Error();

    #region static Open/OpenTransaction variants...
    [method: MethodImpl(MethodImplOptions.NoInlining)]
    public static HOuterConnection Open() {
      // On the synchronous path the slot is set last. An exception from Open leaves the flow's
      // current instance exactly as it was.
      var instance = new HOuterConnection();
      var conn = new SqlConnection(instance.ConnectionString);
      conn.Open();
      instance._connection = conn;
      instance.ValidateDisposable();
      SetCurrent(instance);
      return instance;
    }

    // IsolationLevel.ReadCommitted
    public static HOuterConnection OpenTransaction() => OpenTransaction(conn => conn.BeginTransaction());
    public static HOuterConnection OpenTransaction(IsolationLevel isolationLevel) => OpenTransaction(conn => conn.BeginTransaction(isolationLevel));
    public static HOuterConnection OpenTransaction(string transactionName) => OpenTransaction(conn => conn.BeginTransaction(transactionName));
    public static HOuterConnection OpenTransaction(IsolationLevel isolationLevel, string transactionName) => OpenTransaction(conn => conn.BeginTransaction(isolationLevel, transactionName));

    [method: MethodImpl(MethodImplOptions.NoInlining)]
    private static HOuterConnection OpenTransaction(Func<SqlConnection, SqlTransaction> beginTransaction) {
      var instance = new HOuterConnection();
      var conn = new SqlConnection(instance.ConnectionString);
      conn.Open();
      try {
        // If BeginTransaction throws, the connection is closed through ops.Try and the exception
        // rethrown before SetCurrent runs, so nothing is published.
        instance._transaction = beginTransaction(conn);
      } catch {
        ops.Try(() => conn.Close());
        throw;
      }
      instance._connection = conn;
      instance.ValidateDisposable();
      SetCurrent(instance);
      return instance;
    }
    #endregion

    #region Transaction management methods...
    public void VerifyInTransaction() {
      if (!IsInTransaction)
        throw OpenTransactionWasExpected_Error();
    }


    public void VerifyNotInTransaction() {
      if (IsInTransaction)
        throw new InvalidOperationException(local.T(@"Open transaction was not expected.", @"Не ожидалось наличия открытой транзакции."));
    }


    private static InvalidOperationException OpenTransactionWasExpected_Error() =>
      new InvalidOperationException(local.T(@"Open transaction was expected.", @"Ожидалась открытая транзакция."));


    public void BeginTransaction() => BeginTransaction(conn => conn.BeginTransaction());
    public void BeginTransaction(IsolationLevel isolationLevel) => BeginTransaction(conn => conn.BeginTransaction(isolationLevel));
    public void BeginTransaction(string transactionName) => BeginTransaction(conn => conn.BeginTransaction(transactionName));
    public void BeginTransaction(IsolationLevel isolationLevel, string transactionName) => BeginTransaction(conn => conn.BeginTransaction(isolationLevel, transactionName));


    private void BeginTransaction(Func<SqlConnection, SqlTransaction> beginTransaction) {
      VerifyNotInTransaction();
      // VerifyNotInTransaction refuses a second transaction on the same instance. Going through
      // Connection rather than the field routes the closed or disposed case to that property's
      // check.
      _transaction = beginTransaction(Connection);
    }


    public void CommitTransaction() {
      // The field is cleared only after Commit returns. A failed commit keeps IsInTransaction
      // true, so RollbackTransaction can still be called.
      var tran = TransactionNN;
      tran.Commit();
      _transaction = null;
    }


    public void RollbackTransaction() {
      VerifyInTransaction();
      TransactionNN.Rollback();
      _transaction = null;
    }
    #endregion

    private HOuterConnection() {
      // Only a connected instance blocks creation. For example, after Open and then Dispose, or
      // after an OpenTransaction whose BeginTransaction threw, GetCurrent returns null and a new
      // instance may be built.
      if (HasCurrentInstance)
        throw new InvalidOperationException(local.T(@"Attempt to repeatedly create “HOuterConnection”-object.", @"Попытка повторного создания объекта “HOuterConnection”."));
      // A missing accessor throws here, before any connection is created.
      var get_connStr = HQueryExecContextBase.ConnectionStringAccessor ?? 
        throw e_invalid_operation.New(local.T(@"Property is not assigned: “{0}”.", @"Свойство не присвоено: “{0}”."), nameof(HQueryExecContextBase)+"."+nameof(HQueryExecContextBase.ConnectionStringAccessor));
      ConnectionString = get_connStr();
    }

    protected override HOuterConnection DisposableSelf => this;
    #region [Time-consuming] Disposing
    [async_local]
    protected override void OnSyncDispose() {
      // Without a connection, Current never reports this instance, so it is left untouched.
      if (_connection is null) return;
      // The slot is cleared before the state check and Close, so it is already empty even if
      // either of them throws.
      SetCurrent(null);
      // NullExchange takes the connection out of the field, so Connection and GetCurrent stop
      // seeing it. _transaction is not cleared here.
      var conn = ops.NullExchange(ref _connection).NN();
      HQueryExecContextBase.EnsureConnected_UnexpectedConnectionState(conn);
      conn.Close();
    }
    #endregion

    private static readonly AsyncLocal<HOuterConnection?> _asyncStatic = new();
    /// <summary>
    /// The pattern match returns the stored instance only while its _connection is non-null. An
    /// instance stored by Open_A before OpenAsync finishes, or one that has been disposed, reads as
    /// null.
    /// </summary>
    [async_local] private static HOuterConnection? GetCurrent() => _asyncStatic.Value is { _connection: not null } current ? current : null;
    [async_local] private static void SetCurrent(HOuterConnection? instance) => _asyncStatic.Value = instance;
  }
}
