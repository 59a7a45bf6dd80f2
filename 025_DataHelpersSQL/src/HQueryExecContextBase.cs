using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    [async_local]
    [sync_only_disposable]
    public abstract partial class HQueryExecContextBase : DisposableSyncImpl<HQueryExecContextBase>
    {
        #region user members

        #region Nested Classes

        #region RSetToList
        /// <summary>
        /// Reads a result set into a list.
        /// </summary>
        /// <typeparam name="RSet_Item">The type of the item in the list.</typeparam>
        /// <param name="resultSetNo">Positive.</param>
        /// <param name="dataReader">Protected by <c><paramref name="resultSetNo"/></c>.</param>
        /// <returns>A new list.</returns>
        [async_local]
        public static List<RSet_Item> RSetToList<RSet_Item>([positive] int resultSetNo, SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            // FieldCount is zero when the current result has no columns, for example after a
            // statement that returns no rows. This fails early with the set number in the message
            // instead of returning an empty list that would look like a valid empty result.
            VerifyFieldCount(resultSetNo, dataReader);

            List<RSet_Item> _rsList_ = new();

            // Reads only the current result set. The reader is left on it so the caller can call
            // NextResult for the following set.
            while (dataReader.Read())
            {
                RSet_Item item = new();

                // Columns are mapped through the shared FieldIndexer of this flow, so the indexer
                // has to describe the columns of the result set being read.
                item.ApplyColumnValues_onceGeneratedFrom(dataReader, FieldIndexer);

                _rsList_.Add(item);
            }

            // By default the reader stays open, because the caller may still need later result
            // sets or output parameters. Output and return values are only filled in after the
            // reader is closed.
            if (closeReader)
                dataReader.Close();

            return _rsList_;
        }

        /// <summary>
        /// Reads <c>zero or one</c> result set into a list.
        /// </summary>
        /// <typeparam name="RSet_Item">The type of the item in the list.</typeparam>
        /// <param name="resultSetNo">Positive, or <c>null</c>
        /// to prevent accidental use of the current result set.</param>
        /// <param name="dataReader">The data reader.</param>
        /// <returns>A new list.</returns>
        [async_local]
        public static List<RSet_Item> RSetToListX<RSet_Item>([positive] int? resultSetNo, SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            // A null set number returns an empty list without touching the reader, so the reader's
            // current set cannot be consumed by mistake.
            List<RSet_Item> _rsList_ = resultSetNo == null
                ? new()
                : RSetToList<RSet_Item>(resultSetNo.Value, dataReader, closeReader);

            return _rsList_;
        }

        /// <summary>
        /// Reads one result set into a list if any.
        /// </summary>
        /// <typeparam name="RSet_Item">The type of the item in the list.</typeparam>
        /// <param name="dataReader">The data reader.</param>
        /// <returns>A new list or <c>null</c>.</returns>
        [async_local]
        public static List<RSet_Item> RSetToListOrNull<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            // A result with no columns gives null instead of an exception, which lets callers tell
            // "no result set" apart from "result set with zero rows" (an empty list).
            if (dataReader.FieldCount == 0)
                return null;

            // Zero is passed as the set number. It only shows up in the error message, and the
            // check it feeds has already passed above.
            List<RSet_Item> _rsList_ = RSetToList<RSet_Item>(0, dataReader, closeReader);

            return _rsList_;
        }
        #endregion
        #region NakedDoReaderCommand

        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>([req] ref SqlCommand command) where RSet_Item : new()
        {
            EnsureConnected();

            List<RSet_Item> _rsList_;

            // The reader is opened before the try block, so if ExecuteReader throws, there is
            // nothing to close.
            var dataReader = command.ExecuteReader();

            try
            {
                // The list is fully built before finally runs, so closing the reader cannot cut
                // the returned rows short.
                _rsList_ = RSetToList<RSet_Item>(0, dataReader);

                return _rsList_;
            }
            finally { dataReader.Close(); }
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>(string commandText) where RSet_Item : new()
        {
            EnsureConnected();

            // The command object is created here and passed by ref, so the overload that runs it
            // sees this instance.
            SqlCommand command = new();
            command.CreateCommand(commandText);

            return NakedDoReaderCommand<RSet_Item>(ref command);
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommand(commandText, sqlParams);

            return NakedDoReaderCommand<RSet_Item>(ref command);
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static List<RSet_Item> NakedDoReaderCommandFmt<RSet_Item>(string commandTextFmt, params object[] args) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommandFmt(commandTextFmt, args);

            return NakedDoReaderCommand<RSet_Item>(ref command);
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>(Action? beforeScan, [req] ref SqlCommand command) where RSet_Item : new()
        {
            EnsureConnected();

            List<RSet_Item> _rsList_;

            var dataReader = command.ExecuteReader();

            try
            {
                // beforeScan runs after the command has executed but before any row is read. If it
                // throws, finally still closes the reader and no list is returned.
                beforeScan?.Invoke();

                _rsList_ = RSetToList<RSet_Item>(0, dataReader);
            }
            finally { dataReader.Close(); }

            return _rsList_;
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>(Action? beforeScan, string commandText) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommand(commandText);

            return NakedDoReaderCommandX<RSet_Item>(beforeScan, ref command);
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>(Action? beforeScan, string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommand(commandText, sqlParams);

            return NakedDoReaderCommandX<RSet_Item>(beforeScan, ref command);
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static List<RSet_Item> NakedDoReaderCommandFmtX<RSet_Item>(Action? beforeScan, string commandTextFmt, params object[] args) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommandFmt(commandTextFmt, args);

            return NakedDoReaderCommandX<RSet_Item>(beforeScan, ref command);
        }
        #endregion
        #region VerifyFieldCount

        /// <summary>
        /// Verifies that the FieldCount property is positive.
        /// </summary>
        public static void VerifyFieldCount(SqlDataReader dataReader)
        {
            if (dataReader.FieldCount == 0)
                throw new ArgumentException("Data reader is closed or empty.");
        }
        /// <summary>
        /// Verifies that the FieldCount property is positive.
        /// </summary>
        public static void VerifyFieldCount([positive] int resultSetNo, SqlDataReader dataReader)
        {
            if (dataReader.FieldCount == 0)
                throw new ArgumentException($"Data reader on {nameof(resultSetNo)} {resultSetNo} is closed or empty.");
        }
        /// <summary>
        /// Verifies that the FieldCount property is positive.
        /// </summary>
        public static void VerifyFieldCountX([positive] int? resultSetNo, SqlDataReader dataReader)
        {
            if (dataReader.FieldCount == 0)
                throw new ArgumentException(resultSetNo == null
                    ? "Data reader is closed or empty."
                    : $"Data reader on {nameof(resultSetNo)} {resultSetNo} is closed or empty.");
        }
        #endregion

        #endregion

        #region Async Shared

        #region RSetToList_A
        /// <summary>
        /// Reads a result set into a list.
        /// </summary>
        /// <typeparam name="RSet_Item">The type of the item in the list.</typeparam>
        /// <param name="resultSetNo">Positive.</param>
        /// <param name="dataReader">Protected by <c><paramref name="resultSetNo"/></c>.</param>
        /// <returns>A new list.</returns>
        [async_local]
        public static async Task<List<RSet_Item>> RSetToList_A<RSet_Item>([positive] int resultSetNo, SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            VerifyFieldCount(resultSetNo, dataReader);

            List<RSet_Item> _rsList_ = new();

            // Async twin of RSetToList with the same rules: fail when there are no columns, read
            // only the current set, close only on request.
            while (await dataReader.ReadAsync())
            {
                RSet_Item item = new();

                await item.ApplyColumnValues_onceGeneratedFrom_A(dataReader, FieldIndexer);

                _rsList_.Add(item);
            }

            if (closeReader)
                dataReader.Close();

            return _rsList_;
        }

        /// <summary>
        /// Reads <c>zero or one</c> result set into a list.
        /// </summary>
        /// <typeparam name="RSet_Item">The type of the item in the list.</typeparam>
        /// <param name="resultSetNo">Positive, or <c>null</c>
        /// to prevent accidental use of the current result set.</param>
        /// <param name="dataReader">The data reader.</param>
        /// <returns>A new list.</returns>
        [async_local]
        public static async Task<List<RSet_Item>> RSetToListX_A<RSet_Item>([positive] int? resultSetNo, SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            // A null set number gives an empty list without awaiting the reader, as in
            // RSetToListX.
            List<RSet_Item> _rsList_ = resultSetNo == null
                ? new()
                : await RSetToList_A<RSet_Item>(resultSetNo.Value, dataReader, closeReader);

            return _rsList_;
        }
        /// <summary>
        /// Reads one result set into a list if any.
        /// </summary>
        /// <typeparam name="RSet_Item">The type of the item in the list.</typeparam>
        /// <param name="dataReader">The data reader.</param>
        /// <returns>A new list or <c>null</c>.</returns>
        [async_local]
        public static async Task<List<RSet_Item>> RSetToListOrNull_A<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item : new()
        {
            // No columns gives null, an empty set gives an empty list, as in RSetToListOrNull.
            if (dataReader.FieldCount == 0)
                return null;

            List<RSet_Item> _rsList_ = await RSetToList_A<RSet_Item>(0, dataReader, closeReader);

            return _rsList_;
        }
        #endregion
        #region NakedDoReaderCommand_A

        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static async Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
        {
            EnsureConnected();

            List<RSet_Item> _rsList_;

            // The reader is awaited before the try block, so a failed execute leaves nothing to
            // close.
            var dataReader = await command.ExecuteReaderAsync();

            try
            {
                _rsList_ = await RSetToList_A<RSet_Item>(0, dataReader);

                return _rsList_;
            }
            finally { dataReader.Close(); }
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(string commandText) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommand(commandText);

            return NakedDoReaderCommand_A<RSet_Item>(command);
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommand(commandText, sqlParams);

            return NakedDoReaderCommand_A<RSet_Item>(command);
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static Task<List<RSet_Item>> NakedDoReaderCommandFmt_A<RSet_Item>(string commandTextFmt, params object[] args) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommandFmt(commandTextFmt, args);

            return NakedDoReaderCommand_A<RSet_Item>(command);
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>(Action? beforeScan, SqlCommand command) where RSet_Item : new()
        {
            EnsureConnected();

            List<RSet_Item> _rsList_;

            var dataReader = await command.ExecuteReaderAsync();

            try
            {
                // Runs between execution and the first ReadAsync. A throw still closes the reader.
                beforeScan?.Invoke();

                _rsList_ = await RSetToList_A<RSet_Item>(0, dataReader);
            }
            finally { dataReader.Close(); }

            return _rsList_;
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>(Action? beforeScan, string commandText) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommand(commandText);

            return await NakedDoReaderCommandX_A<RSet_Item>(beforeScan, command);
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>(Action? beforeScan, string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommand(commandText, sqlParams);

            return await NakedDoReaderCommandX_A<RSet_Item>(beforeScan, command);
        }
        /// <summary>
        /// Performs a command naked, and return the data records in lists.
        /// </summary>
        [async_local]
        public static async Task<List<RSet_Item>> NakedDoReaderCommandFmtX_A<RSet_Item>(Action? beforeScan, string commandTextFmt, params object[] args) where RSet_Item : new()
        {
            EnsureConnected();

            SqlCommand command = new();
            command.CreateCommandFmt(commandTextFmt, args);

            return await NakedDoReaderCommandX_A<RSet_Item>(beforeScan, command);
        }
        #endregion

        #endregion

        #endregion

        #region Context members

        #region QueryExecContext.cs

        #region HasCurrentInstance
        /// <summary>
        /// Gets a value indicating whether the current thread is using any implicit 
        /// context. Any kind of safety is ensured regarding this state.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has current; otherwise, <c>false</c>.
        /// </value>
        [async_local]
        public static bool HasCurrentInstance
        {
            get
            {
                // Reports only whether a context is set for the current flow. It says nothing
                // about the connection or the reader.
                return currentExecContext.Value != null;
            }
        }

        #endregion

        #region Properties - Shared and Connection

        [async_local]
        protected static IDictionary<string, int> FieldIndexer
        {
            get
            {
                return _fieldIndexer.Value;
            }
        }
        [async_local]
        protected static string ProcedureName
        {
            get
            {
                return _procedureName.Value;
            }
        }
        #endregion

        #region Properties - Data Reader
        /// <summary>
        /// The last data reader used.
        /// </summary>
        [async_local]
        public static SqlDataReader DataReader
        {
            get
            {
                return _dataReader.Value;
            }
        }
        /// <summary>
        /// Checks whether a reader is available.
        /// </summary>
        [async_local]
        public static bool HasDataReader
        {
            get
            {
                return _dataReader.Value != null;
            }
        }
        #endregion

        #region Properties - Connection
        /// <summary>
        /// The last connection used.
        /// </summary>
        [async_local]
        public static SqlConnection Connection
        {
            get
            {
                // Throws instead of returning null, so callers that need a possibly absent
                // connection should use GetOpenConnection or check first.
                var cn = _connection.Value;
                if (cn is not null) return cn;
                else throw new InvalidOperationException("Database connection is null.");
            }
        }
        /// <summary>
        /// Checks whether the execution context has a connection and atempted opening it.
        /// </summary>
        [async_local]
        public static bool ConnectionOpenAttempt
        {
            get
            {
                return _connOpenAttempt.Value;
            }
        }
        /// <summary>
        /// The last connection exception if any.
        /// </summary>
        [async_local]
        public static Exception ConnectionException
        {
            get
            {
                // Holds the last failed open for this flow. A later successful Connect does not
                // clear it, so it can outlive the failure it describes.
                return _connException.Value;
            }
        }
        /// <summary>
        /// Checks whether the ownership of the connection.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has connection ownership; otherwise, <c>false</c>.
        /// </value>
        [async_local]
        public static bool HasConnectionOwnership
        {
            get
            {
                return _hasConnOwnership.Value;
            }
        }
        #endregion
        #region ParametersDescriptor
        /// <summary>
        /// The last parameters descriptor, if any. Otherwise <c>null</c>.
        /// </summary>
        [async_local]
        public static object ParametersDescriptor
        {
            get
            {
                return _paramsDescriptor.Value;
            }
        }
        #endregion
        #region AdditionalInfo
        /// <summary>
        /// The last additional info, if any. Otherwise <c>null</c>.
        /// </summary>
        [async_local]
        public static object AdditionalInfo
        {
            get
            {
                return _additionalInfo.Value;
            }
        }
        #endregion
        #endregion

        #region Methods - Static
        /// <summary>
        /// Establishes a new unit of work using a new connection ob.
        /// </summary>
        [async_local]
        public static void Connect()
        {
            // A fresh connection is created on every call and is never reused, so each Connect
            // replaces whatever connection this flow held before, but only if the open succeeds.
            var connection = new SqlConnection();

            try
            {
                connection.ConnectionString = getConnStringForOpen();
                connection.Open();
            }
            catch (Exception cn_ex)
            {
                // The attempt flag is set on failure as well as success, so ConnectionOpenAttempt
                // means an open was tried, not that it worked.
                _connOpenAttempt.Value = true;

                _connException.Value = cn_ex;

                return;
            }

            // The connection is published only after Open returns, so a half-opened connection is
            // never visible through Connection.
            _connection.Value = connection;

            _connOpenAttempt.Value = true;

            // Ownership is claimed only for connections opened here, which marks this flow as the
            // one that has to close it.
            _hasConnOwnership.Value = true;
        }
        /// <summary>
        /// Opens the innerConnection if not open yet. 
        /// </summary>
        [async_local]
        public static void EnsureConnected()
        {
            var cn = _connection.Value;

            // Only an open connection short-circuits. A closed or broken one falls through to
            // Connect, which swaps in a new object instead of reopening the old one.
            if (cn != null && cn.State == ConnectionState.Open)
            {
                // Any open connection held here got there through Connect, which always sets the
                // attempt flag first.
                assert(_connOpenAttempt.Value == true);
                return;
            }

            Connect();
        }
        /// <summary>
        /// Establishes innerConnection if not yet open, 
        /// then returns the innerConnection instance if open.
        /// Does never return <c>null</c>.
        /// </summary>
        [async_local]
        public static SqlConnection GetOpenConnection()
        {
            EnsureConnected();

            var cn = _connection.Value;

            // A null connection here means the open failed. The recorded exception message is
            // added when there is one, so the caller sees the cause and not only a generic
            // failure.
            if (cn is null)
            {
                if (HasConnectionException())
                {
                    throw new InvalidOperationException($"Could not open connection: {ConnectionException.Message}");
                }

                throw new InvalidOperationException("Could not open connection.");
            }

            return cn;
        }

        /// <summary>
        /// Checks whether a context exists on the current thread.
        /// </summary>
        [async_local]
        public static void VerifyContext()
        {
            // Every member that depends on the flow's state first needs an active context. This is
            // the single guard for that rule.
            if (currentExecContext.Value == null)
            {
                throw new InvalidOperationException("Cannot continue without a context.");
            }
        }
        /// <summary>
        /// Checks whether a context exists on the current thread, and whether it has
        /// a SqlDataReader if <c><paramref name="verifyDataReader"/> = <see langword="true"/></c>.
        /// </summary>
        /// <param name="verifyDataReader">If true, the data reader must not be null.</param>
        [async_local]
        public static void VerifyContext(bool verifyDataReader)
        {
            if (currentExecContext.Value == null)
            {
                throw new InvalidOperationException("Cannot continue without a context.");
            }

            // The reader check runs only when asked for, because many operations work before any
            // reader exists.
            if (verifyDataReader != false)
            {
                if (_dataReader.Value == null)
                {
                    throw new InvalidOperationException("Current SqlDataReader cannot be null.");
                }
            }
        }

        /// <summary>
        /// Gets a procedure name which is the 'qualified last' of the current connection.
        /// </summary>
        [async_local]
        public static string GetProcedureName()
        {
            return _procedureName.Value;
        }
        /// <summary>
        /// Gets a procedure name which is the 'qualified last' of the current connection.
        /// </summary>
        [async_local]
        [strict_result]
        public static string StrictGetProcedureName()
        {
            // The context check comes before the read, so a null name can only come from a context
            // that exists but has no name set.
            VerifyContext();

            return _procedureName.Value!;
        }

        /// <summary>
        /// Saves the parameters on the current context.
        /// </summary>
        /// <remarks>Must be set once only.</remarks>
        [async_local]
        public static void SetParametersDescriptor(object parameters)
        {
            // Null is not allowed. Storing null would leave the slot empty and let a second Set
            // pass the once-only check.
            assert(parameters != null);

            // A second Set on the same context throws. Call ResetParametersDescriptor first to
            // replace the descriptor on purpose.
            if (_paramsDescriptor.Value != null)
            {
                throw new InvalidOperationException("Params descriptor can only be set once.");
            }
            _paramsDescriptor.Value = parameters;
        }
        [async_local]
        public static void ResetParametersDescriptor()
        {
            // Clears the slot, which makes it legal to call SetParametersDescriptor again.
            _paramsDescriptor.Value = null;
        }
        [async_local]
        public static object? GetParametersDescriptor()
        {
            return _paramsDescriptor.Value;
        }
        /// <summary>
        /// Checks whether there is a context and it has saved parameters.
        /// </summary>
        [async_local]
        public static bool HasParametersDescriptor()
        {
            return _paramsDescriptor.Value != null;
        }

        /// <summary>
        /// Saves an additional info on the current context.
        /// </summary>
        /// <remarks>Must be set once only.</remarks>
        [async_local]
        public static void SetAdditionalInfo(object info)
        {
            // Null is not allowed for the same reason as in SetParametersDescriptor: an empty slot
            // would defeat the once-only check.
            assert(info != null);

            // Once-only, like the parameters descriptor. Use ResetAdditionalInfo to replace the
            // info.
            if (_additionalInfo.Value != null)
            {
                throw new InvalidOperationException("Additional info can only be once.");
            }

            _additionalInfo.Value = info;
        }
        [async_local]
        public static void ResetAdditionalInfo()
        {
            _additionalInfo.Value = null;
        }
        [async_local]
        public static object? GetAdditionalInfo()
        {
            return _additionalInfo.Value;
        }
        /// <summary>
        /// Checks whether there is a context and it has additional info.
        /// </summary>
        [async_local]
        public static bool HastAdditionalInfo()
        {
            return _additionalInfo.Value != null;
        }

        [async_local]
        public static string AppendProcNameToMessage(string message)
        {
            // For a message "Timeout" and procedure "dbo.GetX", the result is "Timeout -->
            // dbo.GetX". With no procedure name, nothing follows the arrow.
            return $"{message} --> {_procedureName.Value}";
        }
        #endregion

        #region DisposableSyncImpl

        [async_local]
        [strict_result]
        protected static HQueryExecContextBase Current
        {
            get
            {
                // Throws instead of returning null, so protected code can depend on an active
                // context.
                var ctx = currentExecContext.Value;

                if (ctx is null)
                {
                    throw new InvalidOperationException("Current HQueryExecContext instance is null.");
                }

                return ctx;
            }
        }
        protected override HQueryExecContextBase DisposableSelf
        {
            get { return this; }
        }

        /// <summary>
        /// Clean up managed and unmanaged resources currently seized by the current instance.
        /// This message cannot be sent unless the current disposable instance is current.
        /// </summary>
        [async_local]
        protected override void OnSyncDispose()
        {
            // The context is torn down in finally, so a failure while closing the connection still
            // leaves this flow without a stale context.
            try
            {
                // The connection is closed only when a session connection is present. A dispose
                // without one only clears the context.
                if (_session_connection.Value is not null)
                    CloseConnectionOnDispose();
            }
            finally
            {
                DisposeCurrentContext();
            }
        }
        #endregion
        #endregion

        #region Async Shared

        #region Methods - Shared

        /// <summary>
        /// Establishes a new unit of work using a new connection.
        /// </summary>
        [async_local]
        public static async Task Connect_A()
        {
            // Same contract as Connect: a failed open is recorded rather than thrown, and the
            // connection is stored only after OpenAsync has finished.
            SqlConnection connection = new SqlConnection();

            try
            {
                connection.ConnectionString = getConnStringForOpen();
                await connection.OpenAsync();
            }
            catch (Exception cn_ex)
            {
                _connOpenAttempt.Value = true;

                _connException.Value = cn_ex;

                return;
            }

            _connection.Value = connection;

            _connOpenAttempt.Value = true;

            _hasConnOwnership.Value = true;
        }
        /// <summary>
        /// Opens the innerConnection if not open yet. 
        /// </summary>
        [async_local]
        public static async Task EnsureConnected_A()
        {
            var cn = _connection.Value;

            // Same rule as EnsureConnected: only an open connection is kept. Anything else is
            // replaced through Connect_A.
            if (cn != null && cn.State == ConnectionState.Open)
            {
                assert(_connOpenAttempt.Value == true);
                return;
            }

            await Connect_A();
        }
        /// <summary>
        /// Establishes innerConnection if not yet open, 
        /// then returns the innerConnection instance if open.
        /// Does never return <c>null</c>.
        /// </summary>
        [async_local]
        public static async Task<SqlConnection> GetOpenConnection_A()
        {
            await EnsureConnected_A();

            var cn = _connection.Value;

            // The same failure reporting as GetOpenConnection, kept separate so the async path
            // does not block on the sync open.
            if (cn is null)
            {
                if (HasConnectionException())
                {
                    throw new InvalidOperationException($"Could not open connection: {ConnectionException.Message}");
                }

                throw new InvalidOperationException("Could not open connection.");
            }

            return cn;
        }
        #endregion
        #endregion

        /// <summary>
        /// Add parameters to the current command context <c>(localized)</c>.
        /// </summary>
        /// <param name="command">Command received.</param>
        /// <param name="sqlParameters">Arguments.</param>
        /// <exception cref="ArgumentNullException">The command is null.</exception>
        public static void AddParameters(SqlCommand command, params SqlParameter[] sqlParameters)
        {
            // Only the command is checked. A null parameter array fails in the foreach, and a null
            // element is passed on to Parameters.Add.
            if (command == null)
                throw new ArgumentNullException("command");

            // Parameters are added in the order given, which is the order they appear in the
            // command's collection.
            foreach (SqlParameter sqlParam in sqlParameters)
            {
                command.Parameters.Add(sqlParam);
            }
        }

        #region Input
        #region nullable
        /// <summary>
        /// A null value becomes DBNull.Value, because a parameter whose Value is null counts as not
        /// supplied, while DBNull sends SQL NULL.
        /// </summary>
        public static SqlParameter AddInputParam(SqlCommand command, string paramName, object value) =>
            AddParameter(command, ParameterDirection.Input, false, paramName, value: value ?? DBNull.Value);

        public static SqlParameter AddInOutParam(SqlCommand command, string paramName, object value) =>
            AddParameter(command, ParameterDirection.InputOutput, false, paramName, value: value ?? DBNull.Value);

        /// <summary>
        /// A return-value parameter needs no name and no input value. The server fills it after the
        /// reader or command has finished.
        /// </summary>
        public static SqlParameter AddRetValueParam(SqlCommand command) =>
            AddParameter(command, ParameterDirection.ReturnValue, false, valueType: typeof(int)/* typeof(int) is always the type of any return value*/);

        /// <summary>
        /// This overload passes the value as given, with no null-to-DBNull conversion, so callers
        /// must pass DBNull.Value themselves to send NULL.
        /// </summary>
        public static SqlParameter AddInputParam(SqlCommand command, string paramName, DbType dbType, object value) =>
            AddParameter(command, ParameterDirection.Input, false, paramName, dbType, value);

        /// <summary>
        /// An output parameter carries no input value. Its Value can be read only after execution,
        /// and after the reader has closed.
        /// </summary>
        public static SqlParameter AddOutputParam(SqlCommand command, string paramName, DbType dbType) =>
            AddParameter(command, ParameterDirection.Output, false, paramName, dbType);

        public static SqlParameter AddInOutParam(SqlCommand command, string paramName, DbType dbType, object value) =>
            AddParameter(command, ParameterDirection.InputOutput, false, paramName, dbType, value);

        /// <summary>
        /// The name is passed explicitly as null because a return value is bound by direction, not
        /// by name.
        /// </summary>
        public static SqlParameter AddRetValueParam(SqlCommand command, DbType dbType) =>
            AddParameter(command, ParameterDirection.ReturnValue, false, paramName: null, dbType);


        #region SqlDbType Optional param
        public static SqlParameter AddNullableInputParam(SqlCommand command,
            string paramName, object value)
        {
            // The value is passed without the DBNull substitution used by AddInputParam. The
            // nullable flag is left to AddParameter to handle.
            return AddParameter(command, dir: ParameterDirection.Input, nullable: true,
                paramName, value: value);
        }
        public static SqlParameter AddNullableInOutParam(SqlCommand command,
            string paramName, object value)
        {
            return AddParameter(command, dir: ParameterDirection.InputOutput, nullable: true,
                paramName, value: value);
        }
        public static SqlParameter AddNullableRetValueParam(SqlCommand command)
        {
            // The nullable return value uses the same int type as AddRetValueParam, so both forms
            // read the same kind of result.
            return AddParameter(command, dir: ParameterDirection.ReturnValue, nullable: true,
                valueType: typeof(int)); // typeof(int) is what we want, and must be this also for outcomes.
        }
        #endregion
        #region SqlDbType
        public static SqlParameter AddNullableInputParam(SqlCommand command,
            string paramName, DbType dbType, object value)
        {
            // Same as AddInputParam with a DbType, but with the parameter marked nullable.
            return AddParameter(command, dir: ParameterDirection.Input, nullable: true,
                paramName, dbType, value);
        }
        public static SqlParameter AddNullableOutputParam(SqlCommand command,
            string paramName, DbType dbType)
        {
            // Output parameter marked nullable, so the server may return NULL in it.
            return AddParameter(command, dir: ParameterDirection.Output, nullable: true,
                paramName, dbType);
        }
        public static SqlParameter AddNullableInOutParam(SqlCommand command,
            string paramName, DbType dbType, object value)
        {
            return AddParameter(command, dir: ParameterDirection.InputOutput, nullable: true,
                paramName, dbType, value);
        }
        public static SqlParameter AddNullableRetValueParam(SqlCommand command, DbType dbType)
        {
            // Unnamed like AddRetValueParam, but marked nullable and typed by the given DbType.
            return AddParameter(command, dir: ParameterDirection.ReturnValue, nullable: true,
                paramName: null, dbType);
        }
        #endregion

        #endregion
        #endregion
    }
}
