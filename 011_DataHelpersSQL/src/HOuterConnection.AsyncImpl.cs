/*
 * Async versions of opening and transaction handling. Each public entry creates the instance and
 * stores it in the flow's slot before any await. It then hands off to an async core that opens the
 * SqlConnection, optionally begins a transaction, and assigns the connection last. Only from that
 * point does Current report the instance.
 */
using System.Data;
using System.Data.SqlClient;

namespace DataHelpers.SQL {
  partial class HOuterConnection {
    #region static Open/OpenTransaction variants Async...
    public static Task<HOuterConnection> Open_A() {
      var instance = new HOuterConnection();
      // Set here, outside the async part, so the value stays in the caller's flow; Current reports
      // the instance only once its connection is assigned.
      SetCurrent(instance);
      return OpenCore_A(instance);
    }

    /// <summary>
    /// If OpenAsync throws, _connection stays null, so the instance already stored by Open_A is
    /// never reported by Current and does not block a later Open_A in the same flow.
    /// </summary>
    private static async Task<HOuterConnection> OpenCore_A(HOuterConnection instance) {
      var conn = new SqlConnection(instance.ConnectionString);
      await conn.OpenAsync().ConfigureAwait(false);
      instance._connection = conn;
      instance.ValidateDisposable();
      return instance;
    }

    // IsolationLevel.ReadCommitted
    public static Task<HOuterConnection> OpenTransaction_A() => OpenTransaction_A(conn => conn.BeginTransaction());
    public static Task<HOuterConnection> OpenTransaction_A(IsolationLevel isolationLevel) => OpenTransaction_A(conn => conn.BeginTransaction(isolationLevel));
    public static Task<HOuterConnection> OpenTransaction_A(string transactionName) => OpenTransaction_A(conn => conn.BeginTransaction(transactionName));
    public static Task<HOuterConnection> OpenTransaction_A(IsolationLevel isolationLevel, string transactionName) => OpenTransaction_A(conn => conn.BeginTransaction(isolationLevel, transactionName));

    /// <summary>
    /// Each public overload only supplies the BeginTransaction call it needs, so opening, beginning
    /// and cleanup are written once here.
    /// </summary>
    private static Task<HOuterConnection> OpenTransaction_A(Func<SqlConnection, SqlTransaction> beginTransaction) {
      var instance = new HOuterConnection();
      SetCurrent(instance);
      return OpenTransactionCore_A(instance, beginTransaction);
    }

    private static async Task<HOuterConnection> OpenTransactionCore_A(HOuterConnection instance, Func<SqlConnection, SqlTransaction> beginTransaction) {
      var conn = new SqlConnection(instance.ConnectionString);
      await conn.OpenAsync().ConfigureAwait(false);
      try {
        instance._transaction = beginTransaction(conn);
      } catch {
        ops.Try(() => conn.Close());
        throw;
      }
      // Assigned after the transaction exists, so an instance that becomes current on this path is
      // already inside its transaction.
      instance._connection = conn;
      instance.ValidateDisposable();
      return instance;
    }
    #endregion

    #region Transaction management methods Async...
    public async Task CommitTransaction_A() {
      // TransactionNN throws InvalidOperationException when no transaction is open. _transaction
      // is cleared only after CommitAsync completes, so a commit that throws leaves
      // IsInTransaction true.
      var tran = TransactionNN;
      await tran.CommitAsync().ConfigureAwait(false);
      _transaction = null;
    }


    public async Task RollbackTransaction_A() {
      VerifyInTransaction();
      // As with commit, a rollback that throws leaves _transaction set.
      await TransactionNN.RollbackAsync();
      _transaction = null;
    }
    #endregion
  }
}
