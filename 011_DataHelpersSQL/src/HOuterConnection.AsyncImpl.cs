using System.Data;
using System.Data.SqlClient;

namespace DataHelpers.SQL {
  partial class HOuterConnection {
    #region static Open/OpenTransaction variants Async...
    public static async Task<HOuterConnection> Open_A() {
      var instance = new HOuterConnection();
      var conn = new SqlConnection(instance.ConnectionString);
      // ConfigureAwait(false) does not affect the AsyncLocal, because SetCurrent runs after the
      // await in this same flow.
      await conn.OpenAsync().ConfigureAwait(false);
      instance._connection = conn;
      instance.ValidateDisposable();
      SetCurrent(instance);
      return instance;
    }

    // IsolationLevel.ReadCommitted
    public static Task<HOuterConnection> OpenTransaction_A() => OpenTransaction_A(conn => conn.BeginTransaction());
    public static Task<HOuterConnection> OpenTransaction_A(IsolationLevel isolationLevel) => OpenTransaction_A(conn => conn.BeginTransaction(isolationLevel));
    public static Task<HOuterConnection> OpenTransaction_A(string transactionName) => OpenTransaction_A(conn => conn.BeginTransaction(transactionName));
    public static Task<HOuterConnection> OpenTransaction_A(IsolationLevel isolationLevel, string transactionName) => OpenTransaction_A(conn => conn.BeginTransaction(isolationLevel, transactionName));

    private static async Task<HOuterConnection> OpenTransaction_A(Func<SqlConnection, SqlTransaction> beginTransaction) {
      var instance = new HOuterConnection();
      var conn = new SqlConnection(instance.ConnectionString);
      await conn.OpenAsync().ConfigureAwait(false);
      try {
        // Same cleanup as the sync path: if beginning the transaction fails, the connection is
        // closed and the original exception is rethrown.
        instance._transaction = beginTransaction(conn);
      } catch {
        ops.Try(() => conn.Close());
        throw;
      }
      instance._connection = conn;
      instance.ValidateDisposable();
      // An AsyncLocal value set inside an async method does not flow back to the caller once the
      // method returns.
      SetCurrent(instance);
      return instance;
    }
    #endregion

    #region Transaction management methods Async...
    public async Task CommitTransaction_A() {
      var tran = TransactionNN;
      await tran.CommitAsync().ConfigureAwait(false);
      // Cleared only after the commit completes, so a failed commit keeps the transaction
      // available for rollback.
      _transaction = null;
    }


    public async Task RollbackTransaction_A() {
      VerifyInTransaction();
      await TransactionNN.RollbackAsync();
      _transaction = null;
    }
    #endregion
  }
}
