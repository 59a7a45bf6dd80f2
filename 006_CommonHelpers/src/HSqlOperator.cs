/*
 * Runs SQL commands on one SqlConnection held for the object's lifetime, with synchronous and
 * async variants that share the same steps. Every Execute overload narrows down to an overload
 * taking a transaction and a command text, with or without SqlParameters. That overload gets a
 * command from PrepareCommand, runs it and disposes the command. PrepareCommand enlists the
 * optional transaction and applies the CommandTimeout override when it is non-zero. The Fmt
 * variants first pass through FmtText, which turns positional placeholders into named parameters.
 * The async variants then follow the same path through PrepareCommand.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CommonHelpers
{
    /// <summary>
    /// Both backing fields are volatile, so a thread reading Connection or CommandTimeout sees the
    /// latest written value without a lock. Nothing orders a timeout change against a command being
    /// prepared on another thread.
    /// </summary>
    [HVolatileAccess]
    public class HSqlOperator
    {
        /// <summary>
        /// Assigned only in the constructor and never replaced, so every command this object
        /// creates uses the same connection.
        /// </summary>
        private volatile SqlConnection _Connection_;
        /// <summary>
        /// The non-null SQL connection with which this operator was created.
        /// </summary>
        [HNotNull]
        public SqlConnection Connection { get { return _Connection_; } }
        /// <summary>
        /// Zero is the sentinel for leaving SqlCommand's own timeout untouched; any positive value
        /// overrides it on each new command.
        /// </summary>
        private volatile int _CommandTimeout_;
        /// <summary>
        /// The default SQL command timeout. If this is zero, no changes are made to the default property of each sql command.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public int CommandTimeout
        {
            get { return _CommandTimeout_; }
            set
            {
                // Rejects only negatives. For example, -1 throws, while 0 is accepted and turns
                // the override off.
                if (value < 0) throw new ArgumentException();
                _CommandTimeout_ = value;
            }
        }
        public HSqlOperator(SqlConnection connection)
        {
            // Stores the value returned by the argument check, so the field holds exactly what was
            // checked.
            _Connection_ = HArgChecking.VerifyNotNull(connection);
        }
        // 1.
        public int ExecuteNonQuery(string commandText) => ExecuteNonQuery(null, commandText);
        // 2.
        public int ExecuteNonQuery(string commandText, params SqlParameter[] sqlParams) => ExecuteNonQuery(null, commandText, sqlParams);
        // 3.
        public int ExecuteNonQueryFmt(string commandTextFmt, params object[] parameters) => ExecuteNonQueryFmt(null, commandTextFmt, parameters);
        // 4.
        /// <summary>
        /// Executes the SQL command using the current transaction and returns the count of rows affected.
        /// </summary>
        public int ExecuteNonQuery([HOptional] SqlTransaction transaction, string commandText)
        {
            // The command is disposed as soon as ExecuteNonQuery returns. For statements other
            // than INSERT, UPDATE and DELETE, SqlCommand reports -1 rather than a row count.
            using (SqlCommand cmd = PrepareCommand(transaction, commandText))
            {
                return cmd.ExecuteNonQuery();
            }
        }
        // 5.
        /// <summary>
        /// Executes the SQL command using the current transaction and returns the count of rows affected.
        /// </summary>
        public int ExecuteNonQuery([HOptional] SqlTransaction transaction, string commandText, params SqlParameter[] sqlParams)
        {
            // The given SqlParameter objects are added to this command's Parameters collection. A
            // SqlParameter can belong to only one collection, so callers should pass fresh
            // instances for each call.
            using (SqlCommand cmd = PrepareCommand(transaction, commandText, sqlParams))
            {
                return cmd.ExecuteNonQuery();
            }
        }
        // 6.
        public int ExecuteNonQueryFmt([HOptional] SqlTransaction transaction, string commandText, params object[] parameters) =>
            ExecuteNonQuery(transaction, FmtText(commandText, parameters, out var sqlParams), sqlParams);
        // 11.
        public SqlDataReader ExecuteReader(string commandText) => ExecuteReader(null, CommandBehavior.Default, commandText);
        // 12.
        public SqlDataReader ExecuteReader(string commandText, params SqlParameter[] sqlParams) => ExecuteReader(CommandBehavior.Default, commandText, sqlParams);
        // 13.
        public SqlDataReader ExecuteReaderFmt(string commandTextFmt, params object[] parameters) => ExecuteReaderFmt(null, CommandBehavior.Default, commandTextFmt, parameters);
        // 14.
        public SqlDataReader ExecuteReader([HOptional] SqlTransaction transaction, string commandText) => ExecuteReader(transaction, CommandBehavior.Default, commandText);
        // 15.
        public SqlDataReader ExecuteReader([HOptional] SqlTransaction transaction, string commandText, params SqlParameter[] sqlParams) => ExecuteReader(transaction, CommandBehavior.Default, commandText, sqlParams);
        // 16.
        public SqlDataReader ExecuteReaderFmt([HOptional] SqlTransaction transaction, string commandText, params object[] parameters) => ExecuteReaderFmt(transaction, CommandBehavior.Default, commandText, parameters);

        // 17.
        public SqlDataReader ExecuteReader([HOptional] CommandBehavior behaviour, string commandText) => ExecuteReader(null, behaviour, commandText);

        // 18.
        public SqlDataReader ExecuteReader([HOptional] CommandBehavior behaviour, string commandText, params SqlParameter[] sqlParams) => ExecuteReader(null, behaviour, commandText, sqlParams);

        // 19.
        public SqlDataReader ExecuteReaderFmt([HOptional] CommandBehavior behaviour, string commandTextFmt, params object[] parameters) => ExecuteReaderFmt(null, behaviour, commandTextFmt, parameters);

        // 20.
        public SqlDataReader ExecuteReader([HOptional] SqlTransaction transaction, [HOptional] CommandBehavior behaviour, string commandText)
        {
            // The using disposes the command but not the returned reader. The caller owns the
            // reader and must close it, and the connection stays open unless the behaviour
            // includes CloseConnection.
            using (SqlCommand cmd = PrepareCommand(transaction, commandText))
            {
                return cmd.ExecuteReader(behaviour);
            }
        }
        // 21.
        public SqlDataReader ExecuteReader([HOptional] SqlTransaction transaction, [HOptional] CommandBehavior behaviour, string commandText, params SqlParameter[] sqlParams)
        {
            // Same ownership as the overload without parameters: the parameters stay attached to
            // the disposed command, and the caller closes the reader.
            using (SqlCommand cmd = PrepareCommand(transaction, commandText, sqlParams))
            {
                return cmd.ExecuteReader(behaviour);
            }
        }
        // 22.
        public SqlDataReader ExecuteReaderFmt([HOptional] SqlTransaction transaction, [HOptional] CommandBehavior behaviour, string commandTextFmt, params object[] parameters) =>
            ExecuteReader(transaction, behaviour, FmtText(commandTextFmt, parameters, out var sqlParams), sqlParams);

        /// <summary>
        /// This overload and the next two use no transaction. Unlike the Execute methods, they
        /// return the command itself, so the caller must dispose it.
        /// </summary>
        public SqlCommand PrepareCommand(string commandText) => PrepareCommand(null, commandText);
        public SqlCommand PrepareCommand(string commandText, params SqlParameter[] sqlParams) => PrepareCommand(null, commandText, sqlParams);
        public SqlCommand PrepareCommandFmt(string commandTextFmt, params object[] parameters) => PrepareCommandFmt(null, commandTextFmt, parameters);
        public SqlCommand PrepareCommand([HOptional] SqlTransaction transaction, string commandText)
        {
            // Checks the text before any SqlCommand is built, so a null text leaves nothing to
            // dispose.
            HArgChecking.VerifyNotNull(commandText);
            // With a transaction, the command is enlisted in it. With null, the command is created
            // with only the connection and runs outside any transaction.
            var result = (transaction != null) ?
                    new SqlCommand(commandText, Connection, transaction)
                    :
                    new SqlCommand(commandText, Connection);
            // For example, CommandTimeout 0 keeps SqlCommand's default, while CommandTimeout 60
            // sets 60 seconds on this command.
            if (CommandTimeout != 0) result.CommandTimeout = CommandTimeout;
            return result;
        }
        public SqlCommand PrepareCommand([HOptional] SqlTransaction transaction, string commandText, params SqlParameter[] sqlParams)
        {
            // The cast to object[] makes the SqlParameter array itself the params argument, so
            // each element is checked instead of the array being wrapped as one element.
            HArgChecking.VerifyNotNulls((object[])sqlParams);
            // The base command, with its timeout and transaction, is built first, and then the
            // parameters are attached in array order.
            var cmd = PrepareCommand(transaction, commandText);
            foreach (var sqlParam in sqlParams) cmd.Parameters.Add(sqlParam);
            return cmd;
        }
        public SqlCommand PrepareCommandFmt([HOptional] SqlTransaction transaction, string commandTextFmt, params object[] parameters) =>
            PrepareCommand(transaction, FmtText(commandTextFmt, parameters, out var sqlParams), sqlParams);
        /// <summary>
        /// Command text of the Fmt methods: each placeholder {i} becomes the parameter @p{i}, which
        /// carries parameters[i] (null as DBNull), so the values are sent as parameters, never as SQL text.
        /// </summary>
        static string FmtText(string commandTextFmt, object[] parameters, out SqlParameter[] sqlParams)
        {
            // Trace: text "WHERE A = {0} AND B = {1}" with values 5 and null gives names @p0 and
            // @p1, the text "WHERE A = @p0 AND B = @p1" and two SqlParameters. With no values,
            // both arrays are empty.
            var names = new object[parameters.Length];
            sqlParams = new SqlParameter[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                sqlParams[i] = HSqlParam.NullableIn((string)(names[i] = "@p" + i), parameters[i]);
            // The generated names are substituted positionally, so placeholder {i} must index into
            // the values passed to the Fmt method.
            return HString.FormatAsText(commandTextFmt, names);
        }
        #region Async Functions
        // 1.
        public Task<int> ExecuteNonQuery_A(string commandText) => ExecuteNonQuery_A(null, commandText);
        // 2.
        public Task<int> ExecuteNonQuery_A(string commandText, params SqlParameter[] sqlParams) => ExecuteNonQuery_A(null, commandText, sqlParams);
        // 3.   
        public Task<int> ExecuteNonQueryFmt_A(string commandTextFmt, params object[] parameters) =>
            ExecuteNonQueryFmt_A(null, commandTextFmt, parameters);
        // 4.
        /// <summary>
        /// Executes the SQL command using the current transaction and returns the count of rows affected.
        /// </summary>
        /// <param name="transaction">Can be null.</param>
        public async Task<int> ExecuteNonQuery_A([HOptional] SqlTransaction transaction, string commandText)
        {
            // Awaiting inside the using keeps the command undisposed until the query completes.
            // ConfigureAwait(false) lets the continuation run without the captured synchronization
            // context.
            using (SqlCommand cmd = PrepareCommand(transaction, commandText))
            {
                // The result is the same count the synchronous ExecuteNonQuery would return,
                // delivered when the task completes.
                return await cmd.ExecuteNonQueryAsync().ConfigureAwait(false);
            }
        }
        // 5.
        /// <summary>
        /// Executes the SQL command using the current transaction and returns the count of rows affected.
        /// </summary>
        /// <param name="transaction">Can be null</param>
        public async Task<int> ExecuteNonQuery_A([HOptional] SqlTransaction transaction, string commandText, params SqlParameter[] sqlParams)
        {
            // Same as the async overload without parameters, but the command carries the given
            // parameters.
            using (SqlCommand cmd = PrepareCommand(transaction, commandText, sqlParams))
            {
                // Parameters stay in this command's collection after disposal, so the same
                // instances should not be passed to another call.
                return await cmd.ExecuteNonQueryAsync().ConfigureAwait(false);
            }
        }
        // 6.
        public Task<int> ExecuteNonQueryFmt_A([HOptional] SqlTransaction transaction, string commandTextFmt, params object[] parameters) =>
            ExecuteNonQuery_A(transaction, FmtText(commandTextFmt, parameters, out var sqlParams), sqlParams);
        // 11.
        public Task<SqlDataReader> ExecuteReader_A(string commandText) => ExecuteReader_A(null, CommandBehavior.Default, commandText);
        // 12.
        public Task<SqlDataReader> ExecuteReader_A(string commandText, params SqlParameter[] sqlParams) => ExecuteReader_A(CommandBehavior.Default, commandText, sqlParams);
        // 13.
        public Task<SqlDataReader> ExecuteReaderFmt_A(string commandTextFmt, params object[] parameters) => ExecuteReaderFmt_A(null, CommandBehavior.Default, commandTextFmt, parameters);
        // 14.
        public Task<SqlDataReader> ExecuteReader_A([HOptional] SqlTransaction transaction, string commandText) => ExecuteReader_A(transaction, CommandBehavior.Default, commandText);
        // 15.
        public Task<SqlDataReader> ExecuteReader_A([HOptional] SqlTransaction transaction, string commandText, params SqlParameter[] sqlParams) => ExecuteReader_A(transaction, CommandBehavior.Default, commandText, sqlParams);
        // 16.
        public Task<SqlDataReader> ExecuteReaderFmt_A([HOptional] SqlTransaction transaction, string commandTextFmt, params object[] parameters) => ExecuteReaderFmt_A(transaction, CommandBehavior.Default, commandTextFmt, parameters);

        // 17.
        public Task<SqlDataReader> ExecuteReader_A([HOptional] CommandBehavior behaviour, string commandText) => ExecuteReader_A(null, behaviour, commandText);

        // 18.
        public Task<SqlDataReader> ExecuteReader_A([HOptional] CommandBehavior behaviour, string commandText, params SqlParameter[] sqlParams) => ExecuteReader_A(null, behaviour, commandText, sqlParams);

        // 19.
        public Task<SqlDataReader> ExecuteReaderFmt_A([HOptional] CommandBehavior behaviour, string commandTextFmt, params object[] parameters) => ExecuteReaderFmt_A(null, behaviour, commandTextFmt, parameters);

        // 20.
        public async Task<SqlDataReader> ExecuteReader_A([HOptional] SqlTransaction transaction, [HOptional] CommandBehavior behaviour, string commandText)
        {
            // The command is disposed once the reader has been produced. The reader stays open and
            // belongs to the caller.
            using (SqlCommand cmd = PrepareCommand(transaction, commandText))
            {
                // The task completes when the reader is ready, and CommandBehavior is passed
                // through unchanged, as in the synchronous version.
                return await cmd.ExecuteReaderAsync(behaviour).ConfigureAwait(false);
            }
        }
        // 21.
        public async Task<SqlDataReader> ExecuteReader_A([HOptional] SqlTransaction transaction, [HOptional] CommandBehavior behaviour, string commandText, params SqlParameter[] sqlParams)
        {
            // Parameterised async variant. The Fmt overloads end here after FmtText has produced
            // the text and the parameters.
            using (SqlCommand cmd = PrepareCommand(transaction, commandText, sqlParams))
            {
                // As in the synchronous version, the caller must close the reader; with
                // CloseConnection, closing it also closes the shared connection.
                return await cmd.ExecuteReaderAsync(behaviour).ConfigureAwait(false);
            }
        }
        // 22.
        public Task<SqlDataReader> ExecuteReaderFmt_A([HOptional] SqlTransaction transaction, [HOptional] CommandBehavior behaviour, string commandTextFmt, params object[] parameters) =>
            ExecuteReader_A(transaction, behaviour, FmtText(commandTextFmt, parameters, out var sqlParams), sqlParams);
        #endregion
    }
}
