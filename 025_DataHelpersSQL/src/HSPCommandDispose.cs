/*
 * Thin async wrappers that execute a SqlCommand. The plain methods only start the command, and the
 * one-argument reader form uses CommandBehavior.CloseConnection, so closing the reader also closes
 * the connection. The Verify variants dispose the command, then consult resultParameters after
 * execution and throw HExecuteException when verification fails.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public static class HSPCommandDispose
    {
	    /// <summary>
	    /// Leaves the command undisposed; only the connection is tied to the reader's lifetime.
	    /// </summary>
	    public static System.Threading.Tasks.Task<SqlDataReader> ExecuteReader_A(SqlCommand command)
	    {
		    //(2003-03-20):wrapper an dispose extension also.
		    return command.ExecuteReaderAsync(CommandBehavior.CloseConnection);
	    }

	    public static System.Threading.Tasks.Task<SqlDataReader> ExecuteReader_A(SqlCommand command, [opt] CommandBehavior behaviour)
	    {
		    return command.ExecuteReaderAsync(behaviour);
	    }

        public static System.Threading.Tasks.Task<int> ExecuteNonQuery_A(SqlCommand command)
        {
	        return command.ExecuteNonQueryAsync();
        }

        public static System.Threading.Tasks.Task<SqlDataReader> ExecuteReaderVerify_A(HSPResultParameters resultParameters, SqlCommand command)
        {
            //(2002-01-25):wrapper an dispose extension also.
            return ExecuteReaderVerify_A(resultParameters, command, CommandBehavior.CloseConnection);
        }

        public static async System.Threading.Tasks.Task<SqlDataReader> ExecuteReaderVerify_A(HSPResultParameters resultParameters, [for_dispose]SqlCommand command, [opt] CommandBehavior behaviour)
        {
            // The command is disposed on leaving this block, whether the reader is returned or the
            // exception thrown; the returned reader belongs to the caller.
            await using (command)
            {
                //(2002-01-25):wrapper an dispose extension also.
                var reader = await command.ExecuteReaderAsync(behaviour);
                // Evaluated only after execution has finished.
                if (resultParameters.GetVerifyResult()) 
                    return reader;
                // Disposed before throwing, so a failed check leaves no open reader; with
                // CloseConnection this also closes the connection.
                await reader.DisposeAsync();
                // The inner exception's message appends the procedure name in brackets.
                throw new HExecuteException(resultParameters.GetVerifyFailureMessage(),
                    new Exception($"{resultParameters.GetVerifyFailureMessage()}  [{resultParameters.GetProcName()}]"));
            }
        }

        public static async System.Threading.Tasks.Task<int> ExecuteNonQueryVerify_A(HSPResultParameters resultParameters, [for_dispose]SqlCommand command)
        {
	        await using (command)
	        {
		        var res = await command.ExecuteNonQueryAsync();
		        if (resultParameters.GetVerifyResult())
			        return res;
		        // Unlike the reader path, the inner message carries no procedure name.
		        throw new HExecuteException(resultParameters.GetVerifyFailureMessage(), new Exception(resultParameters.GetVerifyFailureMessage()));
	        }
        }
    }
}
