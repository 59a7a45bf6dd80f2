using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CommonHelpers.Sql
{
    // Used by BookRegistry.Server's stored-procedure classes (DB/*_SP.cs): runs a stored procedure command that the caller
    // has filled with its own parameters. The connection comes from an HSP scope
    // (HQueryExecContextBase.ConnectionStringAccessor); the result parameters (return value, @Status,
    // @Message) are added here, so every procedure declares them.

    /// <summary>
    /// Runs stored procedure commands and reports their status.
    /// </summary>
    public static class SP
    {
        /// <summary>
        /// Runs command as stored procedure name and returns its status: the @Status GUID (null when
        /// the procedure left it NULL), the @Message text as the last message, and the return value
        /// when it tells of a failure that no status GUID explains.
        /// </summary>
        public static async Task<SPExecResult> EXEC(string name, SqlCommand command)
        {
            HArgChecking.VerifyNotNulls(name, command);

            using (new HSP(name))
            {
                HSPResultParameters resultParameters = await Prepare_A(name, command).ConfigureAwait(false);

                await command.ExecuteNonQueryAsync().ConfigureAwait(false);

                return new SPExecResult(resultParameters);
            }
        }

        /// <summary>
        /// Runs command as stored procedure and makes one item per row of its first result set
        /// (created by itemFactory, its properties set from the columns of the same names).
        /// </summary>
        public static async Task<HSPResult<T>> EXEC_SELECT_A<T>(SqlCommand command, Func<T> itemFactory)
        {
            HArgChecking.VerifyNotNulls(command, itemFactory);

            string name = command.CommandText;

            using (new HSP(name))
            {
                HSPResultParameters resultParameters = await Prepare_A(name, command).ConfigureAwait(false);

                var list = new List<T>();

                using (SqlDataReader reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    if (reader.FieldCount > 0)
                        while (await reader.ReadAsync().ConfigureAwait(false))
                            list.Add(HSPRowMapper.Fill(itemFactory(), reader));
                }

                // The OUT values (return value, status, message) are set once the reader has closed.
                return new HSPResult<T>(resultParameters, list);
            }
        }

        /// <summary>
        /// As EXEC_SELECT_A(command, itemFactory), with an error text instead of an exception: when
        /// simulateError is true the connection attempt is refused as a test of the failure path;
        /// when running fails, the result is a failure carrying the exception's message, which is also
        /// the returned error text (null when all went well).
        /// </summary>
        public static async Task<(HSPResult<T> spResult, string error)> EXEC_SELECT_A<T>(SqlCommand command, Func<T> itemFactory, bool simulateError)
        {
            HArgChecking.VerifyNotNulls(command, itemFactory);

            try
            {
                if (simulateError)
                    throw new HDatabaseException(HLocal.TEXT(
                        "Artificial error simulation: connection to the database has been refused.",
                        "Имитация ошибки: подключение к базе данных отклонено."));

                return (await EXEC_SELECT_A(command, itemFactory).ConfigureAwait(false), null);
            }
            catch (Exception e)
            {
                string error = HException.GetErrorMessage(e);
                return (new HSPResult<T>(Guid.Empty, error, null), error);
            }
        }

        /// <summary>
        /// Binds command to the scope's open connection (and outer transaction) as a stored procedure
        /// and adds the result parameters.
        /// </summary>
        static async Task<HSPResultParameters> Prepare_A(string name, SqlCommand command)
        {
            command.Connection = await HQueryExecContextBase.GetOpenConnection_A().ConfigureAwait(false);
            command.Transaction = HOuterConnection.Current?.Transaction;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = name;

            return HSP.AddResultParameters(command);
        }
    }

    /// <summary>
    /// Status of a stored procedure run by <see cref="SP.EXEC"/>.
    /// </summary>
    public class SPExecResult
    {
        /// <summary>The @Status GUID; null when the procedure left it NULL.</summary>
        public Guid? Status_GUID { get; }

        /// <summary>
        /// The return value when it is not 0 and no status GUID explains it; null otherwise.
        /// </summary>
        public int? Status_UnknownIntegerStatus { get; }

        /// <summary>The messages of the procedure (its @Message, when given).</summary>
        public IReadOnlyList<SPMessage> Messages { get; }

        internal SPExecResult(HSPResultParameters resultParameters)
        {
            object status = resultParameters.Status.Value;
            Status_GUID = status == null || status is DBNull ? null : (Guid)status;

            int returnValue = HDB.GetSPReturnValue(HSP.ProcedureName, resultParameters.RetValue);
            Status_UnknownIntegerStatus = returnValue != 0 && Status_GUID == null ? returnValue : null;

            string message = HSP.OutMessage(resultParameters);
            Messages = message != null ? new[] { new SPMessage(message) } : Array.Empty<SPMessage>();
        }
    }

    /// <summary>One message of a stored procedure.</summary>
    public class SPMessage
    {
        public string Message { get; }

        public SPMessage(string message) => Message = message;
    }
}
