/*
 * Runs stored procedures on the one SqlConnection held by the instance, in three shapes: execute
 * and return the row count, execute and return a reader, or only build and return the command.
 * Each method builds its command through the HDB.CreateSPCommand family and then overwrites the
 * timeout with this instance's CommandTimeout, so the instance value always wins over
 * HDB.CommandTimeout. Overloads vary by optional transaction, CommandBehavior, a SqlParameter
 * list, or a format string that yields the procedure name. Only the synchronous ExecuteNonQuery
 * overloads dispose their command; elsewhere the command or its reader goes to the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CommonHelpers
{
    /// <summary>
    /// The instance state is only Connection and CommandTimeout, and each method reads both when it
    /// is called, so a changed CommandTimeout applies to later calls only.
    /// </summary>
    [HVolatileAccess]
    public class HSqlOperator
    {
        /// <summary>
        /// Every command is created on this connection, which must be open before any Execute
        /// method runs, or ADO.NET throws InvalidOperationException.
        /// </summary>
        [HNotNull]
        public SqlConnection  Connection
        {
            get;
        }

        /// <summary>
        /// Starts at 0, which ADO.NET treats as no time limit. For example, HDB.CommandTimeout set
        /// to 30 with this property left at 0 gives commands with no limit, because each method
        /// overwrites the static value.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public int CommandTimeout
        {
            get;
            set;
        }

        public int   ExecuteNonQuery(string commandText)
        {
            int result;
            // The using block disposes the command whether ExecuteNonQuery returns or throws.
            using (SqlCommand command = HDB.CreateSPCommand(Connection, commandText))
            {
                command.CommandTimeout = CommandTimeout;
                // Returns rows affected as ADO.NET counts them; a procedure running with SET
                // NOCOUNT ON gives -1.
                result  = command.ExecuteNonQuery();
            }

            return result;
        }

        public int   ExecuteNonQuery(string commandText, params SqlParameter[] sqlParams)
        {
            int result;
            // Null entries in sqlParams are skipped while the command is built, and a SqlParameter
            // already held by another command's collection is rejected.
            using (SqlCommand command =
                     HDB.CreateSPCommand(Connection, commandText, sqlParams))
            {
                command.CommandTimeout = CommandTimeout;
                result  = command.ExecuteNonQuery();
            }

            return result;
        }

        public int   ExecuteNonQueryFmt(string commandTextFmt, params object[] parameters)
        {
            int result;
            // string.Format turns commandTextFmt and parameters into the procedure name, so
            // literal braces in the name must be doubled.
            using (SqlCommand command =
                   HDB.CreateSPCommandFmt(Connection, commandTextFmt, parameters))
            {
                command.CommandTimeout = CommandTimeout;
                result  = command.ExecuteNonQuery();
            }

            return result;
        }

        public int   ExecuteNonQuery
        (
            [HOptional] SqlTransaction transaction,
            string commandText
        )
        {
            int result;
            // transaction may be null, but if the connection has a pending local transaction, the
            // command must carry that one or execution throws.
            using (SqlCommand command =
                   HDB.CreateSPCommandEx(Connection, transaction, commandText))
            {
                command.CommandTimeout = CommandTimeout;
                result  = command.ExecuteNonQuery();
            }

            return result;
        }

        public int   ExecuteNonQuery
        (
            [HOptional] SqlTransaction transaction,
            string commandText, params SqlParameter[] sqlParams
        )
        {
            int result;
            using (SqlCommand command =
                     HDB.CreateSPCommandEx(Connection, transaction, commandText, sqlParams))
            {
                command.CommandTimeout = CommandTimeout;
                result  = command.ExecuteNonQuery();
            }

            return result;
        }

        public int   ExecuteNonQueryFmt
        (
            [HOptional] SqlTransaction transaction,
            string commandText,
            params object[] parameters
        )
        {
            int result;
            // Formats the procedure name first, then attaches the transaction, as in the plain
            // transactional overload.
            using (SqlCommand command =
                    HDB.CreateSPCommandExFmt(Connection, transaction, commandText, parameters))
            {
                command.CommandTimeout = CommandTimeout;
                result  = command.ExecuteNonQuery();
            }

            return result;
        }

        public SqlDataReader   ExecuteReader(string commandText)
        {
            // The command is not disposed here and only the reader reaches the caller, who must
            // dispose it; while the reader stays open, other commands on this connection fail
            // unless MARS is enabled.
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader();
        }

        public SqlDataReader   ExecuteReader(string commandText, params SqlParameter[] sqlParams)
        {
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader();
        }

        /// <summary>
        /// Formats inline and calls CreateSPCommand, which gives the same command as
        /// CreateSPCommandFmt.
        /// </summary>
        public SqlDataReader ExecuteReaderFmt(string commandTextFmt, params object[] parameters)
        {
            SqlCommand command =
                HDB.CreateSPCommand(Connection, string.Format(commandTextFmt, parameters));
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader();
        }

        public SqlDataReader ExecuteReader
        (
            [HOptional] SqlTransaction transaction,
            string commandText
        )
        {
            // Same ownership as the other readers: the caller disposes the reader, and transaction
            // may be null.
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader();
        }

        public SqlDataReader ExecuteReader
        (
            [HOptional] SqlTransaction transaction,
            string commandText,
            params SqlParameter[] sqlParams
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText, sqlParams);
            // Null sqlParams entries are skipped, and the transaction applies to this command
            // only.
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader();
        }

        public SqlDataReader ExecuteReaderFmt
        (
            [HOptional] SqlTransaction transaction,
            string commandText,
            params object[] parameters
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandExFmt(Connection, transaction, commandText, parameters);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader();
        }

        /// <summary>
        /// behaviour is passed straight to ExecuteReader. CommandBehavior.CloseConnection, for
        /// example, closes the shared Connection when the reader closes, which breaks later calls
        /// on this instance until the connection is reopened.
        /// </summary>
        public SqlDataReader   ExecuteReader
        (
            [HOptional] CommandBehavior behaviour,
            string commandText
        )
        {
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader(behaviour);
        }

        public SqlDataReader   ExecuteReader
        (
            [HOptional] CommandBehavior behaviour,
            string  commandText,
            params SqlParameter[] sqlParams
        )
        {
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader(behaviour);
        }

        public SqlDataReader ExecuteReaderFmt
        (
            [HOptional] CommandBehavior behaviour,
            string  commandTextFmt,
            params object[] parameters
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandFmt(Connection, commandTextFmt, parameters);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader(behaviour);
        }

        public SqlDataReader   ExecuteReader
        (
            [HOptional] SqlTransaction transaction,
            [HOptional] CommandBehavior behaviour,
            string commandText
        )
        {
            // Both optional inputs can be combined; a null transaction with
            // CommandBehavior.Default runs like the plain ExecuteReader(commandText).
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader(behaviour);
        }

        public SqlDataReader   ExecuteReader
        (
            [HOptional] SqlTransaction transaction,
            [HOptional] CommandBehavior behaviour,
            string  commandText,
            params SqlParameter[] sqlParams
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader(behaviour);
        }

        public SqlDataReader ExecuteReaderFmt
        (
            [HOptional] SqlTransaction transaction,
            [HOptional] CommandBehavior behaviour,
            string  commandTextFmt,
            params object[] parameters
        )
        {
            // Formats inline and calls CreateSPCommandEx, the same as going through
            // CreateSPCommandExFmt.
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, string.Format(commandTextFmt, parameters));
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReader(behaviour);
        }

        //
        //command preparation
        //

        public SqlCommand   PrepareCommand(string commandText)
        {
            // Builds and configures the command without executing it, and SqlCommand.Prepare is
            // not called. The caller owns the command, may add parameters, and must dispose it.
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText);
            command.CommandTimeout = CommandTimeout;
            return command;
        }

        public SqlCommand   PrepareCommand(string commandText, params SqlParameter[] sqlParams)
        {
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            return command;
        }

        public SqlCommand   PrepareCommandFmt(string commandTextFmt, params object[] parameters)
        {
            // Formatting happens here, so a bad format string throws before any command is
            // returned.
            SqlCommand command =
                HDB.CreateSPCommandFmt(Connection, commandTextFmt, parameters);
            command.CommandTimeout = CommandTimeout;
            return command;
        }

        public SqlCommand   PrepareCommand
        (
            [HOptional] SqlTransaction transaction,
            string commandText
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText);
            command.CommandTimeout = CommandTimeout;
            return command;
        }

        public SqlCommand   PrepareCommand
        (
            [HOptional] SqlTransaction transaction,
            string commandText,
            params SqlParameter[] sqlParams
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            return command;
        }

        public SqlCommand   PrepareCommandFmt
        (
            [HOptional] SqlTransaction transaction,
            string commandTextFmt,
            params object[] parameters
        )
        {
            // The transaction and the formatted name are both set before the timeout, so the
            // returned command is ready to run as it is.
            SqlCommand command =
                HDB.CreateSPCommandExFmt(Connection, transaction, commandTextFmt, parameters);
            command.CommandTimeout = CommandTimeout;
            return command;
        }

        //
        //asynchronous methods
        //

        public Task<int>  ExecuteNonQuery_A(string commandText)
        {

            // Not marked async: the task from ExecuteNonQueryAsync is returned directly, so a
            // failure while building the command throws at the call instead of faulting the task.
            // The command is not disposed after the task completes.
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteNonQueryAsync();
        }

        public Task<int>  ExecuteNonQuery_A(string commandText, params SqlParameter[] sqlParams)
        {
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteNonQueryAsync();
        }

        public Task<int>  ExecuteNonQueryFmt_A(string commandTextFmt, params object[] parameters)
        {
            // string.Format runs before any task exists, so a bad format string throws
            // synchronously.
            SqlCommand command =
                HDB.CreateSPCommand(Connection, string.Format(commandTextFmt, parameters));
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteNonQueryAsync();
        }

        /// <summary>
        /// Marked async, unlike the overloads around it, so errors while building the command fault
        /// the returned task; the await has no ConfigureAwait(false), so the continuation resumes
        /// on the caller's captured context.
        /// </summary>
        public async Task<int>  ExecuteNonQuery_A
        (
            [HOptional] SqlTransaction transaction,
            string commandText
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText);
            command.CommandTimeout = CommandTimeout;
            return await command.ExecuteNonQueryAsync();
        }

        public async Task<int>  ExecuteNonQuery_A
        (
            [HOptional] SqlTransaction transaction,
            string commandText, params SqlParameter[] sqlParams
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            return await command.ExecuteNonQueryAsync();
        }

        public Task<int>  ExecuteNonQueryFmt_A
        (
            [HOptional] SqlTransaction transaction,
            string commandTextFmt,
            params object[] parameters
        )
        {
            // Formatting and transaction setup happen synchronously before the task starts, so
            // errors in either throw at the call.
            SqlCommand command =
                HDB.CreateSPCommandExFmt(Connection, transaction, commandTextFmt, parameters);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteNonQueryAsync();
        }

        /// <summary>
        /// Once the task completes, the caller owns the reader and must dispose it; the command is
        /// never disposed by this method.
        /// </summary>
        public Task<SqlDataReader>    ExecuteReader_A(string commandText)
        {
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReaderAsync();
        }

        public Task<SqlDataReader>    ExecuteReader_A(string commandText, params SqlParameter[] sqlParams)
        {
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReaderAsync();
        }

        public Task<SqlDataReader>    ExecuteReaderFmt_A(string commandTextFmt, params object[] parameters)
        {
            SqlCommand command =
                HDB.CreateSPCommandFmt(Connection, commandTextFmt, parameters);
            // Formats through CreateSPCommandFmt; since the method is not async, a format error
            // throws at the call.
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReaderAsync();
        }

        public Task<SqlDataReader>    ExecuteReader_A
        (
            [HOptional] SqlTransaction transaction,
            string commandText
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReaderAsync();
        }

        public Task<SqlDataReader>    ExecuteReader_A
        (
            [HOptional] SqlTransaction transaction,
            string commandText,
            params SqlParameter[] sqlParams
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReaderAsync();
        }

        public Task<SqlDataReader>    ExecuteReaderFmt_A
        (
            [HOptional] SqlTransaction transaction,
            string commandTextFmt,
            params object[] parameters
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandExFmt(Connection, transaction, commandTextFmt, parameters);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReaderAsync();
        }

        /// <summary>
        /// behaviour goes to ExecuteReaderAsync unchanged, with the same CloseConnection caution as
        /// the synchronous overloads.
        /// </summary>
        public Task<SqlDataReader>    ExecuteReader_A
        (
            [HOptional] CommandBehavior behaviour,
            string  commandText
        )
        {
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReaderAsync(behaviour);
        }

        public Task<SqlDataReader> ExecuteReader_A
        (
            [HOptional] CommandBehavior behaviour,
            string commandText,
            params SqlParameter[] sqlParams
        )
        {
            SqlCommand command =
                HDB.CreateSPCommand(Connection, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReaderAsync(behaviour);
        }

        public Task<SqlDataReader>  ExecuteReaderFmt_A
        (
            [HOptional] CommandBehavior behaviour,
            string commandTextFmt,
            params object[] parameters
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandFmt(Connection, commandTextFmt, parameters);
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReaderAsync(behaviour);
        }

        /// <summary>
        /// Because of the await, exceptions from building or running the command surface through
        /// the task, and the continuation returns to the captured context.
        /// </summary>
        public async Task<SqlDataReader>    ExecuteReader_A
        (
            [HOptional] SqlTransaction transaction,
            [HOptional] CommandBehavior behaviour,
            string  commandText
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText);
            command.CommandTimeout = CommandTimeout;
            return await command.ExecuteReaderAsync(behaviour);
        }

        public async Task<SqlDataReader> ExecuteReader_A
        (
            [HOptional] SqlTransaction transaction,
            [HOptional] CommandBehavior behaviour,
            string commandText,
            params SqlParameter[] sqlParams
        )
        {
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, commandText, sqlParams);
            command.CommandTimeout = CommandTimeout;
            // Same as the overload above, with null sqlParams entries skipped during the build.
            return await command.ExecuteReaderAsync(behaviour);
        }

        public Task<SqlDataReader>  ExecuteReaderFmt_A
        (
            [HOptional] SqlTransaction transaction,
            [HOptional] CommandBehavior behaviour,
            string commandTextFmt,
            params object[] parameters
        )
        {
            // Formats inline into CreateSPCommandEx and returns the task directly, so a bad format
            // string throws at the call rather than inside the task.
            SqlCommand command =
                HDB.CreateSPCommandEx(Connection, transaction, string.Format(commandTextFmt, parameters));
            command.CommandTimeout = CommandTimeout;
            return command.ExecuteReaderAsync(behaviour);
        }
    }
}
