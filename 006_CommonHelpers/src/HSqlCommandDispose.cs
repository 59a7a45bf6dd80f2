/*
 * Executes a SqlCommand and disposes it in the same call, returning only the reader or the
 * affected-row count. The synchronous methods take the command by ref and obtain it through
 * HOps.NullExchange. The asynchronous ones take it by value and dispose what VerifyNotNull
 * returns. The returned SqlDataReader is not disposed here and belongs to the caller.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using CommonHelpers;

namespace CommonHelpers
{
    public static class HSqlCommandDispose
    {
        public static SqlDataReader ExecuteReader([HRequired] ref SqlCommand command)
        {
            HArgChecking.VerifyNotNull(command);
            return ExecuteReader(ref command, CommandBehavior.Default);
        }
        
        public static SqlDataReader ExecuteReader([HRequired] ref SqlCommand command, [HOptional] CommandBehavior behaviour)
        {
            HArgChecking.VerifyNotNull(command);
            
            // The using block disposes the command as soon as ExecuteReader returns, before the
            // caller reads any row.
            using (SqlCommand lCommand = NotNullInterpreter_CH.NN(HOps.NullExchange(ref command)))
            {
                return lCommand.ExecuteReader(behaviour);
            }
        }
        
        /// <summary>
        /// Returns the count from ExecuteNonQuery; ADO.NET reports -1 when no row count is
        /// produced, as for a SELECT.
        /// </summary>
        public static int ExecuteNonQuery([HRequired] ref SqlCommand command)
        {
            HArgChecking.VerifyNotNull(command);
            
            using (SqlCommand sqlCommand = NotNullInterpreter_CH.NN(HOps.NullExchange(ref command)))
            {
                return sqlCommand.ExecuteNonQuery();
            }
        }
        
        
        public static async Task<SqlDataReader> ExecuteReader_A(SqlCommand command)
        {
            return await ExecuteReader_A(command, CommandBehavior.Default).ConfigureAwait(false);
        }
            
        public static async Task<SqlDataReader> ExecuteReader_A(
            SqlCommand command, [HOptional] CommandBehavior behaviour)
        {
            // Because the using spans the await, disposal waits until ExecuteReaderAsync has
            // completed.
            using (HArgChecking.VerifyNotNull(command))
            {
                return await command.ExecuteReaderAsync(behaviour).ConfigureAwait(false);
            }
        }

        public static async Task<int> ExecuteNonQuery_A(SqlCommand command)
        {
            using (HArgChecking.VerifyNotNull(command))
            {
                return await command.ExecuteNonQueryAsync().ConfigureAwait(false);
            }
        }
    }
}
