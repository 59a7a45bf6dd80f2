/*
 * Asynchronous counterparts of the open and commit/rollback helpers: each opener passes Open_2A a
 * lambda that takes the connection and returns null for no transaction or a newly begun
 * SqlTransaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CommonHelpers
{
  public partial class HOuterConnection
  {
    public static async Task<HOuterConnection> Open_A() => await Open_2A(conn => null);
    public static Task<HOuterConnection> OpenTransaction_A() => Open_2A(conn => conn.BeginTransaction());
    public static Task<HOuterConnection> OpenTransaction_A(IsolationLevel isolationLevel) => Open_2A(conn => conn.BeginTransaction(isolationLevel));
    public static Task<HOuterConnection> OpenTransaction_A(string transactionName) => Open_2A(conn => conn.BeginTransaction(transactionName));
    public static Task<HOuterConnection> OpenTransaction_A(IsolationLevel isolationLevel, string transactionName) =>
      Open_2A(conn => conn.BeginTransaction(isolationLevel, transactionName));

    /// <summary>
    /// Checks for a transaction before awaiting the commit, so it fails the same way as
    /// CommitTransaction.
    /// </summary>
    public async Task CommitTransaction_A() { VerifyInTransaction(); await TransactionNN.CommitAsync(); }
    public async Task RollbackTransaction_A() { VerifyInTransaction(); await TransactionNN.RollbackAsync(); }
  }
}
