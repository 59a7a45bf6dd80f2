namespace CommonHelpers
{
  using System.Threading;
  using System.Runtime.CompilerServices;
  using System;
  using System.Data.SqlClient;
  using System.Data;
  using System.Threading.Tasks;

  // Позволяет декларировать рамку обрамляющего подключения (и, возможно, его транзакции), которую
  //   процедуры доступа к БД используют в текущем async-контексте. Экземпляр создаётся методами
  //   \Open\E и \OpenTransaction\E и становится текущим обрамляющим подключением до освобождения.
  //
  [HDbOrmType]
  [HSyncOnlyDisposable]
  public class HOuterConnection : HDisposable
  {
    SqlConnection? _Connection_;
    SqlTransaction? _Transaction_;

    // Возвращает истину в том и только в том случае, если в текущем async-контексте присутствует
    //   объект типа \HOuterConnection\E.
    //
    [HAsyncStatic]
    public static bool HasCurrentInstance => (Current is not null);

    // Если в текущем async-контексте присутствует объект типа \HOuterConnection\E, то возвращает
    //   этот объект; в противном случае возвращает \null\E.
    //
    [HAsyncStatic]
    [HOptionalValue]
    public static HOuterConnection? Current => GetCurrent();

    // Если в текущем async-контексте присутствует объект типа \HOuterConnection\E, то возвращает
    //   этот объект; в противном случае выбрасывает исключительную ситуацию.
    //
    [HAsyncStatic]
    public static HOuterConnection CurrentNN
    {
      // Use this when the caller cannot continue without an outer connection; Current returns null
      // instead of throwing.
      get
      {
        HOuterConnection? result = GetCurrent();
        if (result is null)
          throw new InvalidOperationException(
            HLocal.TEXT("Outer connection instance is absent (\"HOuterConnection\").", "Отсутствует экземпляр обрамляющего подключения (\"HOuterConnection\")."));

        return result;
      }
    }

    // Возвращает SQL-подключение, которое ассоциировано с данным экземпляром.
    //
    public SqlConnection Connection =>  _Connection_ ?? throw new InvalidOperationException($"\"{nameof(Connection)}\"-property has not been initialized (\"{nameof(HOuterConnection)}\").");

    // Возвращает строку подключения, которая использовалась при создании данного экземпляра.
    //
    public string ConnectionString { get; }

    // Возвращает значение, указывающее на наличие в данном обрамляющем подключении действующей
    //   транзакции.
    //
    public bool IsInTransaction => (Transaction is not null);

    // Возвращает SQL-транзакцию, которая ассоциирована с подключением данного экземпляра, либо \null\E.
    //
    [HOptionalValue]
    public SqlTransaction? Transaction => _Transaction_;

    // Если в текущий момент выполняется транзакция с подключением данного экземпляра, то возвращает
    //   её; в противном случае выбрасывает исключение.
    //
    public SqlTransaction TransactionNN
    {
      get
      {
        SqlTransaction? result = Transaction;
        return result ?? throw OpenTransactionWasExpected_Error();
      }
    }

    // Открывает обрамляющее подключение, создавая нужный экземпляр, которому присваивается статус
    //   "текущее обрамляющее подключение".
    //
    public static HOuterConnection Open()
    {
      // The constructor throws if this flow already has a current instance, so no connection is
      // opened in that case.
      HOuterConnection result = new HOuterConnection();
      SqlConnection connection = new SqlConnection(result.ConnectionString);
      // If Open throws, the instance has no connection and is not made current, so nothing is left
      // registered.
      connection.Open();
      result._Connection_ = connection;

      result.ValidateDisposable();
      SetCurrent(result);

      return result;
    }

    // Открывает обрамляющее подключение, создавая нужный экземпляр, которому присваивается статус
    //   "текущее обрамляющее подключение". Тут же начинает транзакцию обрамляющего подключения.
    //
    public static HOuterConnection OpenTransaction()
    {
      return OpenTransaction((SqlConnection conn) => conn.BeginTransaction());
    }

    // Открывает обрамляющее подключение, создавая нужный экземпляр, которому присваивается статус
    //   "текущее обрамляющее подключение". Тут же начинает транзакцию обрамляющего подключения.
    //
    public static HOuterConnection OpenTransaction(IsolationLevel isolationLevel)
    {
      return OpenTransaction((SqlConnection conn) => conn.BeginTransaction(isolationLevel));
    }

    // Открывает обрамляющее подключение, создавая нужный экземпляр, которому присваивается статус
    //   "текущее обрамляющее подключение". Тут же начинает транзакцию обрамляющего подключения.
    //
    public static HOuterConnection OpenTransaction(string transactionName)
    {
      return OpenTransaction((SqlConnection conn) => conn.BeginTransaction(transactionName));
    }

    // Открывает обрамляющее подключение, создавая нужный экземпляр, которому присваивается статус
    //   "текущее обрамляющее подключение". Тут же начинает транзакцию обрамляющего подключения.
    //
    public static HOuterConnection OpenTransaction(IsolationLevel isolationLevel, string transactionName)
    {
      return OpenTransaction((SqlConnection conn) => conn.BeginTransaction(isolationLevel, transactionName));
    }

    private static HOuterConnection OpenTransaction(Func<SqlConnection, SqlTransaction> beginTransaction)
    {
      HOuterConnection result = new HOuterConnection();
      SqlConnection conn = new SqlConnection(result.ConnectionString);
      conn.Open();
      // If the transaction cannot start, the opened connection is closed before the error is
      // passed on, so it does not leak. HOps.Try keeps any error from Close from replacing the
      // original one.
      try
      {
        result._Transaction_ = beginTransaction(conn);
      }
      catch
      {
        HOps.Try(() => conn.Close());
        throw;
      }
      // The connection is assigned only after the transaction has started, so a failed start
      // leaves no half-built instance.
      result._Connection_ = conn;

      result.ValidateDisposable();
      // Becomes current last, only after the connection and transaction are both ready.
      SetCurrent(result);

      return result;
    }

    // Проверяет наличие открытой транзакции, выбрасывая исключение (типа \InvalidOperationException\E)
    //   в случае отсутствия.
    //
    public void VerifyInTransaction()
    {
      if (!IsInTransaction)
        throw OpenTransactionWasExpected_Error();
    }

    // Проверяет отсутствие открытой транзакции, выбрасывая исключение (типа \InvalidOperationException\E)
    //   в случае присутствия.
    //
    public void VerifyNotInTransaction()
    {
      if (IsInTransaction)
        throw new InvalidOperationException(
          HLocal.TEXT("Open transaction was not expected.", "Не ожидалось наличия открытой транзакции."));
    }

    private static InvalidOperationException OpenTransactionWasExpected_Error()
    {
      return new InvalidOperationException(
        HLocal.TEXT("Open transaction was expected.", "Ожидалась открытая транзакция."));
    }

    // Открывает транзакцию обрамляющего подключения.
    //
    public void BeginTransaction()
    {
      BeginTransaction((SqlConnection conn) => conn.BeginTransaction());
    }

    // Открывает транзакцию обрамляющего подключения.
    //
    public void BeginTransaction(IsolationLevel isolationLevel)
    {
      BeginTransaction((SqlConnection conn) => conn.BeginTransaction(isolationLevel));
    }

    // Открывает транзакцию обрамляющего подключения.
    //
    public void BeginTransaction(string transactionName)
    {
      BeginTransaction((SqlConnection conn) => conn.BeginTransaction(transactionName));
    }

    // Открывает транзакцию обрамляющего подключения.
    //
    public void BeginTransaction(IsolationLevel isolationLevel, string transactionName)
    {
      BeginTransaction((SqlConnection conn) => conn.BeginTransaction(isolationLevel, transactionName));
    }

    private void BeginTransaction(Func<SqlConnection, SqlTransaction> beginTransaction)
    {
      // Only one transaction can be active at a time; a second begin throws
      // InvalidOperationException.
      VerifyNotInTransaction();
      _Transaction_ = beginTransaction(Connection);
    }

    // Производит подтверждение транзакции обрамляющего подключения.
    //
    public void CommitTransaction()
    {
      // Throws when no transaction is active. The field is cleared only after Commit succeeds, so
      // a failed commit leaves the transaction referenced.
      SqlTransaction transaction = TransactionNN;
      transaction.Commit();
      _Transaction_ = null;
    }

    // Производит откат транзакции обрамляющего подключения.
    //
    public void RollbackTransaction()
    {
      // The same rule as TransactionNN on the next line: without a transaction,
      // InvalidOperationException is thrown.
      VerifyInTransaction();
      TransactionNN.Rollback();
      _Transaction_ = null;
    }

    // Запрещает создание объекта с вызывающей стороны, а также повторное создание при наличии
    //   текущего экземпляра; получает строку подключения.
    //
    private HOuterConnection()
    {
      // This guard stops a second instance from replacing the current one in the same async flow.
      if (HasCurrentInstance)
        throw new InvalidOperationException(
          HLocal.TEXT("Attempt to repeatedly create \"HOuterConnection\"-object.", "Попытка повторного создания объекта \"HOuterConnection\"."));

      HConnectionStringAccessorCallback? connectionStringAccessorCallback = HQueryExecContextBase.ConnectionStringAccessor;
      if (connectionStringAccessorCallback is null)
        throw HInvOpExceptionCreator.Create(
          HLocal.TEXT("Property is not assigned: \"{0}\".", "Свойство не присвоено: \"{0}\"."),
          "HQueryExecContextBase.ConnectionStringAccessor");

      // The connection string is read once here and stays the same for the life of the instance.
      ConnectionString = connectionStringAccessorCallback();
    }

    [HAsyncStatic]
    protected override void OnDispose(bool synchronous)
    {
      // Async disposal is not supported; the asserted flag is only true for synchronous disposal.
      HAssertion.Verify(synchronous);
      // An instance without an assigned connection is never reported as current, so there is
      // nothing to reset or close.
      if (_Connection_ is null)
            return;

      // Сбрасываем «текущую» информацию:
      SetCurrent(null);

      // Забираем соединение и закрываем его:
      SqlConnection connection = NotNullInterpreter_CH.NN(HOps.NullExchange(ref _Connection_));
      // Checks the connection state before Close; an unexpected state throws, and the connection
      // is then left unclosed.
      HQueryExecContextBase.EnsureConnected_UnexpectedConnectionState(connection);
      connection.Close();
    }

    [HAsyncStatic]
    [HOptionalResult]
    static HOuterConnection? GetCurrent()
    {
      HOuterConnection? current = _AsyncStatic_.Value;
      return (current is not null && current._Connection_ is not null) ? current : null;
    }

    [HAsyncStatic]
    static void SetCurrent([HOptional] HOuterConnection? instance)
    {
      // The value is set in the caller's own execution context, so it reaches later code and its
      // child tasks but not its parent flows.
      _AsyncStatic_.Value = instance;
    }

    public static Task<HOuterConnection> Open_A()
    {
      HOuterConnection result = new HOuterConnection();
      SetCurrent(result);
      return OpenCore_A(result);
    }

    private static async Task<HOuterConnection> OpenCore_A(HOuterConnection result)
    {
      SqlConnection connection = new SqlConnection(result.ConnectionString);
      await connection.OpenAsync().ConfigureAwait(false);
      result._Connection_ = connection;

      result.ValidateDisposable();

      return result;
    }

    public static Task<HOuterConnection> OpenTransaction_A()
    {
      return OpenTransaction_A((SqlConnection conn) => conn.BeginTransaction());
    }

    public static Task<HOuterConnection> OpenTransaction_A(IsolationLevel isolationLevel)
    {
      return OpenTransaction_A((SqlConnection conn) => conn.BeginTransaction(isolationLevel));
    }

    public static Task<HOuterConnection> OpenTransaction_A(string transactionName)
    {
      return OpenTransaction_A((SqlConnection conn) => conn.BeginTransaction(transactionName));
    }

    public static Task<HOuterConnection> OpenTransaction_A(IsolationLevel isolationLevel, string transactionName)
    {
      return OpenTransaction_A((SqlConnection conn) => conn.BeginTransaction(isolationLevel, transactionName));
    }

    static Task<HOuterConnection> OpenTransaction_A(Func<SqlConnection, SqlTransaction> beginTransaction)
    {
      HOuterConnection result = new HOuterConnection();
      SetCurrent(result);
      return OpenTransactionCore_A(result, beginTransaction);
    }

    private static async Task<HOuterConnection> OpenTransactionCore_A(HOuterConnection result, Func<SqlConnection, SqlTransaction> beginTransaction)
    {
      SqlConnection conn = new SqlConnection(result.ConnectionString);
      // The async versions open, begin the transaction and close on failure like the sync ones;
      // the instance is set current in the caller's context and is reported only once connected.
      await conn.OpenAsync().ConfigureAwait(false);
      try
      {
        result._Transaction_ = beginTransaction(conn);
      }
      catch
      {
        HOps.Try(() => conn.Close());
        throw;
      }
      result._Connection_ = conn;

      result.ValidateDisposable();

      return result;
    }

    public async Task CommitTransaction_A()
    {
      SqlTransaction tran = TransactionNN;
      // The field is cleared only after the commit completes without error.
      await tran.CommitAsync().ConfigureAwait(false);
      _Transaction_ = null;
    }

    public async Task RollbackTransaction_A()
    {
      VerifyInTransaction();
      await TransactionNN.RollbackAsync();
      _Transaction_ = null;
    }

    static readonly AsyncLocal<HOuterConnection?> _AsyncStatic_ = new AsyncLocal<HOuterConnection?>();
  }
}
