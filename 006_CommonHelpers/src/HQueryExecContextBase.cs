/*
 * Holds one SQL Server connection context per async flow and turns data-reader result sets into
 * lists of default-constructed items. Constructing a derived instance stores it in an AsyncLocal
 * slot. While it is there, the static members reach it through Current. It either borrows the
 * connection of HOuterConnection.Current or creates and owns its own connection, which it opens at
 * construction or lazily on first use. The reader-based methods park the active reader in the
 * context while rows are read, so code running in that loop can reach it through DataReader.
 * Disposal clears the slot and closes whatever the context owns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace CommonHelpers
{
    /// <summary>
    /// Only one instance may be current per async flow. The constructor refuses a second one, and
    /// OnDispose frees the slot, so instances must be disposed before another is constructed in the
    /// same flow.
    /// </summary>
    [HDbOrmType]
    [HAsyncStatic] // (Because of _AsyncStatic_ "current" context.)
    [HSyncOnlyDisposable]
    public abstract class HQueryExecContextBase : HDisposable
    {
        #region Static: Special resources.
        /// <summary>
        /// Shared by every flow in the AppDomain, unlike _AsyncStatic_. It must be assigned before
        /// any context is constructed, or the constructor throws.
        /// </summary>
        private static volatile HConnectionStringAccessorCallback _ConnectionStringAccessor_; // (AppDomain-scope static.)
        /// <summary>
        /// An AsyncLocal value flows into awaits and child tasks started after it is set. A value
        /// set inside an async callee does not flow back to its caller, which is why the assignment
        /// happens in the synchronous constructor.
        /// </summary>
        private static readonly AsyncLocal<HQueryExecContextBase> _AsyncStatic_ = new AsyncLocal<HQueryExecContextBase>();
        #endregion

        #region Instance fields.
        /// <summary>
        /// True only when no outer connection was found at construction. It decides whether this
        /// context opens, closes and disposes the connection, and OnDispose does not reset it.
        /// </summary>
        private bool _HasConnectionOwnership_;
        /// <summary>
        /// Either a connection borrowed from HOuterConnection or one created here. It is null only
        /// after disposal, which OnDispose uses as its already-disposed test.
        /// </summary>
        private SqlConnection _Connection_;
        /// <summary>
        /// Non-null only while an RSetTo method is reading rows, or while disposal is picking it up
        /// for closing.
        /// </summary>
        private SqlDataReader _DataReader_;
        private IDictionary<string, int> _FieldIndexer_;
        private string _ProcedureName_;
        /// <summary>
        /// Set before an open is tried, so a failed open is never retried. Later EnsureConnected
        /// calls rethrow _ConnectionException_ instead.
        /// </summary>
        private bool _ConnectionOpenAttempt_;
        /// <summary>
        /// The exception from the first failed lazy open, kept so every later EnsureConnected call
        /// fails the same way.
        /// </summary>
        private Exception _ConnectionException_;
        /// <summary>
        /// A caller-supplied object kept with the context; the ParametersDescriptor getter throws
        /// while it is null.
        /// </summary>
        private object _ParametersDescriptor_;
        private object _AdditionalInfo_;
        #endregion

        #region Static: Miscellaneous.
        /// <summary>
        /// The value is read into a local in the constructor, so the null check and the call there
        /// see the same delegate even if another thread swaps it.
        /// </summary>
        [HVolatileAccess]
        public static HConnectionStringAccessorCallback ConnectionStringAccessor { get => _ConnectionStringAccessor_; set => _ConnectionStringAccessor_ = value; } // (Obtains a connection string which is used to open current SQL connection.)
        /// <summary>
        /// The only public test that does not throw when no context exists, because it uses
        /// GetCurrent instead of Current.
        /// </summary>
        [HAsyncStatic]
        public static bool HasCurrentInstance => GetCurrent() != null;
        /// <summary>
        /// Like every member below that uses Current, this throws InvalidOperationException when no
        /// context is current in this flow.
        /// </summary>
        [HAsyncStatic][HOptionalValue]
        protected static IDictionary<string, int> FieldIndexer => Current._FieldIndexer_;
        [HAsyncStatic][HOptionalValue]
        protected static string ProcedureName => Current._ProcedureName_;
        /// <summary>
        /// Readable only during an RSetTo read loop. Outside one, VerifyContext(true) throws before
        /// the HNN call is reached.
        /// </summary>
        [HAsyncStatic]
        public static SqlDataReader DataReader
        {
            get
            {
                VerifyContext(true);
                return HNN._(Current._DataReader_);
            }
        }
        [HAsyncStatic]
        public static bool HasDataReader => Current._DataReader_ != null;
        /// <summary>
        /// May be closed: the connection is opened only by the constructor flag or by
        /// EnsureConnected / GetOpenConnection.
        /// </summary>
        [HAsyncStatic]
        public static SqlConnection Connection => Current._Connection_;
        [HAsyncStatic]
        public static bool ConnectionOpenAttempt => Current._ConnectionOpenAttempt_;
        [HAsyncStatic]
        public static Exception ConnectionException => Current._ConnectionException_;
        [HAsyncStatic]
        public static bool HasConnectionOwnership => Current._HasConnectionOwnership_;
        /// <summary>
        /// Strict accessor: throws when no descriptor is set. GetParametersDescriptor is the
        /// variant that returns null.
        /// </summary>
        [HAsyncStatic]
        public static object ParametersDescriptor
        {
            get
            {
                object parametersDescriptor = Current._ParametersDescriptor_;
                if (parametersDescriptor == null)
                    throw new InvalidOperationException(HLocal.TEXT(
                        "Async-static parameters descriptor is not specified (\"HQueryExecContextBase\").",
                        "Асинхронно-статический дескриптор параметров не задан (\"HQueryExecContextBase\")."));
                return parametersDescriptor;
            }
        }
        /// <summary>
        /// Strict accessor: throws when no info is set. GetAdditionalInfo is the variant that
        /// returns null.
        /// </summary>
        [HAsyncStatic]
        public static object AdditionalInfo
        {
            get
            {
                object additionalInfo = Current._AdditionalInfo_;
                if (additionalInfo == null)
                    throw new InvalidOperationException(HLocal.TEXT(
                        "Async-static additional info is not specified (\"HQueryExecContextBase\").",
                        "Асинхронно-статическая дополнительная информация не задана (\"HQueryExecContextBase\")."));
                return additionalInfo;
            }
        }
        #endregion

        #region Construction.
        public HQueryExecContextBase() : this(false)
        {
        }
        public HQueryExecContextBase(bool openConnection) : this(null, openConnection)
        {
        }
        protected HQueryExecContextBase([HOptional] string procedureName) : this(procedureName, false)
        {
        }
        /// <summary>
        /// The connection string is fetched and null-checked even when an outer connection will be
        /// borrowed, so a missing accessor fails construction in both cases.
        /// </summary>
        protected HQueryExecContextBase([HOptional] string procedureName, bool openConnection)
        {
            // Nesting in the same async flow is rejected: a second construction before the first
            // is disposed throws here.
            if (HasCurrentInstance)
                throw new InvalidOperationException(HLocal.TEXT(
                    "Attempt to repeatedly create query execution context.",
                    "Попытка повторного создания контекста исполнения запроса."));
            HConnectionStringAccessorCallback accessor = ConnectionStringAccessor;
            if (accessor == null)
                throw new InvalidOperationException(HLocal.TEXT(
                    "Access to connection string was not provided.",
                    "Не был обеспечен доступ к строке подключения."));
            string connectionString = accessor();
            if (connectionString == null)
                throw new InvalidOperationException(HLocal.TEXT(
                    "Connection string accessor returned null.",
                    "Средство доступа к строке подключения вернуло пустой результат."));
            // A borrowed outer connection is used as it is. This context never opens or closes it,
            // and _HasConnectionOwnership_ stays false.
            SqlConnection connection = HOuterConnection.Current?.Connection;
            if (connection == null)
            {
                _HasConnectionOwnership_ = true;
                connection = new SqlConnection(connectionString);
            }
            // With a borrowed connection the openConnection flag is ignored. The open state is
            // then whatever the outer owner left.
            if (openConnection && _HasConnectionOwnership_)
            {
                _ConnectionOpenAttempt_ = true;
                connection.Open();
            }
            _FieldIndexer_ = new Dictionary<string, int>();
            _ProcedureName_ = procedureName;
            _Connection_ = connection;
            base.ValidateDisposable();
            // Registering itself as current is the last step, so any earlier throw leaves no
            // context installed in this flow.
            SetCurrent(this);
        }
        #endregion

        #region Static: "Faster access" overloading for parameterless RSetTo-methods.
        /// <summary>
        /// Single-result-set form: resultSetNo 0 keeps the result-set number out of the
        /// VerifyFieldCount error text.
        /// </summary>
        [HAsyncStatic]
        public static List<RSet_Item> RSetToList<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            return RSetToList<RSet_Item>(resultSetNo: 0, dataReader, closeReader);
        }
        /// <summary>
        /// Strict form. A reader with no columns throws ArgumentException. Otherwise one new
        /// RSet_Item is added per row Read returns, so 3 rows give a list of 3 items and 0 rows
        /// give an empty list.
        /// </summary>
        [HAsyncStatic]
        public static List<RSet_Item> RSetToList<RSet_Item>(int resultSetNo, SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            // 1. Validate the arguments.
            HArgChecking.VerifyNotNull(dataReader);
            // Opens the owned connection if no open has been tried yet, or rethrows an earlier
            // open failure.
            EnsureConnected();
            #region (This code allows us to run the action in try / finally mode.)
            // Closing and disposing happen only when the caller passed ownership of the reader
            // through closeReader.
            Action afterRead = () =>
            {
                if (closeReader)
                {
                    dataReader.Close();
                    dataReader.Dispose();
                }
            };
            #endregion

            List<RSet_Item> resultList;
            // Save data reader into the current context.
            var curr = Current; curr._DataReader_ = dataReader;
            try
            {
                VerifyFieldCount(resultSetNo, dataReader); resultList = new List<RSet_Item>();
                while (dataReader.Read())
                    resultList.Add(new RSet_Item());
            }
            catch
            {
                // On failure the reader is closed before the exception is rethrown. The HOps.Try
                // wrapper keeps a close failure from taking the place of the read exception.
                HOps.Try(afterRead);
                throw;
            }
            finally
            {
                // Runs on both paths. On success the reader is detached before afterRead closes
                // it, so a close failure never leaves a dead reader in the context.
                curr._DataReader_ = null; // (I don't set the context to null (releasing the resource), because the client (who called expression using the "current" context) should do that himself.)
            }
            // Called directly on the success path, so a failure while closing the reader reaches
            // the caller.
            afterRead();
            return resultList;
        }
        /// <summary>
        /// Lenient form: a reader with FieldCount 0, such as one for a statement that returns no
        /// result set, gives null instead of throwing. Any result set, even one with no rows, gives
        /// a list.
        /// </summary>
        [HAsyncStatic][HOptionalResult]
        public static List<RSet_Item> RSetToListOrNull<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            // 1. Validate the arguments:
            HArgChecking.VerifyNotNull(dataReader);
            EnsureConnected();
            #region This code allows us to run the action in try / finally mode.
            Action afterRead = () =>
            {
                if (closeReader)
                {
                    dataReader.Close();
                    dataReader.Dispose();
                }
            };
            #endregion
            List<RSet_Item> resultList = null;
            // Save data reader into the current context.
            var curr = Current;
            curr._DataReader_ = dataReader;
            try
            {
                // No VerifyFieldCount call here; the zero-column case is the null result instead
                // of an error.
                if (dataReader.FieldCount > 0) // Result-set is detected.
                {
                    resultList = new List<RSet_Item>();

                    while (dataReader.Read())
                        resultList.Add(new RSet_Item());
                }
            }
            catch
            {
                HOps.Try(afterRead);
                throw;
            }
            finally
            {
                curr._DataReader_ = null; // (I don't set the context to null (releasing the resource), because the client (who called expression using the "current" context) should do that himself.)
            }
            afterRead(); // Not "HOps.Try(afterRead);" (it won't report a failure in case of otherwise successful operation.)
            return resultList;
        }
        /// <summary>
        /// command is passed by reference because HSqlCommandDispose.ExecuteReader takes it by ref
        /// and may change the caller's variable.
        /// </summary>
        [HAsyncStatic][HOptionalResult]
        public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>([HRequired] ref SqlCommand command) where RSet_Item : new() // !!! BYREF
        {
            // Shortcut access (with default "beforeScan" argument value):
            return NakedDoReaderCommandX<RSet_Item>(null, ref command);
        }
        [HAsyncStatic][HOptionalResult]
        public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>(string commandText) where RSet_Item : new()
        {
            // Shortcut access (with default "beforeScan" argument value):
            return NakedDoReaderCommandX<RSet_Item>(beforeScan: (null), commandText);
        }
        /// <summary>
        /// With an empty params list the array is empty, not null, so the null check in the X
        /// overload passes.
        /// </summary>
        [HAsyncStatic][HOptionalResult]
        public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>(string commandText, params SqlParameter[] sqlParams)  where RSet_Item : new()
        {
            // Shortcut access (with default "beforeScan" argument value):
            return NakedDoReaderCommandX<RSet_Item>(null, commandText, sqlParams);
        }
        /// <summary>
        /// The format arguments are passed on to HSqlOperator.ExecuteReaderFmt, which builds the
        /// command text from them.
        /// </summary>
        [HAsyncStatic][HOptionalResult]
        public static List<RSet_Item> NakedDoReaderCommandFmt<RSet_Item>(string commandTextFmt, params object[] parameters) where RSet_Item : new()
        {
            // Shortcut access (with default "beforeScan" argument value):
            return NakedDoReaderCommandFmtX<RSet_Item>(null, commandTextFmt, parameters);
        }
        #endregion

        #region Static: Fundamental expressions.
        /// <summary>
        /// Fundamental flow shared by every Naked overload: connect, execute, run beforeScan once
        /// the reader exists but before any row is read, then collect rows leniently. The reader is
        /// always closed afterwards.
        /// </summary>
        [HAsyncStatic][HOptionalResult]
        public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>([HOptional] Action beforeScan, [HRequired] ref SqlCommand command) where RSet_Item : new()
        {
            // 1. Validate the arguments:
            HArgChecking.VerifyNotNull(command);
            EnsureConnected();
            SqlDataReader reader = HSqlCommandDispose.ExecuteReader(ref command); // BYREF "command".
            // beforeScan runs outside RSetToListOrNull, so a throw here skips the closeReader
            // handling and leaves the reader unclosed.
            beforeScan?.Invoke();
            return RSetToListOrNull<RSet_Item>(reader, closeReader: true);
        }
        [HAsyncStatic][HOptionalResult]
        public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>([HOptional] Action beforeScan, string commandText) where RSet_Item : new()
        {
            // 1. Validate the arguments:
            HArgChecking.VerifyNotNull(commandText);
            EnsureConnected();
            // OuterTransaction is the transaction of HOuterConnection.Current, or null when there
            // is none. Commands on a borrowed connection therefore join the outer transaction.
            SqlDataReader reader = new HSqlOperator(Connection).ExecuteReader(OuterTransaction, commandText);
            beforeScan?.Invoke();
            return RSetToListOrNull<RSet_Item>(reader, closeReader: true);
        }
        [HAsyncStatic][HOptionalResult]
        public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>([HOptional] Action beforeScan, string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
        {
            // 1. Validate the arguments:
            HArgChecking.VerifyNotNulls(commandText, sqlParams);
            EnsureConnected();
            SqlDataReader reader = new HSqlOperator(Connection).ExecuteReader(OuterTransaction, commandText, sqlParams);
            beforeScan?.Invoke();
            return RSetToListOrNull<RSet_Item>(reader, closeReader: true);
        }
        [HAsyncStatic][HOptionalResult]
        public static List<RSet_Item> NakedDoReaderCommandFmtX<RSet_Item>([HOptional] Action beforeScan, string commandTextFmt, params object[] parameters) where RSet_Item : new()
        {
            // 1. Validate the arguments:
            HArgChecking.VerifyNotNulls(commandTextFmt, parameters);
            EnsureConnected();
            SqlDataReader reader = new HSqlOperator(Connection).ExecuteReaderFmt(OuterTransaction, commandTextFmt, parameters);
            beforeScan?.Invoke();
            return RSetToListOrNull<RSet_Item>(reader, closeReader: true);
        }
        #endregion

        #region Static: Additional surface.
        public static void VerifyFieldCount(SqlDataReader dataReader)
        {
            VerifyFieldCount(resultSetNo: 0, dataReader);
        }
        /// <summary>
        /// A FieldCount of 0 or less means the reader has no result set. The message names the set
        /// only when resultSetNo is positive: for resultSetNo 2 it reads "Result-set is not found
        /// or is invalid (#2)." with the procedure name appended when one is set.
        /// </summary>
        public static void VerifyFieldCount(int resultSetNo, SqlDataReader dataReader)
        {
            HArgChecking.VerifyNotNull(dataReader);
            if (dataReader.FieldCount <= 0)
            {
                if (resultSetNo > 0)
                    throw new ArgumentException(AppendProcNameToMessage(HLocal.TEXT(
                        $"Result-set is not found or is invalid (#{resultSetNo}).",
                        $"Резалт-сет не обнаружен либо является недействительным (#{resultSetNo}).")));
                else
                    throw new ArgumentException(AppendProcNameToMessage(HLocal.TEXT(
                        "Result-set is not found or is invalid.",
                        "Резалт-сет не обнаружен либо является недействительным.")));
            }
        }
        #endregion

        #region Static: Asynchronous RSetTo-methods.
        /// <summary>
        /// Async counterparts follow the same rules as the sync methods above.
        /// ConfigureAwait(false) does not affect them, because the context lives in AsyncLocal and
        /// not in a synchronization context.
        /// </summary>
        [HAsyncStatic]
        public static Task<List<RSet_Item>> RSetToList_A<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            return RSetToList_A<RSet_Item>(resultSetNo: 0, dataReader, closeReader);
        }
        [HAsyncStatic]
        public static async Task<List<RSet_Item>> RSetToList_A<RSet_Item>(int resultSetNo, SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            // 1. Validate the arguments.
            HArgChecking.VerifyNotNull(dataReader);
            // The awaited open uses the same open-once rules as EnsureConnected, through
            // DoEnsureConnected_A.
            await EnsureConnected_A().ConfigureAwait(false);
            Action afterRead = () =>
            {
                if (closeReader)
                {
                    dataReader.Close();
                    dataReader.Dispose();
                }
            };
            // Save data reader into the current context.
            var curr = Current;
            curr._DataReader_ = dataReader;
            List<RSet_Item> resultList;
            try
            {
                VerifyFieldCount(resultSetNo, dataReader);
                resultList = new List<RSet_Item>();
                // ReadAsync keeps the wait for network I/O off the calling thread. The reader
                // stays parked in the context across every await because the AsyncLocal value
                // flows with the continuation.
                while (await dataReader.ReadAsync().ConfigureAwait(false))
                    resultList.Add(new RSet_Item());
            }
            catch
            {
                HOps.Try(afterRead);
                throw;
            }
            finally
            {
                curr._DataReader_ = null;
            }
            afterRead();
            return resultList;
        }
        [HAsyncStatic][HOptionalResult]
        public static async Task<List<RSet_Item>> RSetToListOrNull_A<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            // 1. Validate the arguments:
            HArgChecking.VerifyNotNull(dataReader);
            await EnsureConnected_A().ConfigureAwait(false);
            Action afterRead = () =>
            {
                if (closeReader)
                {
                    dataReader.Close();
                    dataReader.Dispose();
                }
            };
            List<RSet_Item> resultList = null;
            // Save data reader into the current context.
            var curr = Current;
            curr._DataReader_ = dataReader;
            try
            {
                if (dataReader.FieldCount > 0) // Result-set is detected.
                {
                    resultList = new List<RSet_Item>();
                    while (await dataReader.ReadAsync().ConfigureAwait(false))
                        resultList.Add(new RSet_Item());
                }
            }
            catch
            {
                HOps.Try(afterRead);
                throw;
            }
            finally
            {
                curr._DataReader_ = null;
            }
            afterRead();
            return resultList;
        }
        /// <summary>
        /// Unlike the sync overload, the command is taken by value, because async methods cannot
        /// have ref parameters.
        /// </summary>
        [HAsyncStatic][HOptionalResult]
        public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
        {
            return NakedDoReaderCommandX_A<RSet_Item>(null, command);
        }
        [HAsyncStatic][HOptionalResult]
        public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(string commandText) where RSet_Item : new()
        {
            return NakedDoReaderCommandX_A<RSet_Item>(beforeScan: (null), commandText);
        }
        [HAsyncStatic][HOptionalResult]
        public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
        {
            return NakedDoReaderCommandX_A<RSet_Item>(null, commandText, sqlParams);
        }
        [HAsyncStatic][HOptionalResult]
        public static Task<List<RSet_Item>> NakedDoReaderCommandFmt_A<RSet_Item>(string commandTextFmt, params object[] parameters) where RSet_Item : new()
        {
            return NakedDoReaderCommandFmtX_A<RSet_Item>(null, commandTextFmt, parameters);
        }
        [HAsyncStatic][HOptionalResult]
        public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>([HOptional] Action beforeScan, SqlCommand command) where RSet_Item : new()
        {
            // 1. Validate the arguments:
            HArgChecking.VerifyNotNull(command);
            await EnsureConnected_A().ConfigureAwait(false);
            // HSqlCommandDispose.ExecuteReader_A gets the command by value, so unlike the sync
            // path any change it makes is not written back to the caller's variable.
            SqlDataReader reader = await HSqlCommandDispose.ExecuteReader_A(command).ConfigureAwait(false);
            beforeScan?.Invoke();
            return await RSetToListOrNull_A<RSet_Item>(reader, closeReader: true).ConfigureAwait(false);
        }
        [HAsyncStatic][HOptionalResult]
        public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>([HOptional] Action beforeScan, string commandText) where RSet_Item : new()
        {
            // 1. Validate the arguments:
            HArgChecking.VerifyNotNull(commandText);
            await EnsureConnected_A().ConfigureAwait(false);
            SqlDataReader reader = await new HSqlOperator(Connection).ExecuteReader_A(OuterTransaction, commandText).ConfigureAwait(false);
            beforeScan?.Invoke();
            return await RSetToListOrNull_A<RSet_Item>(reader, closeReader: true).ConfigureAwait(false);
        }
        [HAsyncStatic][HOptionalResult]
        public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>([HOptional] Action beforeScan, string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
        {
            // 1. Validate the arguments:
            HArgChecking.VerifyNotNulls(commandText, sqlParams);
            await EnsureConnected_A().ConfigureAwait(false);
            SqlDataReader reader = await new HSqlOperator(Connection).ExecuteReader_A(OuterTransaction, commandText, sqlParams).ConfigureAwait(false);
            beforeScan?.Invoke();
            return await RSetToListOrNull_A<RSet_Item>(reader, closeReader: true).ConfigureAwait(false);
        }
        [HAsyncStatic][HOptionalResult]
        public static async Task<List<RSet_Item>> NakedDoReaderCommandFmtX_A<RSet_Item>([HOptional] Action beforeScan, string commandTextFmt, params object[] parameters) where RSet_Item : new()
        {
            // 1. Validate the arguments:
            HArgChecking.VerifyNotNulls(commandTextFmt, parameters);
            await EnsureConnected_A().ConfigureAwait(false);
            SqlDataReader reader = await new HSqlOperator(Connection).ExecuteReaderFmt_A(OuterTransaction, commandTextFmt, parameters).ConfigureAwait(false);
            beforeScan?.Invoke();
            return await RSetToListOrNull_A<RSet_Item>(reader, closeReader: true).ConfigureAwait(false);
        }
        #endregion

        #region Static: Connection.
        /// <summary>
        /// Strict open: throws if any open has already been tried, including one made by the
        /// constructor flag. For a borrowed connection with no attempt it does nothing.
        /// </summary>
        [HAsyncStatic]
        public static void Connect()
        {
            Current.DoConnect();
        }
        private void DoConnect()
        {
            if (_ConnectionOpenAttempt_)
                throw ConnectionError_RepeatedAttempt;
            DoEnsureConnected();
        }
        private static InvalidOperationException ConnectionError_RepeatedAttempt =>
            new InvalidOperationException(HLocal.TEXT(
                "Attempt of repeatedly connection from \"HQueryExecContextBase\".",
                "Попытка повторного подключения из \"HQueryExecContextBase\"."));
        [HAsyncStatic]
        public static void EnsureConnected()
        {
            Current.DoEnsureConnected();
        }
        /// <summary>
        /// Idempotent open. On a borrowed connection it returns at once. After a failed attempt it
        /// rethrows the stored exception. After a successful one it only checks that the connection
        /// is still Open. Otherwise it makes the single attempt.
        /// </summary>
        private void DoEnsureConnected()
        {
            if (!_HasConnectionOwnership_)
                return;
            if (_ConnectionOpenAttempt_)
            {
                if (_ConnectionException_ != null)
                    throw _ConnectionException_;
                // A connection that was opened but has since closed, for example by the server, is
                // reported here and not reopened.
                EnsureConnected_UnexpectedConnectionState(_Connection_);
            }
            else
            {
                // Set before Open, so an Open that throws still counts as the one allowed attempt.
                _ConnectionOpenAttempt_ = true;
                try
                {
                    _Connection_.Open();
                }
                catch (Exception ex)
                {
                    // Stored before rethrowing so later calls fail with the same exception object,
                    // without dialing the server again.
                    _ConnectionException_ = ex;
                    throw;
                }
            }
        }
        internal static void EnsureConnected_UnexpectedConnectionState(SqlConnection connection)
        {
            if (connection.State != ConnectionState.Open)
                throw new InvalidOperationException(HLocal.TEXT(
                    "Connection state is unexpectendly not open connection state.",
                    "Статус подключения неожиданно не является статусом открытого подключения."));
        }
        [HAsyncStatic]
        public static SqlConnection GetOpenConnection()
        {
            return Current.DoGetOpenConnection();
        }
        /// <summary>
        /// EnsureConnected works on the current context, so this is meaningful only when this
        /// instance is the current one, which GetOpenConnection guarantees.
        /// </summary>
        private SqlConnection DoGetOpenConnection()
        {
            EnsureConnected();
            return _Connection_;
        }
        [HAsyncStatic]
        public static async Task Connect_A()
        {
            await Current.DoConnect_A().ConfigureAwait(false);
        }
        private async Task DoConnect_A()
        {
            if (_ConnectionOpenAttempt_)
                throw ConnectionError_RepeatedAttempt;
            await DoEnsureConnected_A().ConfigureAwait(false);
        }
        [HAsyncStatic]
        public static async Task EnsureConnected_A()
        {
            await Current.DoEnsureConnected_A().ConfigureAwait(false);
        }
        /// <summary>
        /// Same decision order as DoEnsureConnected, with OpenAsync for the single open attempt.
        /// </summary>
        private async Task DoEnsureConnected_A()
        {
            if (!_HasConnectionOwnership_)
                return;
            if (_ConnectionOpenAttempt_)
            {
                if (_ConnectionException_ != null)
                    throw _ConnectionException_;
                EnsureConnected_UnexpectedConnectionState(_Connection_);
                return;
            }
            _ConnectionOpenAttempt_ = true;
            try
            {
                await _Connection_.OpenAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _ConnectionException_ = ex;
                throw;
            }
        }
        [HAsyncStatic]
        public static async Task<SqlConnection> GetOpenConnection_A()
        {
            return await Current.DoGetOpenConnection_A().ConfigureAwait(false);
        }
        private async Task<SqlConnection> DoGetOpenConnection_A()
        {
            await EnsureConnected_A().ConfigureAwait(false);
            return _Connection_;
        }
        #endregion

        #region Static: Context info.
        [HAsyncStatic]
        public static void VerifyContext()
        {
            VerifyContext(false);
        }
        /// <summary>
        /// Without verifyDataReader this only proves a context exists, since the Current getter
        /// throws otherwise. With it, a context that is not inside a read loop also throws.
        /// </summary>
        [HAsyncStatic]
        public static void VerifyContext(bool verifyDataReader)
        {
            HQueryExecContextBase curr = Current;
            if (verifyDataReader && curr._DataReader_ == null)
                throw new InvalidOperationException(HLocal.TEXT(
                    "Async-static query execution context is unavailable (\"HQueryExecContextBase\").",
                    "Асинхронно-статический контекст исполнения запроса для недоступен (\"HQueryExecContextBase\")."));
        }
        [HAsyncStatic][HOptionalResult]
        public static string GetProcedureName()
        {
            return ProcedureName;
        }
        /// <summary>
        /// Throws when the context was constructed without a procedure name, as the public
        /// constructors do.
        /// </summary>
        [HAsyncStatic][HStrictResult]
        public static string StrictGetProcedureName()
        {
            return ProcedureName ?? throw new InvalidOperationException(HLocal.TEXT(
                "Stored procedure name is unavailable (because the query is not stored procedure).",
                "Имя хранимой процедуры недоступно (потому что запрос не является хранимой процедурой)."));
        }
        /// <summary>
        /// Passing null has the same effect as ResetParametersDescriptor.
        /// </summary>
        [HAsyncStatic]
        public static void SetParametersDescriptor(object parameters)
        {
            Current._ParametersDescriptor_ = parameters;
        }
        [HAsyncStatic]
        public static void ResetParametersDescriptor()
        {
            Current._ParametersDescriptor_ = null;
        }
        [HAsyncStatic]
        public static object GetParametersDescriptor()
        {
            return Current._ParametersDescriptor_;
        }
        [HAsyncStatic]
        public static bool HasParametersDescriptor()
        {
            return GetParametersDescriptor() != null;
        }
        [HAsyncStatic]
        public static void SetAdditionalInfo(object info)
        {
            Current._AdditionalInfo_ = info;
        }
        [HAsyncStatic]
        public static void ResetAdditionalInfo()
        {
            Current._AdditionalInfo_ = null;
        }
        [HAsyncStatic]
        public static object GetAdditionalInfo()
        {
            return Current._AdditionalInfo_;
        }
        /// <summary>
        /// Same as HasParametersDescriptor, but for the additional-info slot.
        /// </summary>
        [HAsyncStatic]
        public static bool HastAdditionalInfo()
        {
            return GetAdditionalInfo() != null;
        }
        /// <summary>
        /// With a procedure name set, message "Bad data" and procedure "p1" give "Bad data\n(Stored
        /// procedure: [p1].)" in the English variant. Without a name the message comes back
        /// unchanged.
        /// </summary>
        [HAsyncStatic]
        public static string AppendProcNameToMessage(string message)
        {
            HArgChecking.VerifyNotNull(message);
            string procedureName = ProcedureName;
            return procedureName != null
                ? HString.FormatAsText(HLocal.TEXT("{0}\n(Stored procedure: [{1}].)", "{0}\n(Хранимая процедура: [{1}].)"), message, procedureName)
                : message;
        }
        #endregion

        #region Current context.
        /// <summary>
        /// Throwing accessor behind almost every static member. HasCurrentInstance is the only
        /// public test that does not throw.
        /// </summary>
        [HAsyncStatic][HStrictResult]
        protected static HQueryExecContextBase Current
        {
            get
            {
                HQueryExecContextBase curr = GetCurrent();
                if (curr == null)
                    throw new InvalidOperationException(HLocal.TEXT(
                        "Query execution context is absent (\"HQueryExecContextBase\").",
                        "Отсутствует контекст исполнения запроса (\"HQueryExecContextBase\")."));
                return curr;
            }
        }
        [HAsyncStatic][HOptionalResult]
        private static HQueryExecContextBase GetCurrent()
        {
            return _AsyncStatic_.Value;
        }
        [HAsyncStatic]
        private static void SetCurrent([HOptional] HQueryExecContextBase instance)
        {
            _AsyncStatic_.Value = instance;
        }
        /// <summary>
        /// Null when there is no outer connection, so commands on an owned connection run without a
        /// transaction.
        /// </summary>
        [HAsyncStatic][HOptionalValue]
        private static SqlTransaction OuterTransaction => HOuterConnection.Current?.Transaction;
        #endregion

        #region Disposal.
        /// <summary>
        /// The null-connection check makes a second call a no-op. Current is cleared first, and all
        /// fields are detached before any close runs, so a failing close cannot leave a half-live
        /// context registered.
        /// </summary>
        [HAsyncStatic]
        protected override void OnDispose(bool synchronous)
        {
            // Disposal must be synchronous; HAssertion.Verify(synchronous) checks this.
            HAssertion.Verify(synchronous);
            if (_Connection_ == null)
                return;
            SetCurrent(null);
            SqlConnection conn = HOps.NullExchange(ref _Connection_);
            SqlDataReader rdr = HOps.NullExchange(ref _DataReader_);
            _FieldIndexer_ = null;
            _ProcedureName_ = null;
            _ConnectionOpenAttempt_ = false;
            _ConnectionException_ = null;
            Exception exception = null;
            // A reader is present only if disposal happens during a read loop, for example from
            // code inside an RSet_Item constructor.
            if (rdr != null)
            {
                HOps.Try(ref exception, () => rdr.Close());
                HOps.Try(ref exception, () => rdr.Dispose());
            }
            // A borrowed outer connection is left as it is; only a connection this context created
            // is closed and disposed.
            if (_HasConnectionOwnership_)
            {
                HOps.Try(ref exception, () => conn.Close());
                HOps.Try(ref exception, () => conn.Dispose());
            }
            // Each close and dispose step has already run before a collected exception is thrown,
            // so one failure does not skip the rest of the cleanup.
            if (exception != null)
                throw exception;
        }
        #endregion

        #region Static: Parameters.
        /// <summary>
        /// The parameter helpers below only forward to HSqlCommand / HSqlParam. The Nullable
        /// variants accept a null value where the plain ones mark it as required.
        /// </summary>
        public static void AddParameters(SqlCommand command, params SqlParameter[] sqlParameters)
        {
            HSqlCommand.AddParameters(command, sqlParameters);
        }
        public static SqlParameter AddInputParam(SqlCommand command, string paramName, object value)
        {
            return HSqlParam.AddIn(command, paramName, value);
        }
        public static SqlParameter AddInOutParam(SqlCommand command, string paramName, object value)
        {
            return HSqlParam.AddInOut(command, paramName, value);
        }
        public static SqlParameter AddRetValueParam(SqlCommand command)
        {
            return HSqlParam.AddRetValue(command);
        }
        public static SqlParameter AddInputParam(SqlCommand command, string paramName, DbType dbType, object value)
        {
            return HSqlParam.AddIn(command, paramName, dbType, value);
        }
        public static SqlParameter AddOutputParam(SqlCommand command, string paramName, DbType dbType)
        {
            return HSqlParam.AddOut(command, paramName, dbType);
        }
        public static SqlParameter AddInOutParam(SqlCommand command, string paramName, DbType dbType, object value)
        {
            return HSqlParam.AddInOut(command, paramName, dbType, value);
        }
        public static SqlParameter AddRetValueParam(SqlCommand command, DbType dbType)
        {
            return HSqlParam.AddRetValue(command, dbType);
        }
        public static SqlParameter AddNullableInputParam(SqlCommand command, string paramName, [HOptional] object value)
        {
            return HSqlParam.AddNullableIn(command, paramName, value);
        }
        public static SqlParameter AddNullableInOutParam(SqlCommand command, string paramName, [HOptional] object value)
        {
            return HSqlParam.AddNullableInOut(command, paramName, value);
        }
        public static SqlParameter AddNullableRetValueParam(SqlCommand command)
        {
            return HSqlParam.AddNullableRetValue(command);
        }
        public static SqlParameter AddNullableInputParam(SqlCommand command, string paramName, DbType dbType, [HOptional] object value)
        {
            return HSqlParam.AddNullableIn(command, paramName, dbType, value);
        }
        public static SqlParameter AddNullableOutputParam(SqlCommand command, string paramName, DbType dbType)
        {
            return HSqlParam.AddNullableOut(command, paramName, dbType);
        }
        public static SqlParameter AddNullableInOutParam(SqlCommand command, string paramName, DbType dbType, [HOptional] object value)
        {
            return HSqlParam.AddNullableInOut(command, paramName, dbType, value);
        }
        public static SqlParameter AddNullableRetValueParam(SqlCommand command, DbType dbType)
        {
            return HSqlParam.AddNullableRetValue(command, dbType);
        }
        #endregion
    }
}
