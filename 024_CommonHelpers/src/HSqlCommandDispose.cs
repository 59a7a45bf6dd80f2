using System;
using System.Data.SqlClient;
using System.Data;
using System.Threading.Tasks;

namespace CommonHelpers
{
    /// <summary>
    /// SqlCommand is a class that performs method calls that should be a part of
    /// contructor, doesn't have an Execute*-call that doesn't require the SqlCommand
    /// 'text' argument that should already be defined at that moment, and it doesn't
    /// have an exception-safe version of the Execute* operations. This class is the
    /// trivial solution of all those issues.
    /// </summary>
    public static class HSqlCommandDispose
    {
        public static SqlDataReader ExecuteReader
        (
            [HRequired] ref SqlCommand command
        )
        {
            SqlDataReader   reader = null;
            try
            {
                // On success the command is not disposed, because the returned reader still relies
                // on it.
                reader = command.ExecuteReader();
            }
            finally
            {
                // Disposes only when ExecuteReader threw, so a failed call leaks no command.
                if  (reader == null)
                    command.DisposeBasedOnNotNull();
            }
            // Nulls the caller's reference so the command cannot be used or disposed twice.
            command = null;
            return reader;
        }

        public static SqlDataReader ExecuteReader
        (
            [HRequired] ref SqlCommand command,
            [HOptional] CommandBehavior behaviour
        )
        {
            SqlDataReader   reader = null;
            try
            {
                reader = command.ExecuteReader(behaviour);
            }
            finally
            {
                if  (reader == null)
                    command.DisposeBasedOnNotNull();
            }
            command = null;
            return reader;
        }

        public static int ExecuteNonQuery
        (
            [HRequired] ref SqlCommand command
        )
        {
            int result;

            try
            {
                result  = command.ExecuteNonQuery();
            }
            finally
            {
                // The result is already read, so the command is always disposed, whether or not
                // execution failed.
                command.DisposeBasedOnNotNull();
            }
            command = null;
            return result;
        }


        /// <summary>
        /// Unlike the synchronous versions, these do not dispose the command or null the caller's
        /// reference.
        /// </summary>
        public static async Task<SqlDataReader> ExecuteReader_A
        (
            SqlCommand command
        )
        {
            return await command.ExecuteReaderAsync();
        }

        public static async Task<SqlDataReader> ExecuteReader_A
        (
            SqlCommand command,
            [HOptional] CommandBehavior behaviour
        )
        {
            return await command.ExecuteReaderAsync(behaviour);
        }

        public static async Task<int> ExecuteNonQuery_A
        (
            SqlCommand command
        )
        {
            return await command.ExecuteNonQueryAsync();
        }
    }
}
