/*
 * Wraps one SqlConnection and at most one SqlTransaction at a time, and exposes open, begin,
 * commit, rollback and close. Static factories pass OpenCore or OpenCore_A a delegate that either
 * returns null or begins a transaction on the connection it is handed. The instance keeps its
 * active transaction in m_transaction. Begin methods refuse while one exists, and commit or
 * rollback clear it once they complete, so the order is begin, then commit or rollback, then begin
 * again. Static Current properties read CurrentMayN, and disposal checks that same slot before
 * notifying AssociatedHost and closing the connection.
 */
namespace DataHelpers.SQL;

using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using bratalio;

/// <summary>
/// 只执行：
/// 
/// 打开连接，
/// 开启 Transaction, 
/// 提交 Transaction, 
/// 回滚 Transaction, 
/// 关闭连接 这几种操作.
/// 
/// 其它操作造成异常.
/// </summary>
[h_db_orm_type]
[sync_only_disposable]
public partial class HOuterConnection : DisposableSyncImpl<HOuterConnection>
    {
	/// <summary>
	/// Lets callers test for a current instance without the exception CurrentNN throws when
	/// CurrentMayN is null.
	/// </summary>
	[async_local]
	static public bool HasCurrentInstance
        {
		get
            {
			return CurrentMayN != null;
			}
		}

	/// <summary>
	/// Delegates to CurrentNN, so it throws instead of returning null when no current instance
	/// exists.
	/// </summary>
	[async_local]
	static public HOuterConnection Current
        {
		get
            {
			return CurrentNN;
			}
		}

	[async_local]
	[strict_result]
	static public HOuterConnection CurrentNN
        {
		get
            {
            if (CurrentMayN == null)
                {
				throw new ExecTerm.TerminationException($"{nameof(CurrentNN)} is null.");
				}

			return CurrentMayN;
			}
		}

    public
    SqlConnection Connection
        {
        get
            {
            return m_connection;
            }
        }

    public
    string? ConnectionString
        {
        get
            {
            // Reads m_connection directly, and disposal sets that field to null, so calling this
            // getter after Dispose throws NullReferenceException.
            return m_connection.ConnectionString;
            }
        }

    public
    bool IsInTransaction
        {
        get
            {
            // True only while m_transaction holds a transaction; CommitTransaction and
            // RollbackTransaction, and their _A forms, reset it to null.
            return m_transaction != null;
            }
        }

    public
    SqlTransaction? Transaction
        {
        get
            {
            return m_transaction;
            }
        }

	[strict_result]
	public
	SqlTransaction TransactionNN
		{
		get
			{
			if (m_transaction == null)
				{
				throw new ExecTerm.TerminationException($"no transaction is present for type {nameof(HOuterConnection)}.");
				}

			return m_transaction;
			}
		}

    /// <summary>
    /// 开启一个新的 Connection.
    /// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
    static public
    HOuterConnection Open()
        {
        // The delegate returns null instead of beginning a transaction, and that is the only
        // difference from the OpenTransaction overloads.
        return
			OpenCore
				(
				(connection)=>
					{
					return null;
					}
				);
        }

    /// <summary>
    /// 开启一个新的 Connection，并 begin transaction.
    /// </summary>
    static public
    HOuterConnection OpenTransaction()
        {
		return
			OpenCore
				(
				(conn)=>
					{
					// Each OpenTransaction overload differs only in which
					// SqlConnection.BeginTransaction overload its delegate calls on the connection
					// OpenCore supplies.
					return conn.BeginTransaction();
					}
				);
        }

    /// <summary>
    /// 开启一个新的 Connection，并 begin transaction.
    /// </summary>
    static public
    HOuterConnection OpenTransaction(IsolationLevel isolationLevel)
        {
		return
			OpenCore
				(
				(conn)=>
					{
					return conn.BeginTransaction(isolationLevel);
					}
				);
        }

    /// <summary>
    /// 开启一个新的 Connection，并 begin transaction.
    /// </summary>
    static public
    HOuterConnection OpenTransaction(string transactionName)
        {
		return
			OpenCore
				(
				(conn)=>
					{
					return conn.BeginTransaction(transactionName);
					}
				);
        }

    /// <summary>
    /// 开启一个新的 Connection，并 begin transaction.
    /// </summary>
    static public
    HOuterConnection OpenTransaction(IsolationLevel isolationLevel, string transactionName)
        {
		return
			OpenCore
				(
				(conn)=>
					{
					return conn.BeginTransaction(isolationLevel, transactionName);
					}
				);
        }

    /// <summary>
    /// 插入 begin 和 commit 之间的屏障, 确保数据库访问在事务中.
    /// </summary>
    public
    void VerifyInTransaction()
        {
		// Both Verify methods change no state and only throw, so they serve as guards placed
		// before database work.
		if (m_transaction is null)
			{
			throw new ExecTerm.TerminationException($"{nameof(HOuterConnection)} is not in transaction.");
			}
        }

    /// <summary>
    /// 插入 begin 和 commit 之间的屏障, 确保数据库访问在事务外.
    /// </summary>
    public
    void VerifyNotInTransaction()
        {
		if (m_transaction is not null)
			{
			throw new ExecTerm.TerminationException($"{nameof(HOuterConnection)} is in transaction.");
			}
        }

    public
    void BeginTransaction()
        {
		// A second begin without a commit or rollback in between throws here, which keeps the
		// transaction count per instance at one or zero.
		if (m_transaction is not null)
			{
			throw new ExecTerm.TerminationException($"{nameof(BeginTransaction)} has been called before, commit or rollback first.");
			}

        m_transaction = m_connection.BeginTransaction();
        }

    public
    void BeginTransaction(IsolationLevel isolationLevel)
        {
		if (m_transaction is not null)
			{
			throw new ExecTerm.TerminationException($"{nameof(BeginTransaction)} has been called before, commit or rollback first.");
			}

        m_transaction = m_connection.BeginTransaction(isolationLevel);
        }

    public
    void BeginTransaction(string transactionName)
        {
		if (m_transaction is not null)
			{
			throw new ExecTerm.TerminationException($"{nameof(BeginTransaction)} has been called before, commit or rollback first.");
			}

        m_transaction = m_connection.BeginTransaction(transactionName);
        }

    public
    void BeginTransaction(IsolationLevel isolationLevel, string transactionName)
        {
		if (m_transaction is not null)
			{
			throw new ExecTerm.TerminationException($"{nameof(BeginTransaction)} has been called before, commit or rollback first.");
			}

        m_transaction = m_connection.BeginTransaction(isolationLevel, transactionName);
        }

    public
    void CommitTransaction()
        {
        if (m_transaction == null)
			{
			throw new ExecTerm.TerminationException($"{nameof(CommitTransaction)} cannot be called before {nameof(BeginTransaction)}.");
			}

        // m_transaction is cleared only after Commit returns. If Commit throws, the field still
        // holds the transaction, IsInTransaction stays true, and RollbackTransaction can still be
        // called.
        m_transaction.Commit();
        m_transaction = null;
        }

    public
    void RollbackTransaction()
        {
        if (m_transaction == null)
			{
			throw new ExecTerm.TerminationException($"{nameof(RollbackTransaction)} cannot be called before {nameof(BeginTransaction)}.");
			}

        // As with commit, the field is reset only when Rollback completes without throwing.
        m_transaction.Rollback();
        m_transaction = null;
        }

    protected override
    HOuterConnection DisposableSelf
        {
        get
            {
            // Hands the generic base class the concrete instance.
            return this;
            }
        }

	[async_local]
    protected override
    void OnSyncDispose()
        {
		// Disposal needs a current instance whose m_connection is this exact SqlConnection object,
		// compared by reference. If there is none, or it holds another connection, it throws
		// before touching the connection.
		var now_slot = CurrentMayN;

		if (now_slot is null)
			{
			throw new ExecTerm.TerminationException($"outer(without tran) {nameof(HOuterConnection)} Dispose, now_slot is null.");
			}

		if (!object.ReferenceEquals(m_connection, now_slot.m_connection))
			{
			throw new ExecTerm.TerminationException($"outer(without tran) {nameof(HOuterConnection)} Dispose, Connection mismatch.");
			}

		// AssociatedHost is notified before Close and Dispose run, so the connection is still in
		// its prior state during that call.
		AssociatedHost.OnConnectionDispose(this);

        // Close runs only when State is Open, while Dispose runs in every case that gets this far.
        // The field is then nulled, so Connection returns null afterwards.
        if (m_connection.State == System.Data.ConnectionState.Open)
			{
            m_connection.Close();
			}

        m_connection.Dispose();
        m_connection = null!;
        }

    /// <summary>
    /// 开启一个新的 Connection.
    /// </summary>
    static public
    async Task<HOuterConnection> Open_A()
        {
		return await
			OpenCore_A
				(
				(connection)=>
					{
					// Mirrors Open with OpenCore_A. Unlike the OpenTransaction_A overloads, it
					// awaits the task instead of returning it directly.
					return null;
					}
				);
        }

    /// <summary>
    /// 开启一个新的 Connection，并 begin transaction.
    /// </summary>
    static public
    Task<HOuterConnection> OpenTransaction_A()
        {
		return
			OpenCore_A
				(
				(connection)=>
					{
					// The delegate calls the synchronous BeginTransaction, the same as in the sync
					// overloads.
					return connection.BeginTransaction();
					}
				);
        }

    /// <summary>
    /// 开启一个新的 Connection，并 begin transaction.
    /// </summary>
    static public
    Task<HOuterConnection> OpenTransaction_A(IsolationLevel isolationLevel)
        {
		return
			OpenCore_A
				(
				(connection)=>
					{
					return connection.BeginTransaction(isolationLevel);
					}
				);
        }

    /// <summary>
    /// 开启一个新的 Connection，并 begin transaction.
    /// </summary>
    static public
    Task<HOuterConnection> OpenTransaction_A(string transactionName)
        {
		return
			OpenCore_A
				(
				(connection)=>
					{
					return connection.BeginTransaction(transactionName);
					}
				);
        }

    /// <summary>
    /// 开启一个新的 Connection，并 begin transaction.
    /// </summary>
    static public
    Task<HOuterConnection> OpenTransaction_A(IsolationLevel isolationLevel, string transactionName)
        {
		return
			OpenCore_A
				(
				(connection)=>
					{
					return connection.BeginTransaction(isolationLevel, transactionName);
					}
				);
        }

    public
    async Task CommitTransaction_A()
        {
        if (m_transaction == null)
			{
			// The message names the sync BeginTransaction as the call that must come first, since
			// no async begin method is declared here.
			throw new ExecTerm.TerminationException($"{nameof(CommitTransaction_A)} cannot be called before {nameof(BeginTransaction)}.");
			}

        // As in CommitTransaction, the field is cleared only after CommitAsync completes without
        // throwing.
        await m_transaction.CommitAsync();
        m_transaction = null;
        }

    public
    async Task RollbackTransaction_A()
        {
        if (m_transaction == null)
			{
			throw new ExecTerm.TerminationException($"{nameof(RollbackTransaction_A)} cannot be called before {nameof(BeginTransaction)}.");
			}

        // m_transaction stays set if RollbackAsync throws, so IsInTransaction still reports true
        // afterwards.
        await m_transaction.RollbackAsync();
        m_transaction = null;
        }
    }
