/*
 * Builds SqlCommand objects that run a stored procedure on a given connection, with an optional
 * transaction and parameter list. Every builder ends in CreateSPCommand or CreateSPCommandEx,
 * which stamp HDB.CommandTimeout on the command when it is created. The Fmt variants first turn a
 * format string and its arguments into the procedure name.
 */
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace CommonHelpers
{
    /// <summary>
    /// This class collects primitive database access instruments. Primitive database
    /// instruments are classes and methods that either make it easier to access a
    /// database or provide support to other database-accessing code entities...
    /// ...by providing bare-bone functionality.
    /// </summary>
    public static partial class HDB
    {
        /// <summary>
        /// The attribute only documents the default; the int property starts at 0 anyway, which
        /// ADO.NET reads as no time limit. A change affects commands built afterwards, not ones
        /// already created.
        /// </summary>
        [DefaultValue(0)]
        public static int CommandTimeout
        {
            get; set;
        }

        public static SqlCommand CreateSPCommand
        (
            SqlConnection   connection,
            string          commandText
        )
        {
            // The switch built from internalAccessLock covers creation and setup; the command is
            // returned to the caller, who owns it and disposes it.
            using (HLockSwitch.CreateHLock(ref internalAccessLock))
                {
                    SqlCommand  command = connection.CreateCommand();
                    command.CommandText    = commandText;
                    command.CommandType    = CommandType.StoredProcedure;
                    command.CommandTimeout = HDB.CommandTimeout;
                    return command;
                }
        }

        public static SqlCommand CreateSPCommand
        (
            SqlConnection connection,
            string commandText,
            params SqlParameter[] sqlParams
        )
        {
            SqlCommand  command =
                HDB.CreateSPCommand(connection, commandText);
            // Null entries are skipped, so passing (null, x) adds only x, while a null array
            // itself makes foreach throw; a SqlParameter already held by another command's
            // collection is rejected by ADO.NET.
            foreach (SqlParameter oParam in sqlParams)
            if (ReferenceEquals(oParam, null) == false)
                command.Parameters.Add(oParam);
            return command;
        }

        public static SqlCommand CreateSPCommandFmt
        (
            SqlConnection connection,
            string commandTextFmt,
            params object[] parameters
        )
        {
            SqlCommand  command =
                HDB.CreateSPCommand(connection, string.Format(commandTextFmt, parameters));
            return command;
        }

        public static SqlCommand CreateSPCommandEx
        (
            SqlConnection connection,
            SqlTransaction transaction,
            string commandText
        )
        {
            using (HLockSwitch.CreateHLock(ref internalAccessLock))
                {
                    SqlCommand  command = connection.CreateCommand();
                    command.CommandText    = commandText;
                    command.CommandType    = CommandType.StoredProcedure;
                    command.CommandTimeout = HDB.CommandTimeout;
                    // A command on a connection with a pending local transaction must carry that
                    // transaction, or ADO.NET refuses to execute it.
                    command.Transaction    = transaction;
                    return command;
                }
        }

        public static SqlCommand CreateSPCommandEx
        (
            SqlConnection connection,
            SqlTransaction transaction,
            string commandText,
            params SqlParameter[] sqlParams
        )
        {
            SqlCommand  command =
                CreateSPCommandEx(connection, transaction, commandText);

            foreach (SqlParameter oParam in sqlParams)
            if (ReferenceEquals(oParam, null) == false)
                command.Parameters.Add(oParam);

            return command;
        }

        public static SqlCommand CreateSPCommandExFmt
        (
            SqlConnection connection,
            SqlTransaction transaction,
            string commandTextFmt,
            params object[] parameters
        )
        {
            SqlCommand  command =
                CreateSPCommandEx(connection, transaction, string.Format(commandTextFmt, parameters));

            return command;
        }
    }
}
