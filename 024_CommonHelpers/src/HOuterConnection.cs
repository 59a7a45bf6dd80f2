/*
 * Wraps a SqlConnection and an optional SqlTransaction and keeps instances in a static Instances
 * collection whose last item is Current, so the most recently opened connection serves as the
 * ambient context. The Open and OpenTransaction factories give Open_2 a lambda that begins a
 * transaction or returns null, plus a flag saying whether one is wanted. Transaction methods check
 * the state first, and disposal ends the transaction and connection and removes the instance from
 * Instances.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace CommonHelpers
{
  [HDbOrmType]
  [HSyncOnlyDisposable]
  public partial class HOuterConnection : HDisposable
  {
    [HAsyncStatic]
    public static bool HasCurrentInstance => Instances.Count != 0;

    [HAsyncStatic]
    [HOptionalValue]
    public static HOuterConnection Current => Instances.Count == 0 ? null : H.LastItem(Instances);

    [HAsyncStatic]
    public static HOuterConnection CurrentNN => Current ?? throw H.InvalidOp("No connection context.");

    public SqlConnection Connection { get; private set; }

    public string ConnectionString { get; private set; }

    [HOptionalValue]
    public SqlTransaction Transaction { get; private set; }
    public SqlTransaction TransactionNN => Transaction ?? throw H.InvalidOp("No transaction.");

    public bool IsInTransaction => Transaction != null;

    public static HOuterConnection Open() => Open_2(conn => null, false);
    public static HOuterConnection OpenTransaction() => Open_2(conn => conn.BeginTransaction(), true);
    public static HOuterConnection OpenTransaction(IsolationLevel isolationLevel) => Open_2(conn => conn.BeginTransaction(isolationLevel), true);
    public static HOuterConnection OpenTransaction(string transactionName) => Open_2(conn => conn.BeginTransaction(transactionName), true);
    public static HOuterConnection OpenTransaction(IsolationLevel isolationLevel, string transactionName) =>
      Open_2(conn => conn.BeginTransaction(isolationLevel, transactionName), true);

    public void VerifyInTransaction() { if (!IsInTransaction) throw H.InvalidOp("Not in transaction."); }
    public void VerifyNotInTransaction() { if (IsInTransaction) throw H.InvalidOp("Already in transaction."); }
    /// <summary>
    /// Each overload fails while Transaction is already set, so a wrapper never holds two
    /// transactions at once.
    /// </summary>
    public void BeginTransaction() { VerifyNotInTransaction(); Transaction = Connection.BeginTransaction(); }
    public void BeginTransaction(IsolationLevel isolationLevel) { VerifyNotInTransaction(); Transaction = Connection.BeginTransaction(isolationLevel); }
    public void BeginTransaction(string transactionName) { VerifyNotInTransaction(); Transaction = Connection.BeginTransaction(transactionName); }
    public void BeginTransaction(IsolationLevel isolationLevel, string transactionName) { VerifyNotInTransaction(); Transaction = Connection.BeginTransaction(isolationLevel, transactionName); }

    public void CommitTransaction() { VerifyInTransaction(); TransactionNN.Commit(); }
    public void RollbackTransaction() { VerifyInTransaction(); TransactionNN.Rollback(); }

    [HAsyncStatic]
    protected override void OnDispose(bool synchronous)
    {
      // The transaction is disposed before the connection is closed, and the synchronous flag
      // chooses between the blocking calls and the async Dispose/Close variants.
      if (Transaction != null)
        if (synchronous)
          Transaction.Dispose();
        else
          Transaction.DisposeAsync().AsTask().CR();
      if (synchronous)
        Connection.Close();
      else
        Connection.CloseAsync().CR();
      // The result of the removal goes to H.Require, and after removal Current and
      // HasCurrentInstance no longer see this instance.
      H.Require(Instances.Remove(this));
    }
  }
}
